/// <summary>
/// The functions a quest can ask the player to use, as sent with the "QuestFunction" message.
/// </summary>
public enum CompleteUseFunction : byte
{
    UF_None = 0,
    UF_ChangeName = 1,
    UF_ChangeDescribe = 2,
    UF_ChangeTitle = 3,
    UF_ChangeSpecialTitle = 4,
    UF_BuyItem = 5,
    UF_UseLucky = 6,
    UF_ChargeTurntable = 7,
    UF_TenLucky = 8,
    UF_SaveImage = 9,
    UF_ReceiveVIP = 10,
    UF_CreateRoom = 11,
    UF_PhotographSingle = 12,
    UF_PhotographLover = 13,
    UF_PhotographMuti = 14,
    UF_SharePhoto = 15,
    UF_PhotographSuccess = 16,
    UF_UploadPhotograph = 17,
    UF_SendDanceRequire = 18,
    UF_RewardSevenDay = 19,
    UF_RewardCheckIn = 20,
    UF_RewardReCheckIn = 21,
}
