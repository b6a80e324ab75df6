/*
 * Fills one row of the online-time reward list: a target caption, a claim button whose label and
 * enabled state follow the current reward index and remaining time, and a grid of goods cells for
 * the row's items plus an optional money cell. SetRewardItem first reports the row's height to the
 * owning control through SetRewardPos, then steps InitItemList one frame per step. Goods cells are
 * pooled in m_ItemList and reused across calls, with mOccupyCount counting those in use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActivityUI_OnLineTimeRewardItem : MonoBehaviour
{
    #region Variable

    [SerializeField]
    private UILabel m_RewardTarget;
    [SerializeField]
    private UIImageButton m_GetRewardBtn;       
    [SerializeField]
    private UILabel m_BtnWord;  
    [SerializeField]
    private Color32 m_BtnColor;

    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    private List<GlobUI_GoodsItem> m_ItemList = new List<GlobUI_GoodsItem>();

    private ActivityUI_OnLineTimeRewardControl m_Control;

    /// <summary>
    /// Number of pooled cells handed out since the last RecycleOccupyItem; HideAllItem hides every
    /// cell from this index up.
    /// </summary>
    private int mOccupyCount;

    #endregion //Variable

    #region Function

    public IEnumerator SetRewardItem(OnLineTimeItem info, ActivityUI_OnLineTimeRewardControl control)
    {
        m_Control = control;
        m_RewardTarget.text = SystemTips.GetTipsContent("OnLineTime_Target", new string[] { null, info.m_nIndex.ToString(), SetRequiareTime((int)info.m_nRequireTime) });
        m_BtnWord.color = Color.white;
        m_GetRewardBtn.isEnabled = false;
        // Unclaimed rows ahead of the current index show the claim label but stay disabled. Rows
        // behind the current index, and claimed rows ahead of it, show the already-claimed label.
        if (info.m_nIndex > AllActivityData.m_OnLineTimeInfo.m_CurIndex && !info.m_bAlreadyGet)
        {
            m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
        }
        else if (info.m_nIndex == AllActivityData.m_OnLineTimeInfo.m_CurIndex)
        {
            m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
            if (AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain == 0)
            {
                m_BtnWord.color = m_BtnColor;
                m_GetRewardBtn.isEnabled = true;
            }
        }
        else
        {
            m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_AlreadyGet");
        }

        int itemCount = info.m_listItem.Count;
        if (info.m_nMoney > 0)
        {
            itemCount++;
        }
        // Rounds up to whole grid lines. For example, 5 items plus money make 6 cells, and with
        // MaxPerLine 4 that is one full line plus a remainder, so 2 lines.
        int line = itemCount / m_RewardsGrid.MaxPerLine;
        if (itemCount % m_RewardsGrid.MaxPerLine != 0)
        {
            line++;
        }
        // Height reported to the control is 80% of the cell height per line plus 80, so 2 lines of
        // 100-unit cells give 160 + 80 = 240.
        Vector3 offset = new Vector3(0.0f, line * m_RewardsGrid.CellHeight * 0.8f, 0.0f);
        offset.y += 80;
        m_Control.SetRewardPos(offset);

        IEnumerator itor = InitItemList(info.m_listItem, info.m_nMoney);
        // Each MoveNext of the list builder costs one frame here, so the row fills over several
        // frames.
        while (itor.MoveNext())
        {
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Formats a count of seconds as hours, minutes and seconds in the tip units, leaving out zero
    /// parts. 3725 gives 1 hour, 2 minutes and 5 seconds. The modulo drops whole days, so 90000
    /// reads as 1 hour, and 0 gives an empty string.
    /// </summary>
    private string SetRequiareTime(int times)
    {
        string timeRemain = string.Empty;
        int h = times % (24*3600) / 3600;
        int m = times % 3600 / 60;
        int s = times % 60;
        if (h > 0)
        {
            timeRemain += h.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
        }
        if (m > 0)
        {
            timeRemain += m.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
        }
        if (s > 0)
        {
            timeRemain += s.ToString() + SystemTips.GetTipsContent("ItemBag_Second");
        }
        return timeRemain;
    }

    void OnClickGetBtn()
    {
        m_Control.ClickGetReward();
    }

    #region item action

    /// <summary>
    /// The count is zeroed before hiding so that every pooled cell is hidden. One cell is then
    /// claimed per reward and set up by stepping its own coroutine, with a money cell last when
    /// money is non-zero.
    /// </summary>
    private IEnumerator InitItemList(List<RewardItemElem> itemList, int money)
    {
        RecycleOccupyItem();
        HideAllItem();

        // items
        for (int index = 0; index < itemList.Count; ++index)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                IEnumerator itor = item.InitGlobItem(itemList[index].m_nItemID, itemList[index].m_nCount, itemList[index].m_nMatune);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        // money   Item
        if (money != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }

        yield break;
    }

    private void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }

    private void HideAllItem()
    {
        for (int index = mOccupyCount; index < m_ItemList.Count; ++index)
        {
            m_ItemList[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reactivates the next pooled cell, or instantiates one from the prefab, adds it to the grid
    /// and pool and applies the global font. A clone without the goods component is destroyed and
    /// null is returned, which the caller skips.
    /// </summary>
    private GlobUI_GoodsItem OccupyItem()
    {
        GlobUI_GoodsItem item = null;
        if (mOccupyCount < m_ItemList.Count)
        {
            item = m_ItemList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject obj = Object.Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation) as GameObject;
            if (obj != null)
            {
                obj.hideFlags = HideFlags.DontSave;

                item = obj.GetComponent<GlobUI_GoodsItem>();
                if (item != null)
                {
                    m_RewardsGrid.AddItemToGrid(obj);
                    m_ItemList.Add(item);
                    mOccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    Destroy(obj);
                }
            }
        }
        return item;
    }
    #endregion //item action

    #endregion //Function
}
