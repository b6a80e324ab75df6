/// <summary>
/// Event id byte of the amusement ride events; each AmusementEventParam subclass returns its own.
/// </summary>
public enum AmusementEventType
{
    MerryGoRound = 1,
    ExtraExp = 2,
    PushSwing = 3,
    UnderseaBoat = 4,
}
