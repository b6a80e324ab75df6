/*
 * Declares the shared enumerations and delegate types that give names to the game's integer codes:
 * platforms, UI windows, items and mall results, quests, rooms and dancing, studios and weddings,
 * rhythm play, plus LitJson and AnimationOrTween helpers. There is no logic and no state here,
 * only declarations. Many enums carry explicit numbers, some with gaps. Several end in a sentinel
 * such as Max, COUNT, End or MaxNumber that is one past the highest value before it. Members
 * without explicit numbers take their position, so inserting one renumbers every later member.
 */
using UnityEngine;

/// <summary>
/// Only Open is numbered explicitly, so Close is 1; a member inserted between them would take 1 and
/// push Close to 2.
/// </summary>
public enum RoomPosState
{
	Open = 0,
	Close,
}

/// <summary>
/// Values 37, 38 and 44 are skipped, so the numbers are not contiguous. Max follows ITOOLS = 45
/// implicitly and is therefore 46, not the member count. A loop from None up to Max visits three
/// numbers that have no name, and Enum.IsDefined returns false for them.
/// </summary>
public enum Platform_Type
{
	None = 0,
	Internal = 1,
	DownJoy = 2,
	UCWeb = 3,
	Tencent = 4,
    WL91 = 5,   //混服
    MIUI = 6,
    IOS = 7,
    QH360 = 8,
    BAIDU = 9,
	KUWO = 10,
    I4399 = 11,
    PPHelp = 12,
    TTDT = 13,
    KINGSOFT = 14,
    Efunfun = 15,
    GameCenter = 16,
    YUENAN = 17,
    DDL = 18,
    OPPO = 19,
    WDJ = 20,
    KUAIYONG = 21,
    TONGBUTUI = 22,
    ANZHI = 23,
    LENOVO = 24,
    ALIBABA = 25,
    YINGYONGHUI = 26,
    SGMY =27,
    VIVO = 28,
    XUNLEI = 29,
    SY37 = 30,
    ENG_DDL = 31,
    HUAWEI = 32,
    THAILAND = 33,
    INDONESIA = 34,
    BRAZIL = 35,
    MUMAYI = 36,
    KUGOU = 39,
    AMIGO = 40,
    PPW = 41,
    AISI = 42,
    YYGAME = 43,
	ITOOLS = 45,
	Max,
}

public enum Phone_OS
{
    None    =   0,
    Android =   1,
    Ios     =   2,
}

/// <summary>
/// Declaration order does not follow numeric order: UI_Lobby = 48 comes after UI_Signin = 144. Most
/// base windows sit on multiples of 16 and related windows take the next few numbers, so integer
/// division by 16 groups them. For example, 16, 17 and 18 (the login and create-role windows) all
/// give 1, and 1104, 1105 and 1106 (the live room countdown, dancer and audition windows) all give
/// 69. Values must stay distinct, or two names would become the same value.
/// </summary>
public enum UIFlag
{
    None       = 0,

    UI_OwnLogin         = 16,
    UI_ThirdLogin       = 17,
    UI_CreateRole       = 18,

    UI_World   = 32,

    UI_Room    = 64,

    UI_MusicChoose = 80,

    UI_InfoCard = 96,

    UI_Signin = 144,

    UI_Lobby   = 48,
    UI_Chat    = 112,
    UI_Friend  = 128,
    UI_Friend_Apply = 160,
    UI_Friend_Accept = 176,

    UI_ItemBag = 272,
    UI_Mall    = 288,
	UI_MallCart = 289,
    UI_Activity = 304,
    UI_Desire   = 320,
    UI_Mail     = 336,
	UI_MailWriter = 337,
    UI_AskForBy = 352,

    UI_Quest    = 384,

	UI_Invitee = 368,

    UI_MyWish = 400,

	UI_SwitchLine = 416,

    UI_Score = 432,

    UI_TaiGu = 448,
    UI_Tranditional = 464,
    UI_Osu = 480,

    UI_Reward = 512,

	//VIP升级
	UI_RewardLevUp = 513,

	UI_FirstRecharge = 528,
    UI_ReCharge = 529,

    //MsgBox
    UI_MsgBox = 544,

	UI_Rhythm = 560,

	//新手引导
	UI_Guide = 576,

	//社区分享组件
	UI_CommunitySharing = 592,

	//舞团部分
	UI_MyDanceGroup = 608,
	UI_DanceGroupInfo = 624,
	UI_DanceGroupHall = 640,

	//夫妻部分
	UI_Couple_Apply = 656,
	UI_Couple_Accept = 672,
	UI_Couple_AppRes = 688,
	UI_Couple_Separate = 704,
	UI_Couple_Info = 720,
	UI_Couple_Remind = 721,

	//婚宴部分
	UI_WeddingHall = 736,
	UI_WeddingRoom = 768,
	UI_WeddingStart = 784,

	//房间中踢人界面
	UI_RoomKick = 752,

    //VIP特权界面
    UI_VIP = 800,

    //图片上传界面
    UI_PhotoUpload = 816,

