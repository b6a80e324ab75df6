/// <summary>
/// A player's place in the current dance room: who, where, in what state, and the marks of the
/// running match.
/// </summary>
public class RoomPlayer
{
    public uint RoleID { get; set; }
    public string RoleName { get; set; }
    public Sex_Type RoleSex { get; set; }
    public RoleRoomType RoleType { get; set; }
    /// <summary>
    /// Seat number within its type's list, matched by RoomData's seat lookups. Live room audience
    /// are found by id instead.
    /// </summary>
    public int RolePos { get; set; }
    public RoleRoomState RoleState { get; set; }
    public bool IsHost { get; set; }
    public RoomTeamColor TeamColor { get; set; }
    public HeartBeatTeam HBTeam { get; set; }
    public bool IsVIP { get; set; }
    public ushort VIPLevel { get; set; }
    public bool IsBoss { get; set; }
    /// <summary>
    /// RoomData.PrepareRoom replaces this with a fresh RoomMark for every dancer.
    /// </summary>
    public RoomMark MarkInfo { get; set; }

    public RoomPlayer(RoomPlayerInfo info)
    {
        RoleID = info.m_nRoleID;
        RoleName = info.m_strRoleName;
        RoleSex = (Sex_Type)info.m_nSex;
        RoleType = (RoleRoomType)info.m_nRoleType;
        RolePos = info.m_nRolePos;
        RoleState = (RoleRoomState)info.m_nRoleState;
        IsHost = info.m_bIsHost;
        TeamColor = (RoomTeamColor)info.m_nRoleTeamColor;
        // Always starts at NONE. Heart-beat teams are given later by
        // RoomData.SetHeartBeatTeamInfo.
        HBTeam = HeartBeatTeam.NONE;
        IsVIP = info.m_bIsVIP;
        VIPLevel = info.m_nVIPLevel;
        IsBoss = info.m_bIsBoss;
        MarkInfo = new RoomMark();
    }
}
