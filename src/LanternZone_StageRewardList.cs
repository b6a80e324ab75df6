/*
 * Fills the stage reward grid over several frames. A pooled goods item is shown for each reward,
 * plus one extra entry for money when the amount is nonzero. The parent panel's scroll position is
 * reset once all entries are placed. RecycleOccupyItem and HideAllItem must run first so leftovers
 * from the previous stage are hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LanternZone_StageRewardList : MonoBehaviour 
{
    [SerializeField] UIDraggablePanel m_ParentPanel;
    [SerializeField] UISimpleGrid m_RewardsGrid;
    [SerializeField] GameObject m_Preb;

    private List<GlobUI_GoodsItem> m_ItemList = new List<GlobUI_GoodsItem>();
    int mOccupyCount = 0;

    public IEnumerator InitItemList(List<RewardItemElem> itemList, int money)
    {
        RecycleOccupyItem();
        HideAllItem();

        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                // The item's own enumerator is stepped by hand, one frame per step. Values it
                // yields are discarded, so any waits they request are not honoured. Items
                // therefore initialise one after another.
                IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        // Any nonzero amount, negative included, gets a money entry after the items.
        if (money != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
        // The reset runs only after the last item finishes, so the panel bounds include every
        // entry.
        m_ParentPanel.ResetPosition();
    }

    void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }
    void HideAllItem()
    {
        // Hides every pooled item from the cursor onward. Right after the reset, that is all of
        // them.
        for (int i = mOccupyCount; i < m_ItemList.Count; ++i)
        {
            m_ItemList[i].gameObject.SetActive(false);
        }
    }
    GlobUI_GoodsItem OccupyItem()
    {
        GlobUI_GoodsItem item = null;
        if (mOccupyCount < m_ItemList.Count)
        {
            item = m_ItemList[mOccupyCount];
            item.gameObject.SetActive(true);
            ++mOccupyCount;
        }
        else
        {
            GameObject obj = (GameObject)Object.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation);
            if (obj != null)
            {
                obj.hideFlags = HideFlags.DontSave;
                item = obj.GetComponent<GlobUI_GoodsItem>();
                if (item != null)
                {
                    m_RewardsGrid.AddItemToGrid(obj);
                    // New items are tied to the parent draggable panel, so dragging an item
                    // scrolls the list. An object without GlobUI_GoodsItem is destroyed and null
                    // is returned.
                    item.SetDragPanelContents(m_ParentPanel);  
                    m_ItemList.Add(item);
                    ++mOccupyCount;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    Object.Destroy(obj);
                }
            }
        }

        return item;
    }
}
