/// <summary>
/// A friend's room state: free, waiting, watching or dancing, 0 to 3.
/// </summary>
public enum FriendRoomState
{
    FriendRoomState_Free = 0,
    FriendRoomState_Waiting = 1,
    FriendRoomState_Watching = 2,
    FriendRoomState_Dancing = 3,
}