    //图片下载后预览界面
    UI_PhotoScan = 832,

    //节日活动界面
    UI_Festival = 848,

    //活动中心界面
    UI_ActivityCenter   = 864,

    //幸运抽奖界面
    UI_LuckDraw         = 880,

	UI_Studio_Create	= 896,
	UI_Studio_Interior	= 897,
	UI_Studio_Invitee	= 898,

	//拼图界面
	UI_Puzzle = 912,

	//节目休闲界面
	UI_AmusementRoom = 928,

	//跳房子界面
	UI_AmusementHall = 944,

	//节目休闲邀请界面
	UI_AmusementInvite = 960,

	//节目休闲继续游戏界面
	UI_AmusementInviteDevice = 976,

	//招募系统界面
	UI_Recruit = 992,

	//心动计划配置界面
	UI_HeartBeat = 1008,

	//心动匿名计划界面
	UI_HeartBeatMakeFriend = 1009,

	UI_FresherReward = 1024,							//新手奖励领取界面
	UI_ActivityXuliang = 1040,							//新活动"我要续期"界面

    UI_LiveLobby           = 1056,
    UI_LiveRoom            = 1072,
    UI_LiveRoomScore       = 1088,
    UI_LiveRoomCountDown   = 1104,
    UI_LiveRoomDancerHot   = 1105,
    UI_LiveRoomAuditionScore = 1106,   // 试听成绩
    
    UI_UCVIPReward = 1120,				//UCVIP活动界面

    UI_FresherQuest = 1136,				//新手玩法界面
    // 星座系统
    UI_ConstellationLobby           = 1152,			//反应星座界面

    // 时间蛋
    UI_TimeEggState           = 1280,
    UI_TimeEggReward          = 1281,
    UI_TimeEggSetting         = 1282,
    UI_TimeEggMessage         = 1283,

    //遇见系统
    UI_EncounterReward      = 1284,
    UI_EncounterStart       = 1285,

    UI_NoviceTeaching       = 1286, // 新手教学 QQ Show format
	/// <summary>
	/// The lantern windows take the eight consecutive values 1296 to 1303, starting at 81 × 16.
	/// </summary>
	UI_LanternWorld = 1296,			//lantern world
	UI_LanternCrystalTrade = 1297,	//lantern crystal interface
	UI_LanternZone = 1298,			//lantern leveling interface
	UI_LanternHelpProp = 1299,		//lantern help prop interface
	UI_LanternStageScore = 1300,	//lantern stage results
	UI_LanternLeaderboard = 1301,	//lantern leaderboard
	UI_LanternStory = 1302,			//lantern stories
	UI_LanternInvite = 1303,		//lantern invite window

    //Buff图标
    UI_PlayerBuff = 1536,				//PlayerBuff图标
	
    UI_GuideRhythm = 1552,         // 节奏打击教学（拍节奏教学）
}

/// <summary>
/// UI_Sound is implicitly 1 and Max is 2, equal to the number of real entries, so Max can size an
/// array indexed by the other two.
/// </summary>
public enum UISubSection
{
    UI_Texture=0,
    UI_Sound,
    
    Max
}

public enum GameSettingType
{
    None = 0,
    AcceptInviteRoom = 1,
    LBS = 2,
}

/// <summary>
/// Numbers match Sex_Type (0, 1, 2 in the same order), so a cast between the two keeps MALE with
/// Male and FEMALE with Female.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}

public enum Gene_Type
{
    None = 0,
    Duration = 1,
    Matchs = 2,
    InRole = 3,
    Equip = 4,
    OneTime = 5,
}

public enum GoodsCoinCategory
{
    None = 0,
    ALL = 1,
    MB = 2,
    GlodCoin = 3,
}

/// <summary>
/// NONE is -1, outside the 0 to 12 range of real categories, and COUNT is 13, the number of those
/// categories; a loop 0 ≤ i &lt; COUNT visits each one once.
/// </summary>
public enum GoodsType
{
    NONE = -1,
    HOT = 0,
    REBATE = 1,
    NEW = 2,
    RECOMMEND = 3,
    HAIRSTYLE = 4,
    JACKET = 5,
    TROUSERS = 6,
    SHOES = 7,
    PROPS = 8,
    BADGE = 9,
    HANDWING = 10,
    OTHER = 11,
    PRECIOUS = 12,
    COUNT = 13,
}

public enum HeartBeatRoundType
{
    None = 0,
    HB_Tranditional = 1,
    HB_Taigu = 2,
}

public enum HeartBeatTeam
{
    NONE = 0,
    LEFT = 1,
    RIGHT = 2,
    MAX = 3,
}

public enum HotType
{
    None = 0,
    AllServer = 1,
    Room = 2,
}

public enum HyperlinkType
{
    None = 0,
    Mall = 1,
    Recharge = 2,
}

