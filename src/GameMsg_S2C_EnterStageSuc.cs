/// <summary>
/// Server success reply to entering a lantern stage. doDecode reads the fields in a different order
/// from their declarations.
/// </summary>
public class GameMsg_S2C_EnterStageSuc : GameMsgBase
{
	public byte[] m_szStage;
	public ushort m_CurCrystalCount;
	public ushort m_StarDustCount;
	public LanternRoomInfo m_RoomInfo = new LanternRoomInfo();
	public string m_strCheckKey = string.Empty;
	public GameMsg_S2C_EnterStageSuc() : base((int)GameMsgType.MSG_S2C_EnterStageSuc)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// The read order is room info, check key, GetFixLenBytes for m_szStage, then the crystal
		// and star dust counts as ushorts. m_szStage stays null until decode runs.
		this.m_RoomInfo.doDecode(DataIn);
		this.m_strCheckKey = DataIn.GetPerfixString();
		this.m_szStage = DataIn.GetFixLenBytes();
		this.m_CurCrystalCount = DataIn.GetUShort();
		this.m_StarDustCount = DataIn.GetUShort();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterStageSuc();
	}
}
