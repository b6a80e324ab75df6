/// <summary>
/// List type byte of the temporary friend lists.
/// </summary>
public enum FriendTempType
{
    ChatMate = 1,
    PlayMate = 2,
}
