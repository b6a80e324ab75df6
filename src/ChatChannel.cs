/// <summary>
/// Chat channel byte of the chat messages. Only 1 to 7 may be sent; World is the big horn and
/// Global the small horn.
/// </summary>
public enum ChatChannel
{
    None = 0,
    Private = 1,
    Current = 2,
    World = 3,
    Global = 4,
    DanceGroup = 5,
    System = 8,
    Admin = 9,
    Team = 10,
    faze = 11,
    All = 12,
}
