/// <summary>
/// Extra type of a chat hint line; 0 is a plain line.
/// </summary>
public enum ArenaHintLevel
{
    AHL_Hint = 1,
}
