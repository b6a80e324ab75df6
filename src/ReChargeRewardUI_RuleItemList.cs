/*
 * Shows the recharge reward rules as a grid of pooled ReChargeRewardUI_RuleItem objects.
 * InitRewardRuleList hides every pooled item, then passes each non-null rule to the next item from
 * OccupyItem, which reuses an existing item or instantiates the prefab. A null list leaves all
 * items hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReChargeRewardUI_RuleItemList : MonoBehaviour
{
    #region 实例变量
    [SerializeField]
    private GameObject m_RuleItemPrefab = null;
    [SerializeField]
    private UISimpleGrid m_SimpleGride = null;
    /// <summary>
    /// Count of pooled items handed out in the current fill; HideAllRuleItems resets it to zero.
    /// </summary>
    private int mOccupyCount = 0;
    private List<ReChargeRewardUI_RuleItem> mItems = new List<ReChargeRewardUI_RuleItem>();
    #endregion
    #region 公共方法
    public void InitRewardRuleList(List< ChargeRuleInfo> list)
    {
        //隐藏所有已创建的对象
        HideAllRuleItems();
        //根据参数创建具体的规则项
        if (list != null)
        {
            int nCount = list.Count;
            for (int i = 0; i < nCount; i++)
            {
                ChargeRuleInfo info = list[i];
                if (info != null)
                {
                    ReChargeRewardUI_RuleItem item = OccupyItem();
                    if (item != null)
                    {
                        // The rule's position in the list is passed as its index, so a skipped
                        // null rule leaves a gap in the indexes of the items shown.
                        item.InitRewardRuleItem(i,
                            info.m_nChargeRangeLower,
                            info.m_nChargeRangeUpper,
                            info.m_nChargeMcoinRatio,
                            info.m_nChargeMcoinQuota, 
                            info.m_nChargeMoneyRatio,
                            info.m_nChargeMoneyQuota);
                    }
                    else
                    {
                        Debug.LogWarning("Init Reward rule list waring,ReChargeRewardUI_RuleItem can not be null,Index=" + i);
                    }
                }
                else
                {
                    Debug.LogError("Charge reward rule info is null.");
                }
            }
        }
    }
    #endregion
    #region 实例方法
    private ReChargeRewardUI_RuleItem OccupyItem()
    {
        ReChargeRewardUI_RuleItem item = null;
        // A pooled slot that compares equal to null returns null without advancing the counter,
        // and the caller logs a warning for that rule.
        if (mItems.Count > mOccupyCount)
        {
            item = mItems[mOccupyCount] as ReChargeRewardUI_RuleItem;
            if (item != null)
            {
                item.gameObject.SetActive(true);
                ++mOccupyCount;
            }
            else
            {
                mItems.Remove(item);
            }
        }
        else
        { //创建一个空的规则项
            // New items are added to the grid, activated and given the font before joining the
            // pool; an instance without the component is destroyed.
            GameObject itemObj = Instantiate(
                 m_RuleItemPrefab,
                 m_RuleItemPrefab.transform.position,
                 m_RuleItemPrefab.transform.rotation) as GameObject;
            if (itemObj != null)
            {
                item = itemObj.GetComponent<ReChargeRewardUI_RuleItem>();
                if (item != null)
                {
                    m_SimpleGride.AddItemToGrid(itemObj);
                    item.gameObject.SetActive(true);
                    GlobalFunc.SetFont(itemObj);
                    mItems.Add(item);
                    ++mOccupyCount;
                }
                else
                {
                    Destroy(itemObj);
                }
            }
        }
        return item;
    }
    /// <summary>
    /// Hides every pooled item, whatever the counter says, then sets the counter to zero so the
    /// next fill reuses items from the start.
    /// </summary>
    private void HideAllRuleItems()
    {
        foreach (ReChargeRewardUI_RuleItem item in mItems)
        {
            if (item != null)
            {
                item.gameObject.SetActive(false);
            }
        }
        mOccupyCount = 0;
    }
    #endregion
}
