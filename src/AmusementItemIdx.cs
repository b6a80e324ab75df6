/// <summary>
/// Scene item index of an amusement guest; IdleForceStay is a guest on no item.
/// </summary>
public enum AmusementItemIdx
{
    IdleForceStay = 0,
}
