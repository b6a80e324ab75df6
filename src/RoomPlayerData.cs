/// <summary>
/// A taken room position: the player's room info and the avatar made for it (null until the room
/// avatars are created, and for players who only watch a live room).
/// </summary>
public class RoomPlayerData
{
    public RoomPlayer mRoomPlayer;
    public RoomPlayerInfo mPlayerInfo;
    public NewPlayer mNewPlayer;
}
