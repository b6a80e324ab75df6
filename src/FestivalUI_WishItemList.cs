/*
 * Fills a pooled scrolling grid with a wish's rewards: one item per reward element, then an
 * optional mysterious item, then an optional money item, in that order. m_ItemList keeps every
 * instance ever created, and mOccupyCount counts those in use. Each fill resets the count, hides
 * the whole pool and reactivates or instantiates items. InitItemList is a coroutine that steps
 * each item's InitGlobItem to completion, yielding one frame per step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FestivalUI_WishItemList : MonoBehaviour 
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_ItemGrid;
    [SerializeField]
    private GameObject m_Preb;

    private List<GlobUI_GoodsItem> m_ItemList = new List<GlobUI_GoodsItem>();
    private int mOccupyCount = 0;

    public IEnumerator InitItemList(List<RewardItemElem> itemList, int money, bool mysterious)
    {
        RecycleOccupyItem();
        HideAllItem();

        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount , itemList[i].m_nMatune);
                // The nested enumerator is driven by hand, so every step of an item's load costs
                // one frame before the next item starts.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        // The mysterious item always follows the regular rewards in the grid.
        if (mysterious)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMysterious();
            }
        }

        // A money value of 0 adds no money item.
        if (money != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
        

        // The scroll position is reset only after every item is placed.
        m_ParentPanel.ResetPosition();
    }

    private void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }

    private void HideAllItem()
    {
        // Runs right after the counter is reset to 0, so it hides every pooled item.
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

            mOccupyCount++;
        }
        else
        {
            GameObject ObjGoods = GameObject.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation) as GameObject;
            if (ObjGoods != null)
            {
                ObjGoods.hideFlags = HideFlags.DontUnloadUnusedAsset;
                item = ObjGoods.GetComponent<GlobUI_GoodsItem>();
                if (item != null)
                {
                    m_ItemGrid.AddItemToGrid(ObjGoods);
                    // Only newly created items are bound to the drag panel. Reused items kept
                    // their binding from when they were created.
                    item.SetDragPanelContents(m_ParentPanel);
                    m_ItemList.Add(item);
                    mOccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    // An instance without GlobUI_GoodsItem is destroyed and null is returned, and
                    // the caller skips it.
                    GameObject.Destroy(ObjGoods);
                }
            }
        }

        return item;
    }
}
