/// <summary>
/// Made by ServerConnect, not sent by the server: tells whether the connection it started came up.
/// </summary>
public class GAMEMSG_SYSTEM_connect : GameMsgBase
{
	public bool m_bSucceed;

	public GAMEMSG_SYSTEM_connect(bool bSucceed)
		: base((int)GameMsgType.MSG_SYSTEM_CONNECT)
	{
		m_bSucceed = bSucceed;
	}
}
