/// <summary>
/// Kinds of friend-related lists and views, numbered in order from 0.
/// </summary>
public enum FriendType
{
    FriendList = 0,
    BlackList = 1,
    PlayerMate = 2,
    ChatFriend = 3,
    NearPlayerList = 4,
    FindPlayer = 5,
    ChatContent = 6,
}