internal enum InviteStudioError
{
    Success = 0,
    NotInRoom = 1,
    RoomNotSupport = 2,
    NotHost = 3,
    NotCouple = 4,
    TooMany = 5,
    TooFrequent = 6,
    InOtherPlace = 7,
    InviteSelf = 8,
    InvalidData = 9,
    AlreadyInPhotoRoom = 10,
}

public enum InviteeType
{
    Room = 0,
    Studio = 1,
}

/// <summary>
/// Numbering differs from GoodsType: HAIR is 1 here while HAIRSTYLE is 4 there, and 0 is ALL here
/// but HOT there. A plain cast between the two enums therefore does not map one category onto the
/// matching one.
/// </summary>
public enum ItemBagFilter
{
    ALL = 0,
    HAIR = 1,
    JACKET = 2,
    PANT = 3,
    SHOES = 4,
    PROPS = 5,
    BADGE = 6,
    HANDWING = 7,
    OTHER = 8,
}

/// <summary>
/// MaxNumber (3) counts None plus the two real classes. ItemEquip_Type and ItemExpendable_Type
/// below follow the same pattern, with MaxNumber 3 and 8.
/// </summary>
public enum ItemClass_Type
{
    ItemClassType_None = 0,
    ItemClassType_Equip = 1,
    ItemClassType_Expendable = 2,
    ItemClassType_MaxNumber = 3,
}

public enum ItemEquip_Type
{
    ItemEquipType_None = 0,
    ItemEquipType_Cloth = 1,
    ItemEquipType_Badge = 2,
    ItemEquipType_MaxNumber = 3,
}

public enum ItemExpendable_Type
{
    ItemExpendableType_None = 0,
    ItemExpendableType_Function = 1,
    ItemExpendableType_Social = 2,
    ItemExpendableType_Addition = 3,
    ItemExpendableType_Packet = 4,
    ItemExpendableType_Competion = 5,
    ItemExpendableType_Quest = 6,
    ItemExpendableType_Transform = 7,
    ItemExpendableType_MaxNumber = 8,
}

/// <summary>
/// Begin (-1) and MaxNumber (8) bracket the real columns 0 to 7. The four ItemBagColumn values come
/// first (0 to 3) and the four ItemPlayerColumn values after (4 to 7), so a value from 4 up to but
/// not including 8 names a player column.
/// </summary>
public enum Item_Column
{
    ItemColumn_Begin = -1,
    ItemBagColumn_ClothCapsule = 0,
    ItemBagColumn_Expandable = 1,
    ItemBagColumn_Badge = 2,
    ItemBagColumn_Desire = 3,
    ItemPlayerColumn_Badge = 4,
    ItemPlayerColumn_ClothCapsule = 5,
    ItemPlayerColumn_DefaultCloth = 6,
    ItemPlayerColumn_ClothTransform = 7,
    ItemColumn_MaxNumber = 8,
}

internal enum KickStudioPlayerError
{
    Success = 0,
    NotHost = 1,
    NotInRoom = 2,
    BeKickedPlayerNotInRoom = 3,
    KickSelf = 4,
    UnKnown = 5,
}

public enum LBSGetInfoType
{
    WorldUI_EnterMap = 0,
    FriendUI_GetNearby = 1,
}

public enum LanternEnterZoneType
{
    Normal = 0,
    StageWin = 1,
    StageLose = 2,
    AfterStory = 3,
}

public enum LanternStroyType
{
    None = 0,
    StarDust = 1,
    ZoneEnter = 2,
    StageStart = 3,
    StageEnd = 4,
}

public enum LiveRoomAuditionScoreTide
{
    NoChange = 0,
    Up = 1,
    Down = 2,
}

public enum LiveRoomOption
{
    ViewCard = 0,
    Vote = 1,
    Kick = 2,
}

public enum LiveRoomStatus
{
    Idle = 0,
    Preparing = 1,
    Waiting = 2,
    Playing = 3,
    Ending = 4,
    End = 5,
}

/// <summary>
/// Tenth is 10 rather than 2, so the members are not consecutive and casting any of 2 to 9 yields
/// an unnamed value.
/// </summary>
public enum LuckDrawType
{
    None = 0,
    Once = 1,
    Tenth = 10,
}

/// <summary>
/// This and the two mall enums after it share one layout: BEGIN at -1 and MAX one past the last
/// real value. Real values therefore run from BEGIN + 1 to MAX - 1, for example 0 to 3 here and 0
/// to 4 in MALL_GOODS_TOTAL_TYPE.
/// </summary>
public enum MALL_GOODS_BUYFROM_TYPE
{
    GOODS_BUYFROM_TYPE_BEGIN = -1,
    GOODS_BUYFROM_TYPE_SHOPCART = 0,
    GOODS_BUYFROM_TYPE_SAVEMOULD = 1,
    GOODS_BUYFROM_TYPE_QUICKBILL = 2,
    GOODS_BUYFROM_TYPE_QUICKBILLANDUSED = 3,
    GOODS_BUYFROM_TYPE_MAX = 4,
}

