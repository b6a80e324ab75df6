/*
 * Fills one hourly-online row: the date range and trigger time labels, then a grid of reward icons
 * drawn from a reusable pool of GlobUI_GoodsItem. The owning control drives SetItemInfo step by
 * step. SetItemInfo first tells the control how tall this row will be through SetRewardPos, then
 * fills the icons in InitItemList. The icon pool works like the control's row pool: reset the
 * counter, hide everything, then reactivate or clone one icon per reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_HourlyOnlineItem : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_ActiveTime;

    [SerializeField]
    private UILabel m_ActiveTriggerTime;

    [SerializeField]
    private UISimpleGrid m_RewardsGrid;

    [SerializeField]
    private GameObject m_ItemPrefab;

    private ActivityUI_HourlyOnlineControl m_Control;

    private int mOccupyCount;
    private List<GlobUI_GoodsItem> m_ItemList = new List<GlobUI_GoodsItem>();

    public IEnumerator SetItemInfo(HourlyOnlineItem info, ActivityUI_HourlyOnlineControl control, bool bShowDateTime)
    {
        m_Control = control;
        
        // Slots 1 and 2 hold the formatted start and end days; slot 0 is left null for the tip
        // formatter.
        string[] szTiemTip = new string[3];
        szTiemTip[1] = info.m_datetimeStart.ToString("yyyy-MM-dd");
        szTiemTip[2] = info.m_datetimeEnd.ToString("yyyy-MM-dd");

        // Compares calendar days as strings. A range that starts and ends on the same day
        // therefore uses the single-date tip even if the times differ.
        if (szTiemTip[1].CompareTo(szTiemTip[2]) == 0)
        {
            m_ActiveTime.text = SystemTips.GetTipsContent("AcitveTime_BeginOnly", szTiemTip);
        }
        else
        {
            m_ActiveTime.text = SystemTips.GetTipsContent("ChargeReward_AcitveTime", szTiemTip);
        }
        
        m_ActiveTime.gameObject.SetActive(bShowDateTime);
        // Zero-pads each part, so hour 9 and minute 5 give "09:05".
        m_ActiveTriggerTime.text = info.m_nTriggerHour.ToString("d2") + ":" + info.m_nTriggerMin.ToString("d2");

        // A positive money amount takes one extra icon cell in the layout count.
        int itemCount = info.m_listItem.Count;
        if (info.m_nMoney > 0)
        {
            itemCount++;
        }

        // Ceiling division gives the number of icon lines. Example: 6 icons with MaxPerLine 4 give
        // 6/4 = 1 with remainder 2, so 2 lines. With CellHeight 100 the offset is 2*100*0.8+20 =
        // 180.
        int line = itemCount / m_RewardsGrid.MaxPerLine;
        if (itemCount % m_RewardsGrid.MaxPerLine != 0)
        {
            line++;
        }

        Vector3 offset = new Vector3(0, line * m_RewardsGrid.CellHeight * 0.8f, 0);
        offset.y += 20;

        // Called before any icon is filled, so the control's position for the next row has already
        // moved when this coroutine first yields.
        m_Control.SetRewardPos(offset);
        IEnumerator itor = InitItemList(info.m_listItem, info.m_nMoney);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    private void OnClickGetBtn()
    {
    }

    /// <summary>
    /// Nested InitGlobItem enumerators are stepped one frame at a time, like the control does with
    /// rows. Icons therefore appear progressively across frames.
    /// </summary>
    private IEnumerator InitItemList(List<RewardItemElem> itemList, int money)
    {
        RecycleOccupyItem();
        HideAllItem();
        
        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        // A nonzero money amount gets one more pooled icon, appended after all the item icons.
        if (money != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
    }

    private void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }

    private void HideAllItem()
    {
        for (int i = mOccupyCount; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same pooling rules as the control: reuse the next hidden icon, or clone m_ItemPrefab into
    /// m_RewardsGrid. It returns null if the clone has no GlobUI_GoodsItem.
    /// </summary>
    private GlobUI_GoodsItem OccupyItem()
    {
        GlobUI_GoodsItem rewardItem = null;
        if (mOccupyCount < m_ItemList.Count)
        {
            rewardItem = m_ItemList[mOccupyCount];
            rewardItem.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject copy = (GameObject)Object.Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation);
            if (copy != null)
            {
                copy.hideFlags = HideFlags.DontSave;
                rewardItem = copy.GetComponent<GlobUI_GoodsItem>();
                if (rewardItem != null)
                {
                    m_RewardsGrid.AddItemToGrid(copy);
                    m_ItemList.Add(rewardItem);
                    mOccupyCount++;
                    GlobalFunc.SetFont(rewardItem.gameObject);
                }
                else
                {
                    Object.Destroy(copy);
                }
            }
        }
        return rewardItem;
    }
}
