/*
 * One row of the recharge reward rules table. It shows the row number, the recharge range and a
 * reward text that joins a bound-coin part and a gold part.
 */
using UnityEngine;

public class ReChargeRewardUI_RuleItem : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_IndexLabel;
    [SerializeField]
    private UILabel m_RangeDesLabel;

    [SerializeField]
    private UILabel m_RewardDesLabel;

    public void InitRewardRuleItem(int index, int rangeLower, int rangeUpper, int mbRatio, int mbQuota, int coinRatio, int coinQuota)
    {
        // The index is zero-based and shown one higher, so index 0 displays as 1 followed by the
        // All_DunHao tip.
        m_IndexLabel.text = (index+1) + SystemTips.GetTipsContent("All_DunHao");
        m_RangeDesLabel.text = SystemTips.GetTipsContent("Recharge_Reward_Range");
        // An upper bound of -1 means the range has no upper limit, so only the lower bound is
        // formatted through the Recharge_RewardRuleRange tip. Otherwise the text is, for example,
        // "100-500" followed by the coin name.
        if (rangeUpper == -1)
        {
            m_RangeDesLabel.text += SystemTips.GetTipsContent("Recharge_RewardRuleRange", string.Empty, rangeLower + SystemTips.GetTipsContent("Goods_Mcoin"));
        }
        else
        {
            m_RangeDesLabel.text += rangeLower + "-" + rangeUpper + SystemTips.GetTipsContent("Goods_Mcoin");
        }

        string mbRewardStr = ParseRewardString(mbRatio, mbQuota, SystemTips.GetTipsContent("Goods_MbindCoin"));
        string coinRewardStr = ParseRewardString(coinRatio, coinQuota, SystemTips.GetTipsContent("Goods_Gold"));

        // The three-space separator is added only when the bound-coin part is non-empty. An empty
        // gold part just leaves the bound-coin text alone.
        m_RewardDesLabel.text = mbRewardStr + (string.IsNullOrEmpty(mbRewardStr) ? string.Empty : "   ") + coinRewardStr;
    }

    /// <summary>
    /// A positive ratio gives the ratio and a percent sign, with " + quota" added if the quota is
    /// positive. A positive quota alone gives the quota, and neither gives an empty string. For
    /// example, ratio 10 and quota 50 become the EWFH tip, then "10", the percent sign, " + 50" and
    /// the type name.
    /// </summary>
    private string ParseRewardString(int ratio, int quota, string type)
    {
        string result = string.Empty;
        if (ratio > 0)
        {
            result += ratio + SystemTips.GetTipsContent("All_PercentSign");
            if (quota > 0)
            {
                result += " + " + quota;
            }
        }
        else if (quota > 0)
        {
            result += quota;
        }

        if (!string.IsNullOrEmpty(result))
        {
            result = SystemTips.GetTipsContent("Recharge_Reward_EWFH") + result + type;
        }

        return result;
    }
}
