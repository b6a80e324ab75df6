/// <summary>
/// Combo effect level; Lv1 to Lv5 are 1 to 5, so level - 1 indexes the combo clips. None is the
/// state before any effect.
/// </summary>
public enum ContinuousBeatBonus
{
    None = 0,
    Lv1 = 1,
    Lv2 = 2,
    Lv3 = 3,
    Lv4 = 4,
    Lv5 = 5,
}
