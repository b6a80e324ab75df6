/// <summary>
/// Activity kinds numbered 1 to 10, from charge reward to invite-code binding; none uses zero.
/// </summary>
public enum ENewActivity
{
    ENAT_ChargeReward = 1,
    ENAT_ItemReward = 2,
    ENAT_HourlyOnline = 3,
    ENAT_PlainText = 4,
    ENAT_CDKey = 5,
    ENAT_Festival_FreeGift = 6,
    ENAT_Festival_Wish = 7,
    ENAT_Festival_Bless = 8,
    ENAT_OnLineTime = 9,
    ENAT_BindInvCode = 10,
}