public enum MALL_GOODS_TOTAL_MIN_TYPE
{
    GOODS_MIN_TYPE_BEGIN = -1,
    GOODS_MIN_TYPE_0 = 0,
    GOODS_MIN_TYPE_1 = 1,
    GOODS_MIN_TYPE_2 = 2,
    GOODS_MIN_TYPE_3 = 3,
    GOODS_MIN_TYPE_MAX = 4,
}

public enum MALL_GOODS_TOTAL_TYPE
{
    GOODS_TYPE_BEGIN = -1,
    GOODS_TYPE_ALL = 0,
    GOODS_TYPE_HOT = 1,
    GOODS_TYPE_CLOTH = 2,
    GOODS_TYPE_EXPENDABLE = 3,
    GOODS_TYPE_BADGE = 4,
    GOODS_TYPE_MAX = 5,
}

/// <summary>
/// MALL_OK is the only zero. Codes 1 to 19 are distinct outcomes, and MALL_MAX (20) is one past
/// MALL_UNKNOWN.
/// </summary>
public enum MallReturnType
{
    MALL_OK = 0,
    MALL_PARAM_ERROR = 1,
    MALL_NOTOPEN = 2,
    MALL_NOTSELL = 3,
    MALL_BILL_CASH_NOTENOUGH = 4,
    MALL_BILL_CHANGE_NOTENOUGH = 5,
    MALL_BILL_MONEY_NOTENOUGH = 6,
    MALL_BILL_INCONFORMITY = 7,
    MALL_PAYTYPE_INCONFORMITY = 8,
    MALL_ITEMKIST_EMPOTY = 9,
    MALL_ITEMGRID_NOTENOUGH = 10,
    MALL_ITEM_UNIQUEEXIST = 11,
    MALL_ITEM_NOTRENEW = 12,
    MALL_ITEM_MAILTOOMUCH = 13,
    MALL_ITEM_COUNTERROR = 14,
    MALL_ITEM_SEXERROR = 15,
    MALL_ITEM_FRIENDERROR = 16,
    MALL_ITEM_SAMEERROR = 17,
    MALL_ITEM_CANNOTBUYBADGECARD = 18,
    MALL_UNKNOWN = 19,
    MALL_MAX = 20,
}

public enum MatchCountDown
{
    Ready = 0,
    Go = 1,
}

public enum MessengerMode
{
    DONT_REQUIRE_LISTENER = 0,
    REQUIRE_LISTENER = 1,
}

public enum MsgBoxInfoType
{
    None = 0,
    Message = 1,
    Function = 2,
}

/// <summary>
/// The eight names step round clockwise from UP, so (v + 4) % 8 pairs each name with the opposite
/// one: UP 0 with DOWN 4, and RIGHT 2 with LEFT 6.
/// </summary>
public enum OUS_DIRECTION
{
    eOUS_DIRECTION_UP = 0,
    eOUS_DIRECTION_RIGHTUP = 1,
    eOUS_DIRECTION_RIGHT = 2,
    eOUS_DIRECTION_RIGHTDOWN = 3,
    eOUS_DIRECTION_DOWN = 4,
    eOUS_DIRECTION_DOWNLEFT = 5,
    eOUS_DIRECTION_LEFT = 6,
    eOUS_DIRECTION_LEFTUP = 7,
}

public enum OpenEggType
{
    None = 0,
    Together = 1,
    OpenAlone = 2,
    BeOpen = 3,
    System = 4,
}

public enum OptionListType
{
    DanceGroupHallOption = 0,
    ManageDanceGroupMember = 1,
    ManageApplication = 2,
}

public enum OptionType
{
    Scan = 0,
    Add = 1,
    Forbid = 2,
    Private = 3,
    Delete = 4,
    ReworkNotes = 5,
}

/// <summary>
/// Same names and numbers as ServerType (Invalid 0, New 1, All 2), so the two convert by cast
/// without changing names.
/// </summary>
public enum Package_Type
{
    Invalid = 0,
    New = 1,
    All = 2,
}

public enum Pay_Type
{
    None = 0,
    MB = 1,
    MBbindAndGlodCoinPencent = 2,
    GlodCoin = 3,
    MBbind = 4,
}

public enum PhotoType
{
    Small = 0,
    Big = 1,
}

public enum PhysicsType
{
    Player = 0,
    NPCMinister = 1,
    NPCGuide = 2,
    NPCDancePartner = 3,
    NPCLantern = 4,
}

public enum PlayerMoveType
{
    None = 0,
    Walk = 1,
    Fly = 2,
}

public enum PlayerStyleType
{
    None = 0,
    World = 1,
    Room = 2,
    Stage = 3,
    Guide = 4,
    WeddingOut = 5,
    WeddingIn = 6,
    Studio = 7,
    Amusement = 8,
    Constellation = 9,
    Encounter = 10,
}

/// <summary>
/// Ranks ascend from JuniorMem 0 to Leader 4 in declaration order, so comparing the numbers orders
/// the positions as listed.
/// </summary>
public enum PositionLev
{
    JuniorMem = 0,
    SeniorMem = 1,
    Operater = 2,
    ViceLeader = 3,
    Leader = 4,
}

