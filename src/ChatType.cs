/// <summary>
/// Chat kinds Top, Up and Down, numbered 0 to 2.
/// </summary>
public enum ChatType
{
    Top = 0,
    Up = 1,
    Down = 2,
}
