/*
 * Fills one reward-level row of the plain-text page: a title from m_ExtraStr and a grid of pooled
 * goods cells for the row's items plus an optional money cell. Before loading the cells, it
 * reports its height to the owning ActivityUI_PlainTextControl, which shifts where the next row
 * goes. Cells are reused across calls, with mOccupyCount counting those in use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ActivityUI_PlainTextLevItem : MonoBehaviour
{
    #region Variable
    [SerializeField]
    private UILabel m_LevTitle;

    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    private List<GlobUI_GoodsItem> m_ItemList = new List<GlobUI_GoodsItem>();

    private ActivityUI_PlainTextControl m_Control;

    private int mOccupyCount;
    #endregion //Variable

    #region Function
    public IEnumerator SetRewardLevItem(PlainTextInfo info, ActivityUI_PlainTextControl control)
    {
        m_Control = control;
        m_LevTitle.text = info.m_ExtraStr;

        int itemCount = info.m_listItem.Count;
        if (info.m_nMoney > 0)
        {
            itemCount++;
        }
        // Cells round up to whole grid lines, so 3 items with money make 4 cells, which with
        // MaxPerLine 3 is 2 lines.
        int line = itemCount / m_RewardsGrid.MaxPerLine;
        if (itemCount % m_RewardsGrid.MaxPerLine != 0)
        {
            line++;
        }
        // Height is 80% of the cell height per line plus 30, so 2 lines of 100-unit cells give
        // 190.
        Vector3 offset = new Vector3(0.0f, line * m_RewardsGrid.CellHeight * 0.8f, 0.0f);
        offset.y += 30;
        m_Control.SetItemRewardPos(offset);

        IEnumerator itor = InitItemList(info.m_listItem, info.m_nMoney);
        // Each step of the list builder costs one frame, and the goods cells' own setup steps are
        // folded into the same loop.
        while (itor.MoveNext())
        {
            yield return null;
        }
        yield break;
    }

    #region item action

    private IEnumerator InitItemList(List<RewardItemElem> itemList, int money)
    {
        // The count is zeroed before hiding so that every pooled cell is hidden, then one cell is
        // reactivated per reward in order.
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
            // Money takes one extra cell after the items when it is non-zero.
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

    private GlobUI_GoodsItem OccupyItem()
    {
        GlobUI_GoodsItem item = null;
        // Reused cells are reactivated. New ones come from the prefab, join the grid and pool and
        // get the global font, or are destroyed with null returned if they lack the goods
        // component.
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
