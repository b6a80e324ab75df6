/// <summary>
/// Server message inviting the player to a lantern stage. It carries the zone name, zone and stage
/// bytes, inviter ID and name, and the inviter's VIP flag and level.
/// </summary>
public class GameMsg_S2C_GetLanternRequest : GameMsgBase
{
	public byte m_ZoneIndex;
	public byte m_StageIndex;
	public uint m_InviterId;
	public string m_ZoneName = string.Empty;
	public string m_InviterName = string.Empty;
	public bool m_IsVIP;
	public ushort m_VIPLevel;
	public GameMsg_S2C_GetLanternRequest() : base((int)GameMsgType.OP_Get_Boss_Request_Responce)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// The zone name is read first even though it is declared after the indexes. Reading it
		// anywhere else would misalign every later field.
		this.m_ZoneName = DataIn.GetPerfixString();
		this.m_ZoneIndex = DataIn.GetByte();
		this.m_StageIndex = DataIn.GetByte();
		this.m_InviterId = DataIn.GetUInt();
		this.m_InviterName = DataIn.GetPerfixString();
		this.m_IsVIP = DataIn.GetBool();
		this.m_VIPLevel = DataIn.GetUShort();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetLanternRequest();
	}
}
