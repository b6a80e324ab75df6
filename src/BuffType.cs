/// <summary>
/// Buff tabs: types below 3 are one tab each, 3 holds every higher type.
/// </summary>
public enum BuffType
{
    Exp = 0,
    Max = 4,
}
