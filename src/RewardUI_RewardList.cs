/*
 * Keeps a growing pool of GlobUI_GoodsItem cells under a grid and refills it for each reward. Each
 * InitItemList call resets the cursor mOccupyCount to zero and hides every pooled cell. It then
 * takes one cell per reward item, then one for mcoin if present and one for money if present. New
 * cells are cloned from m_Preb only when the pool runs out. Cells stay in the pool once added and
 * are reused by later calls.
 */
#region 命名空间引入
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#endregion

/// <summary>
/// 奖励物品列表
/// </summary>
public class RewardUI_RewardList : MonoBehaviour
{
    /// <summary>
    /// 背景控件
    /// </summary>
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    /// <summary>
    /// 物品列表
    /// </summary>
    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    /// <summary>
    /// 奖励物品
    /// </summary>
    [SerializeField]
    private GameObject m_Preb = null;

    // 占用物品数量
    private int mOccupyCount = 0;
    // 占用物品列表
    private List<GlobUI_GoodsItem> m_ItemList = new List<GlobUI_GoodsItem>();

    /// <summary>
    /// 初始化物品列表
    /// </summary>
    /// <param name="itemList">物品列表</param>
    /// <param name="money">金币</param>
    /// <returns></returns>
    public IEnumerator InitItemList(List<RewardItemElem> itemList, int money)
    {
        RecycleOccupyItem();
        HideAllItem();

        // A null itemList throws here. An empty list just skips to the currency cells.
        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                // Each cell's init enumerator is stepped one frame at a time, and its yielded
                // values are ignored.
                IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount,itemList[i].m_nMatune);
                while (itor.MoveNext()) { yield return null; }
            }
        }

        #region 金币奖励封装
        // The money cell always comes after the item cells, as the last cell.
        if (money != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
        #endregion
        
        // The scroll panel is reset once all cells are in place.
        m_ParentPanel.ResetPosition();
    }

    public IEnumerator InitItemList(RewardWndParam m_RewardParam)
    {
        List<RewardItemElem> itemList = m_RewardParam.m_rewards;
        int money = m_RewardParam.m_money;
        int mcoin = m_RewardParam.m_mcoin;

        RecycleOccupyItem();
        HideAllItem();

        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount,itemList[i].m_nMatune);
                while (itor.MoveNext()) { yield return null; }
            }
        }

        // The mcoin cell comes before the money cell. For example, 3 items with mcoin 5 and money
        // 100 fill 5 cells in the order items, mcoin, money.
        if (mcoin != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMcoin(mcoin);
            }
        }
        #region 金币奖励封装
        if (money != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
#endregion

        m_ParentPanel.ResetPosition();
    }

    /// <summary>
    /// 回收占用物品
    /// </summary>
    private void RecycleOccupyItem()
    {
        // Clearing the cursor makes HideAllItem start at 0, so every pooled cell is hidden before
        // the refill.
        mOccupyCount = 0;
    }

    /// <summary>
    /// 隐藏没占用的物品
    /// </summary>
    private void HideAllItem()
    {
        // Hides cells from the cursor onward. After RecycleOccupyItem this means all of them.
        for (int i = mOccupyCount; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].gameObject.SetActive(false);
        }
    }

    private GlobUI_GoodsItem OccupyItem()
    {
        GlobUI_GoodsItem item = null;
        // A pooled cell is reused and reactivated before a new one would be created.
        if (mOccupyCount < m_ItemList.Count)
        {
            item = m_ItemList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            // The clone is made at the prefab's own position and rotation. The grid then places
            // it.
            GameObject newItemObj = Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation) as GameObject;
            if (newItemObj != null)
            {
                // DontSave keeps the runtime clone from being saved with the scene.
                newItemObj.hideFlags = HideFlags.DontSave;
                item = newItemObj.GetComponent<GlobUI_GoodsItem>();
                // If the prefab has no GlobUI_GoodsItem, the clone is destroyed, the cursor does
                // not move, and null is returned, so the caller skips that entry.
                if (item != null)
                {
                    m_RewardsGrid.AddItemToGrid(newItemObj);
                    item.SetDragPanelContents(m_ParentPanel);
                    m_ItemList.Add(item);
                    mOccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                    Destroy(newItemObj);
            }
        }
        return item;
    }
}
