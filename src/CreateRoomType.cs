/// <summary>
/// Room type byte of the dance rooms. The live modes run from Personal to End; a live room
/// defaults to Personal and a lantern room to Lantern.
/// </summary>
public enum CreateRoomType
{
    Normal = 1,
    ProcGuide = 2,
    Personal = 3,
    DanceGroup = 4,
    Other = 5,
    End = 6,
    Lantern = 7,
}
