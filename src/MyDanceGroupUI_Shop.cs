/*
 * Dance group shop window. InitShopInfo shows the player's position title and contribution, stores
 * the server's item dictionary and passes it to the grid. OnClickExchangeBtn remembers the shop
 * item whose button was clicked and asks the main control for an exchange by item id.
 * ChangeExchangeCount then writes the new use count into the dictionary and into that remembered
 * item, and refreshes the contribution label. It relies on InitShopInfo and an earlier
 * OnClickExchangeBtn both having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_Shop : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_mainControl = null;

    [SerializeField]
    private UIButtonMessage m_closeBtn = null;

    [SerializeField]
    private UILabel m_careerLabel = null;

    [SerializeField]
    private UILabel m_contributionLabel = null;

    [SerializeField]
    private MyDanceGroupUI_Manage_Shop m_manageShop = null;

    private Dictionary<ushort, DanceGroupShopItemInfo> m_shopItemList;
    private MyDanceGroupUI_ShopItem cacheItem = null;

    /// <summary>
    /// Closing only deactivates the window; the stored item data and the remembered item stay.
    /// </summary>
    private void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClickExchangeBtn(GameObject obj)
    {
        // Expects the exchange button to be a direct child of the object that carries
        // MyDanceGroupUI_ShopItem. Only the last clicked item is remembered.
        cacheItem = obj.transform.parent.gameObject.GetComponent<MyDanceGroupUI_ShopItem>();
        this.m_mainControl.RequestDanceGroupShopExchange(cacheItem.m_nId);
    }

#region InitInfo

    /// <summary>
    /// 初始化商店页面
    /// </summary>
    /// <param name="msg">商店数据</param>
    public void InitShopInfo(GameMsg_S2C_DanceGroupShopGetInfoResult msg)
    {
        this.m_careerLabel.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
        this.m_contributionLabel.text = MyDanceGroupData.m_MyContribution.ToString();
        this.m_shopItemList = msg.m_shopItemList;
        this.m_manageShop.InitShopInfo(this.m_shopItemList);
    }

    public void ChangeExchangeCount(ushort nId, ushort nCount)
    {
        // nId must be a key of the dictionary from the last InitShopInfo, or the indexer throws
        // KeyNotFoundException.
        this.m_shopItemList[nId].m_useCount = nCount;
        cacheItem.ResetUseCount(nCount);
        // The contribution is re-read from MyDanceGroupData, so the label shows whatever value it
        // holds when this call runs.
        this.m_contributionLabel.text = MyDanceGroupData.m_MyContribution.ToString();
    }
#endregion
}
