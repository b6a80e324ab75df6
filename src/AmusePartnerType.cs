/// <summary>
/// Amusement partner kind: None is 0, and Lover is 1.
/// </summary>
public enum AmusePartnerType
{
    None = 0,
    Lover = 1,
}