public enum PrivateType
{
    Other = 0,
    Me = 1,
}

/// <summary>
/// The guide steps 2 to 15 increase in declaration order, so comparing values with &lt; follows the
/// listed sequence. Finish is 1, below every step, so a numeric "at least this step" test does not
/// treat Finish as past any step.
/// </summary>
public enum ProcGuide
{
    None = 0,
    Finish = 1,
    World_ToEnterLobby = 2,
    Lobby_ToCreateRoom = 3,
    Lobby_ToConfirmRoom = 4,
    Room_ToEnterMall = 5,
    Mall_ToUseFilter = 6,
    Mall_ToFilterCoat = 7,
    Mall_ToBuyCoat = 8,
    Mall_ToSaveRole = 9,
    Cart_ToPayGoods = 10,
    Cart_ToReturnRoom = 11,
    Room_ToStartDance = 12,
    World_ToPressBoard = 13,
    World_ToPressQuest = 14,
    World_ToCompleteQuest = 15,
}

public enum QUESTSTARTTYPE
{
    QST_BYNONE = 0,
    QST_BYSYS_SEND = 1,
    QST_BYSELF_ACEPT = 2,
}

public enum QUEST_CATEGORY
{
    QT_INVALID = 0,
}

public enum QUEST_FAIL_REASON
{
    QFR_Unknown = 0,
    QFR_WrongRoleID = 1,
    QFR_WrongQuestID = 2,
    QFR_HasAccepted = 3,
    QFR_HasDone = 4,
    QFR_NoStartItem = 5,
    QFR_BagFull = 6,
    QFR_LevelWrong = 7,
    QFR_TeammateLevelWrong = 8,
    QFR_HonorNotEnough = 9,
}

public enum QuestState
{
    None = 0,
    UnRead = 1,
    HaveRead = 2,
    Doing = 3,
    UnAward = 4,
    HaveAward = 5,
}

public enum QuestTargetType
{
    MUSIC = 0,
    ITEM_USE = 1,
    ITEM_COLLECTION = 2,
    LEVEL = 3,
    HOTVALUE = 4,
    FRIEND_COUNT = 5,
    MARRIAGE_LEVEL = 6,
    GROUP_LEVEL = 7,
    SCHOOL = 8,
    MUSICGRADE = 9,
    BUYITEMCOUNT = 10,
    DANCEGROUPCOUNT = 11,
    COUPLECOUNT = 12,
}

/// <summary>
/// Two separate blocks: general conditions 0 to 19, ending at Quest_Complete_CommonMax, and music
/// conditions 50 to 67, from Music_Complete_None to Music_Complete_MusicMax. Numbers 20 to 49 are
/// unassigned, so Quest_Complete_NumMax (68) bounds the values but is not a member count.
/// </summary>
public enum Quest_Complete_Type
{
    Quest_Complete_None = 0,
    Quest_Complete_Level = 1,
    Quest_Complete_FriendCount = 2,
    Quest_Complete_VipLevel = 3,
    Quest_Complete_HasLover = 4,
    Quest_Complete_HasMarried = 5,
    Quest_Complete_Intimacy = 6,
    Quest_Complete_HasDanceGroup = 7,
    Quest_Complete_DanceGroupContribution = 8,
    Quest_Complete_DanceGroupTotalContribution = 9,
    Quest_Complete_DanceGroupTotalHonor = 10,
    Quest_Complete_UseCloth = 11,
    Quest_Complete_UseItem = 12,
    Quest_Complete_ObtainItem = 13,
    Quest_Complete_OpenWeb = 14,
    Quest_Complete_UseFunction = 15,
    Quest_Complete_UseMusic = 16,
    Quest_Complete_Item = 17,
    Quest_Complete_OpenComponent = 18,
    Quest_Complete_CommonMax = 19,
    Music_Complete_None = 50,
    Music_Complete_Scene = 51,
    Music_Complete_Diff = 52,
    Music_Complete_SceneHuman = 53,
    Music_Complete_SceneFriend = 54,
    Music_Complete_HasLover = 55,
    Music_Complete_DanceGroup = 56,
    Music_Complete_Rank = 57,
    Music_Complete_EvalLevel = 58,
    Music_Complete_Free = 59,
    Music_Complete_Team = 60,
    Music_Complete_Score = 61,
    Music_Complete_Perfect = 62,
    Music_Complete_ConPerfect = 63,
    Music_Complete_Combo = 64,
    Music_Complete_MissMax = 65,
    Music_Complete_Model = 66,
    Music_Complete_MusicMax = 67,
    Quest_Complete_NumMax = 68,
}

