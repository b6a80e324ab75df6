/// <summary>
/// Action type byte of the amusement actions; each AmusementActionParam subclass returns its own.
/// </summary>
public enum AmuseActionType
{
    UseItem = 1,
    StopUseItem = 2,
    GetRequest = 4,
    UsePose = 6,
    StopPose = 7,
    GetTimeEggGiftList = 8,
    CommitTimeEggInfo = 9,
    CreateEgg = 10,
    OpenTimeEgg = 11,
}
