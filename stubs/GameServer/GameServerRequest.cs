/// <summary>
/// One frame the client sent: its message id and body as they came.
/// </summary>
public class GameServerRequest
{
	public ushort m_nMsgType;
	public byte[] m_Body;

	public GameServerRequest(ushort nMsgType, byte[] body)
	{
		m_nMsgType = nMsgType;
		m_Body = body;
	}

	public NetReadBuffer Reader()
	{
		return new NetReadBuffer(m_Body);
	}
}