public enum Quest_Condition_Type
{
    Quest_Condition_None = 0,
    Quest_Condition_LevelMin = 1,
    Quest_Condition_VipLevel = 2,
    Quest_Condition_Sex = 3,
    Quest_Condition_XingZuo = 4,
    Quest_Condition_HasLover = 5,
    Quest_Condition_HasMarried = 6,
    Quest_Condition_Intimacy = 7,
    Quest_Condition_PreQuest = 8,
    Quest_Condition_ObtainItem = 9,
    Quest_Condition_UseItem = 10,
    Quest_Condition_HasDanceGroup = 11,
    Quest_Condition_DanceGroupContribution = 12,
    Quest_Condition_DanceGroupLevel = 13,
    Quest_Condition_Item = 14,
    Quest_Condition_ChargeVersion = 15,
}

public enum Quest_Destroy_Type
{
    Quest_Destroy_None = 0,
    Quest_Destroy_Level = 1,
    Quest_Destroy_Divorce = 2,
    Quest_Destroy_LeaveDanceGroup = 3,
}

public enum Quest_Reward_Type
{
    Quest_Reward_None = 0,
    Quest_Reward_Exp = 1,
    Quest_Reward_Money = 2,
    Quest_Reward_Honor = 3,
    Quest_Reward_Contribution = 4,
    Quest_Reward_VipValue = 5,
    Quest_Reward_Intimacy = 6,
    Quest_Reward_Item = 7,
}

/// <summary>
/// Numbering starts at 1, so default(RecordPageType), which is 0, has no name. Max (4) is one past
/// the three pages.
/// </summary>
public enum RecordPageType
{
    RecordPageType_Tod = 1,
    RecordPageType_Yes = 2,
    RecordPageType_BefYe = 3,
    Max = 4,
}

public enum RecruitRewardFlag
{
    UnReward = 0,
    HaveReward = 1,
    UnRecivied = 2,
}

public enum RecruitRewardType
{
    Acclumulate = 0,
    Cycle = 1,
}

internal enum RenewStudioError
{
    Success = 0,
    NoRoom = 1,
    NotInRoom = 2,
    RoomNotSupport = 3,
    NotEnoughItem = 4,
    Unknown = 5,
}

public enum RewardWndType
{
    None = 0,
    OnlineTime_NotYetGet = 1,
    OnlineTime_AlreadyGet = 2,
    HourlyBasis = 3,
    LevelUp = 4,
    FirstRecharge = 5,
    SignInPackage = 6,
    OpenBox = 7,
    OpenPackage = 8,
    VIPLevelUp = 9,
    RoomEndReward = 10,
    FestivalFreeGift = 11,
    FestivalWish = 12,
    BlessReward = 13,
    LuckDraw = 14,
    PuzzleInfo = 15,
    PuzzleReward = 16,
    FresherReward = 17,
    UCVIPReward = 18,
    Recompenstate = 19,
    DanceGroupActivityReward = 20,
    DanceGroupActivityRewardGain = 21,
    DanceGroupActivityRewardFirstLogin = 22,
    LanternStarReward = 23,
    LanternStarRewardGained = 24,
    LanternStarDustReward = 25,
}

/// <summary>
/// Right is -1 and Left is 1 around Range 0, so the sign of the number carries the side.
/// </summary>
public enum RhythmBallRange
{
    Right = -1,
    Range = 0,
    Left = 1,
}

/// <summary>
/// Begin 0 and End 9 are bounds; the real ball types are 1 to 8, so a loop Begin &lt; t &lt; End
/// covers each exactly once.
/// </summary>
public enum RhythmBallType
{
    Begin = 0,
    Click = 1,
    DoubleClick = 2,
    BevelTR = 3,
    BevelBL = 4,
    LongPress = 5,
    DoubleLongPress = 6,
    SlideByArc = 7,
    Batter = 8,
    End = 9,
}

/// <summary>
/// Begin and Click are both 0, so they are one value. A switch cannot have case labels for both,
/// and Enum.ToString on 0 may return either name. End (3) is one past Trail.
/// </summary>
public enum RhythmClickEffect
{
    Begin = 0,
    Click = 0,
    Circle = 1,
    Trail = 2,
    End = 3,
}

/// <summary>
/// Same layout as RhythmClickEffect: Begin and Press share 0, and End (3) bounds Press, Release and
/// Drag.
/// </summary>
public enum RhythmOperatorType
{
    Begin = 0,
    Press = 0,
    Release = 1,
    Drag = 2,
    End = 3,
}

/// <summary>
/// None (-1) and max (5) bound the real locations 0 to 4; the lowercase max is still just the
/// sentinel value 5.
/// </summary>
public enum RoleLocation
{
    None = -1,
    World = 0,
    Lobby = 1,
    Room = 2,
    LiveLobby = 3,
    LiveRoom = 4,
    max = 5,
}

/// <summary>
/// States are numbered 0 to 7 in declaration order, so comparing values follows the listed sequence
/// from Wait to End.
/// </summary>
public enum RoleRoomState
{
    None = 0,
    Wait = 1,
    Equip = 2,
    Ready = 3,
    ToStart = 4,
    Start = 5,
    ToEnd = 6,
    End = 7,
}

public enum RoleRoomType
{
    None = 0,
    Dancer = 1,
    Audience = 2,
    Operator = 3,
    Max = 4,
}

