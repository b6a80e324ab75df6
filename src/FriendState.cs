/// <summary>
/// Named friend states; only Gaming is declared, and it has an explicit value.
/// </summary>
public enum FriendState
{
    Gaming = 2,
}
