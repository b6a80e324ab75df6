/// <summary>
/// The judgement of one beat, worst to best after None; the rank effect prefabs and the server's
/// rank bytes follow this order.
/// </summary>
public enum BeatResultRank
{
    None = 0,
    Miss = 1,
    Bad = 2,
    Good = 3,
    Cool = 4,
    Perfect = 5,
}