/// <summary>
/// Letter grades ascend from D 1 to SS 6, so numeric comparison follows that order; None 0 sits
/// below D and Max 7 above SS.
/// </summary>
public enum RoomDanceGrade
{
    None = 0,
    D = 1,
    C = 2,
    B = 3,
    A = 4,
    S = 5,
    SS = 6,
    Max = 7,
}

public enum RoomDanceMode
{
    SINGLE = 0,
    TEAM = 1,
}

/// <summary>
/// World is 1 both here and in RoomQuitToOther, but 2 is LiveLobby here and AmusementHall there, so
/// a cast between the two keeps only World's meaning.
/// </summary>
public enum RoomQuitTo
{
    Lobby = 0,
    World = 1,
    LiveLobby = 2,
}

/// <summary>
/// No member is 0, so default(RoomQuitToOther) has no name.
/// </summary>
public enum RoomQuitToOther
{
    World = 1,
    AmusementHall = 2,
    ConstellationHall = 3,
}

public enum RoomQuitType
{
    None = 0,
    Active = 1,
    NoRoom = 2,
    HostKick = 3,
    StartKick = 4,
    EndKick = 5,
    ProcKick = 6,
    Logout = 7,
    KickedByVIP = 8,
    KickedByGM = 9,
    NoMusic = 10,
}

/// <summary>
/// NONE 0 and MAX 3 bracket the two colours, the same layout HeartBeatTeam uses for LEFT and RIGHT.
/// </summary>
public enum RoomTeamColor
{
    NONE = 0,
    RED = 1,
    BLUE = 2,
    MAX = 3,
}

public enum ScrollAnType
{
    None = -1,
    Default = 0,
    Admin = 1,
    Player = 2,
}

public enum ServerType
{
    Invalid = 0,
    New = 1,
    All = 2,
}

public enum Sex_Type
{
    None = 0,
    Male = 1,
    Female = 2,
}

public enum SharePlatform
{
    Qzone = 0,
    SinaWeibo = 1,
    WeChat = 2,
}

public enum ShareUIFlag
{
    None = 0,
    Mall = 1,
    Max = 2,
}

public enum SigninState
{
    NeedSign = 0,
    AlreadySign = 1,
    ReSign = 2,
    NotYetArrival = 3,
}

public enum SongBoard
{
    None = 0,
    Hot = 1,
    New = 2,
    Max = 3,
}

public enum SongLevel
{
    None = 0,
    Easy = 1,
    Normal = 2,
    Hard = 3,
    Max = 4,
}

public enum SongMode
{
    None = 0,
    Taiko = 1,
    Tradition = 2,
    Osu = 3,
    Rhythm = 4,
    HeartBeat = 5,
    Max = 6,
}

public enum SongStar
{
    None = 0,
    One = 1,
    Two = 2,
    Three = 3,
}

/// <summary>
/// SortType_Begin and SortType_Default share 0, so they are the same value. SortType_End (3) is one
/// past SortType_Price_Down.
/// </summary>
public enum SortType
{
    SortType_Begin = 0,
    SortType_Default = 0,
    SortType_Price_UP = 1,
    SortType_Price_Down = 2,
    SortType_End = 3,
}

/// <summary>
/// Starts at 1 with no zero member, so default(StudioActionType) has no name.
/// </summary>
public enum StudioActionType
{
    Individual = 1,
    Group = 2,
}

public enum StudioCloseType
{
    None = 0,
    HostClose = 1,
    TimeUp = 2,
}

internal enum StudioInviteeResponseError
{
    Success = 0,
    InDancingRoom = 1,
    InWeddingRoom = 2,
    NoPhotoRoom = 3,
    NotSupportInvite = 4,
    RoomFull = 5,
    NoInvitation = 6,
    InOhterPlace = 7,
    InvalidData = 8,
    Started = 9,
}

public enum StudioOperateType
{
    None = 0,
    Scan = 1,
    KickedOut = 2,
    Max = 3,
}

internal enum StudioPlayerChangeStateError
{
    Success = 0,
    NotInPhotoRoom = 1,
    RoomStart = 2,
    InvalidData = 3,
}

public enum StudioPlayerState
{
    Free = 0,
    Ready = 1,
}

public enum StudioPlayerType
{
    Player = 0,
    NPC = 1,
}

public enum StudioState
{
    None = 0,
    Free = 1,
    Ready = 2,
    End = 3,
}

public enum StudioType
{
    None = 0,
    Single = 1,
    Multiple = 2,
    Lover = 3,
    Star = 4,
    Max = 5,
}

/// <summary>
/// RBMix (3) equals Red | Blue (1 | 2), although the enum has no [Flags] attribute. Max (4) is one
/// past RBMix.
/// </summary>
public enum TaiguBallType
{
    None = 0,
    Red = 1,
    Blue = 2,
    RBMix = 3,
    Max = 4,
}

public enum TaiguBeatType
{
    Nothing = 0,
    Ignore = 1,
    Left = 2,
    Right = 3,
    LRMix = 4,
}

