/// <summary>
/// Bless-friend error codes; only NoChance, with value 1, is declared.
/// </summary>
public enum EFestivalBlessFriendError
{
    EFBFE_NoChance = 1,
}
