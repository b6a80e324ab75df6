/// <summary>
/// Wish error codes; only NoWish, with value 1, is declared.
/// </summary>
public enum EFestivalWishError
{
    EFWE_NoWish = 1,
}
