/// <summary>
/// Activity type bytes as the activity centre switches on them; the same numbers as ENewActivity.
/// </summary>
public class ActivityType
{
    public const byte ChargeExchange = (byte)ENewActivity.ENAT_ChargeReward;
    public const byte ItemExchange = (byte)ENewActivity.ENAT_ItemReward;
    public const byte PeriodExchange = (byte)ENewActivity.ENAT_HourlyOnline;
    public const byte PlainTextShow = (byte)ENewActivity.ENAT_PlainText;
    public const byte Exchange = (byte)ENewActivity.ENAT_CDKey;
    public const byte OnLineTimeReward = (byte)ENewActivity.ENAT_OnLineTime;
    public const byte BindActivation = (byte)ENewActivity.ENAT_BindInvCode;
    public const byte MallShare = 12;
}
