/// <summary>
/// Player type byte of a wedding room guest; 0 is a plain guest, and the types between GUEST and
/// MINISTER carry a role icon.
/// </summary>
public enum WeddingRoomPlayerType
{
    GUEST = 0,
    GROOM = 1,
    BRIDE = 2,
    BESTMAN = 3,
    BRIDESMAID = 4,
    MINISTER = 5,
}
