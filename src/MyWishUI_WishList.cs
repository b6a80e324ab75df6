/*
 * Keeps a pool of MyWishUI_WishItem cells in a UISimpleGrid and reuses them across refreshes.
 * InitWishItemList resets the in-use count and hides the pooled cells. For each id it takes the
 * next pooled cell or instantiates one from m_Preb, then fills it and waits for its icon to load
 * before moving to the next id. At the end it resets the panel's scroll. mOccupyCount is the
 * number of cells in use, which are the first entries of m_WishList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyWishUI_WishList : MonoBehaviour
{
    [SerializeField]
    private MyWishUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_WishGrid;
    [SerializeField]
    private Transform m_Dock;
    [SerializeField]
    private GameObject m_Preb;

    private List<MyWishUI_WishItem> m_WishList = new List<MyWishUI_WishItem>();
    private int mOccupyCount = 0;

    public IEnumerator InitWishItemList(List<ushort> wishList)
    {
        // 重置
        RecycleOccupyWish();
        // 隐藏所有展示的wish item
        HideAllWishItem();

        // 刷新展示的道具
        for (int i = 0; i < wishList.Count; ++i)
        {
            MyWishUI_WishItem item = OccupyWishItem();
            if (item != null)
            {
                IEnumerator itor = item.SetWishItemInfo(wishList[i]);
                while (itor.MoveNext()) yield return null;
            }
        }
        m_ParentPanel.ResetPosition();
    }

    // 重置占用计数
    private void RecycleOccupyWish()
    {
        mOccupyCount = 0;
    }

    // 隐藏所有展示的Wish Item
    private void HideAllWishItem()
    {
        // Because the count was just reset to 0, this hides every pooled cell. With 5 pooled cells
        // and 3 ids, the first 3 are reactivated by OccupyWishItem and the last 2 stay hidden.
        for (int i = mOccupyCount; i < m_WishList.Count; ++i)
            m_WishList[i].gameObject.SetActive(false);
    }

    // 添加至展示列表中(可被分配，若不足数量则添加新的)
    private MyWishUI_WishItem OccupyWishItem()
    {
        MyWishUI_WishItem item = null;
        if (mOccupyCount < m_WishList.Count)
        {
            item = m_WishList[mOccupyCount];
            item.gameObject.SetActive(true);
            ++mOccupyCount;
        }
        else
        {
            // A new cell is created only when every pooled cell is in use. It is cloned at the
            // prefab's position and rotation and marked DontSave, so it is not saved with the
            // scene.
            GameObject obj = (GameObject)Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation);
            if (obj != null)
            {
                obj.hideFlags = HideFlags.DontSave;
                item = obj.GetComponent<MyWishUI_WishItem>();
                // A clone without the item component is destroyed, and the method returns null, so
                // that id is skipped.
                if (item != null)
                {
                    m_WishGrid.AddItemToGrid(obj);
                    // The new cell gets the controller as its event receiver. Pooled cells keep
                    // the receiver they were given when created.
                    item.m_EventReciv = m_Control;
                    m_WishList.Add(item);
                    ++mOccupyCount;

                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                    Destroy(obj);
            }
        }
        return item;
    }
}
