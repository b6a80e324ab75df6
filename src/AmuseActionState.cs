/// <summary>
/// State of an amusement action: Normal 0, Create 1 or Open 2.
/// </summary>
public enum AmuseActionState
{
    Normal = 0,
    Create = 1,
    Open = 2,
}
