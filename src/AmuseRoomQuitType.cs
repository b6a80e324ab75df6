/// <summary>
/// Why a player left an amusement room; the two kicks (1 and 4) name the kicker.
/// </summary>
public enum AmuseRoomQuitType
{
    HostKickOther = 1,
    HallNoRoom = 2,
    VIPKickOther = 4,
}
