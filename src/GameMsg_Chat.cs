/*
 * Builds outgoing chat messages and decodes incoming chat and private-message receipts. The
 * outgoing message writes sender, receiver, color, channel, text, voice flag and horn type, in
 * that order. The incoming message reads a longer layout: it starts with the channel and adds
 * names, a click-sex byte, an extra type and VIP data. The two layouts therefore do not mirror
 * each other, so a change to one does not imply a change to the other. Strings go out through
 * PutString and come back through GetPerfixString.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 发送聊天
/// </summary>
public class GameMsg_C2S_Chat : GameMsgBase
{
	public uint m_nSenderRoleID;
	public uint m_nRecvRoleID;
	public byte m_nColor;
	public byte m_nChannel;
	public string m_strText = string.Empty;
	public bool m_bIsVoice;
	public byte m_nHornType;

	public GameMsg_C2S_Chat() : base( 775 )
	{
	}

	/// <summary>
	/// Sets the fields of the message passed in, not those of the instance it is called on; passing
	/// the same object as msg makes it fill itself. The ref modifier gives access to the caller's
	/// variable, but the method only sets fields on it and never replaces the reference.
	/// </summary>
	public void SetInfo( ref GameMsg_C2S_Chat msg, uint nSenderRoleID, uint nRecvRoleID, byte nColor, byte nChannel, string strText, bool bIsVoice, byte nHornType )
	{
		msg.m_nSenderRoleID = nSenderRoleID;
		msg.m_nRecvRoleID = nRecvRoleID;
		msg.m_nColor = nColor;
		msg.m_nChannel = nChannel;
		msg.m_strText = strText;
		msg.m_bIsVoice = bIsVoice;
		msg.m_nHornType = nHornType;
	}

	/// <summary>
	/// The order of these calls is the wire order. Changing the order, or the width of any Put
	/// call, shifts every field written after it.
	/// </summary>
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nSenderRoleID);
		DataOut.PutUInt(m_nRecvRoleID);
		DataOut.PutByte(m_nColor);
		DataOut.PutByte(m_nChannel);
		DataOut.PutString(m_strText);
		DataOut.PutBool(m_bIsVoice);
		DataOut.PutByte(m_nHornType);
		return true;
	}
};

/// <summary>
/// 收到聊天；系统提示也以此消息在本地生成
/// </summary>
public class GameMsg_S2C_Chat : GameMsgBase
{
	public byte m_nChannel;
	public uint m_nSenderRoleID;
	public string m_strSenderName = string.Empty;
	public uint m_nRecivRoleID;
	public string m_strRecivRoleName = string.Empty;
	public string m_strText = string.Empty;
	public byte m_nColor;
	public byte m_nClickSex;
	public byte m_nExtraType;
	public bool m_bIsVIP;
	public ushort m_nVIPLevel;
	public bool m_bIsVoice;
	public byte m_nHornType;

	public GameMsg_S2C_Chat() : base( (int)GameMsgType.OP_NotifyChat )
	{
	}

	/// <summary>
	/// Reads thirteen fields in a fixed order. The channel comes first here, although the outgoing
	/// message writes it fourth.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nChannel = DataIn.GetByte();
		m_nSenderRoleID = DataIn.GetUInt();
		m_strSenderName = DataIn.GetPerfixString();
		m_nRecivRoleID = DataIn.GetUInt();
		m_strRecivRoleName = DataIn.GetPerfixString();
		m_strText = DataIn.GetPerfixString();
		m_nColor = DataIn.GetByte();
		m_nClickSex = DataIn.GetByte();
		m_nExtraType = DataIn.GetByte();
		// The VIP flag and a two-byte VIP level sit between the extra type and the voice flag. The
		// horn type is still read last.
		m_bIsVIP = DataIn.GetBool();
		m_nVIPLevel = DataIn.GetUShort();
		m_bIsVoice = DataIn.GetBool();
		m_nHornType = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_Chat();
	}
};

/// <summary>
/// 自己发出的私聊回执
/// </summary>
public class GameMsg_S2C_Chat_Private2Self : GameMsgBase
{
	public uint m_nRoleID;
	public string m_strName = string.Empty;
	public string m_strTxt = string.Empty;
	public byte m_nClickSex;
	public bool m_bIsVoice;
	public bool m_bIsVip;
	public ushort m_nVipLev;

	public GameMsg_S2C_Chat_Private2Self() : base( (int)GameMsgType.OP_NotifyWhisperChat )
	{
	}

	/// <summary>
	/// Carries the counterpart's id and name together with the text. The VIP fields come last,
	/// after the voice flag, which is a different order from GameMsg_S2C_Chat.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleID = DataIn.GetUInt();
		m_strName = DataIn.GetPerfixString();
		m_strTxt = DataIn.GetPerfixString();
		m_nClickSex = DataIn.GetByte();
		m_bIsVoice = DataIn.GetBool();
		m_bIsVip = DataIn.GetBool();
		m_nVipLev = DataIn.GetUShort();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_Chat_Private2Self();
	}
};