/// <summary>
/// Delegate type for a callback that takes a single float and returns nothing.
/// </summary>
public delegate void TimeEggCallBK(float time);

internal enum TryEnterMyStudioError
{
    Success = 0,
    NotCreateSuchRoom = 1,
    InPhotoRoom = 2,
    InDanceRoom = 3,
    InWeddingRoom = 4,
    InLobby = 5,
    HasAnotherRoom = 6,
    Unkonwn = 7,
}

public enum UCVIPRewardStatus
{
    CantReward = 0,
    CanReward = 1,
    HaveReward = 2,
}

public enum Version_Type
{
    Free = 0,
    Charge = 1,
}

/// <summary>
/// Numbers differ from WeddingPlayerType: Minister is 0 here but 5 there, BestMan 1 versus 3,
/// BridesMaid 2 versus 4. A cast between the two enums therefore does not keep the role.
/// </summary>
public enum WeddingOption
{
    Minister = 0,
    BestMan = 1,
    BridesMaid = 2,
    ViewCard = 3,
    AddFriend = 4,
    AddCouple = 5,
    Chat = 6,
    Kick = 7,
}

public enum WeddingPlayerType
{
    None = 0,
    Groom = 1,
    Bride = 2,
    BestMan = 3,
    BridesMaid = 4,
    Minister = 5,
    Guest = 6,
}

public enum eChatTextColor
{
    None = 0,
    ChatColor_Purple = 1,
    ChatColor_SkyBlue = 2,
    ChatColor_Blue = 3,
    ChatColor_Yellow = 4,
    ChatColor_DarkYellow = 5,
    ChatColor_LightColor = 6,
    ChatColor_White = 7,
    ChatColor_Green = 8,
    ChatColor_BrightGreen = 9,
    ChatColor_Red = 10,
    ChatColor_Orange = 11,
    ChatColor_SilverWhite = 12,
    ChatColor_Pink1 = 13,
    ChatColor_Blue1 = 14,
    ChatColor_Gree1 = 15,
}

/// <summary>
/// Twelve members numbered 0 to 11 with no None or Max sentinel. Every int from 0 to 11 names one,
/// and (v + 1) % 12 steps to the next in listed order, with Capricornus 11 wrapping to Aquarius 0.
/// </summary>
public enum eConstellation
{
    Aquarius = 0,
    Pisces = 1,
    Aries = 2,
    Taurus = 3,
    Gemini = 4,
    Cancer = 5,
    Leo = 6,
    virgo = 7,
    libra = 8,
    Scorpio = 9,
    Sagittarius = 10,
    Capricornus = 11,
}

public enum eQuestTypeNew
{
    eQuestTypeNew_Invalid = 0,
    eQuestTypeNew_Grow = 1,
    eQuestTypeNew_Daily = 2,
    eQuestTypeNew_Activity = 3,
    eQuestTypeNew_Guide = 4,
    eQuestTypeNew_Custom = 5,
}

/// <summary>
/// The nine members have the same numbers as the first nine of QuestTargetType (TARGET_MUSIC 0 with
/// MUSIC 0, through TARGET_SCHOOL 8 with SCHOOL 8), so a cast keeps the matching name;
/// QuestTargetType continues to 12.
/// </summary>
internal enum eTargetType
{
    TARGET_MUSIC = 0,
    TARGET_ITEMUSE = 1,
    TARGET_ITEMCOLLECTION = 2,
    TARGET_LEVEL = 3,
    TARGET_HOTVALUE = 4,
    TARGET_FRIENDCOUNT = 5,
    TARGET_MARRIAGELEVEL = 6,
    TARGET_GROUPLEVEL = 7,
    TARGET_SCHOOL = 8,
}

public enum eTuanhuiItemType
{
    ETuanhuiItem_None = 0,
    ETuanhuiItem_Badge = 1,
    ETuanhuiItem_Effect = 2,
}

public enum iTweenFSMType
{
    all = 0,
    move = 1,
    rotate = 2,
    scale = 3,
    shake = 4,
    position = 5,
    value = 6,
    look = 7,
}

namespace LitJson
{
    /// <summary>
    /// Delegate type whose callbacks receive an untyped object together with a JsonWriter and
    /// return nothing.
    /// </summary>
    public delegate void ExporterFunc(object obj, JsonWriter writer);

	/// <summary>
	/// Declared without an access modifier inside a namespace, so it is internal to the assembly;
	/// its five members take implicit values 0 to 4 in order.
	/// </summary>
	enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}



namespace AnimationOrTween
{
	/// <summary>
	/// Reverse -1, Toggle 0 and Forward 1, so the sign gives the direction and the value can serve
	/// directly as a multiplier.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// DisableAfterReverse and DisableAfterForward share the numbers of Direction.Reverse and
	/// Direction.Forward (-1 and 1), so comparing the int values of the two enums pairs them.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// All fourteen members are implicit, 0 to 13. Inserting one mid-list renumbers every later
	/// member and changes the meaning of any value already stored as a number.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse
	}
}
