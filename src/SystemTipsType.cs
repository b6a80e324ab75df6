/// <summary>
/// Keys of system tips that are named in code rather than written as text.
/// </summary>
public static class SystemTipsType
{
	public const string Recharge_RechargeNotOpen = "Recharge_RechargeNotOpen";
	public const string ItemReward_GetSuc = "ItemReward_GetSuc";
	public const string ChargeReward_GetSuc = "ChargeReward_GetSuc";
	public const string AnnounceType_AwardSecRemind = "AnnounceType_AwardSecRemind";
}
