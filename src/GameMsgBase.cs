using System;

/// <summary>
/// Base of every message between client and server: it knows its id and encodes or decodes its
/// own body.
/// </summary>
public class GameMsgBase
{
	protected ushort m_nMsgType;

	public GameMsgBase(int nMsgType)
	{
		m_nMsgType = (ushort)nMsgType;
	}

	public ushort getMsgType()
	{
		return m_nMsgType;
	}

	public virtual bool doEncode(NetWriteBuffer DataOut)
	{
		return true;
	}

	public virtual bool doDecode(NetReadBuffer DataIn)
	{
		return true;
	}
}
