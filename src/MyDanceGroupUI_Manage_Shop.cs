/*
 * Fills the dance group shop grid from a dictionary of shop items keyed by id. InitShopInfo resets
 * the grid through the item list component, adds one cell for each item and refreshes the layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_Manage_Shop : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_control = null;

    [SerializeField]
    private MyDanceGroupUI_Shop m_shop = null;

    [SerializeField]
    private UIDraggableGrid m_shopGrid = null;

    [SerializeField]
    private UIDraggablePanel m_dragPanel = null;

    [SerializeField]
    private MyDanceGroupUI_ShopItemList m_shopList = null;

#region InitInfo

    /// <summary>
    /// 初始化商店信息
    /// </summary>
    /// <param name="itemList">数据列表</param>
    public void InitShopInfo(Dictionary<ushort, DanceGroupShopItemInfo> itemList)
    {
        this.m_shopList.InitGirdList();
        // A null dictionary leaves the grid empty but still refreshes it. Items are added in the
        // dictionary's enumeration order, and the code does not sort them by id.
        if (itemList != null)
        {
            foreach(ushort itemId in itemList.Keys)
            {
                this.m_shopGrid.AddData(itemList[itemId]);
            }
        }

        this.m_shopGrid.RefreshGrid();
    }
#endregion
}
