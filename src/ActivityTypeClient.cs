/// <summary>
/// The picture list's names for the activities whose "can receive" mark it draws.
/// </summary>
public enum ActivityTypeClient
{
    FirstCharge = ENewActivity.ENAT_ChargeReward,
    BindInvitationCode = ENewActivity.ENAT_ItemReward,
}
