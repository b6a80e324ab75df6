/// <summary>
/// Buff tabs: types below 3 are one tab each, 3 holds every higher type; title group type - 1.
/// </summary>
public enum BuffType
{
    Exp = 1,
    Max = 4,
}
