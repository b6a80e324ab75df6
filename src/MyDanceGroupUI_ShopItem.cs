/*
 * Shows one row of the dance group shop inside a draggable grid. OnCellCreate receives the shop
 * controller and the drag panel, OnCellAdd sets the font, and OnCellShow passes a
 * DanceGroupShopItemInfo to SetInfo. SetInfo stores the id, exchange limit and info text, then
 * writes the amount or duration, the contribution cost and the exchange count, and starts
 * LoadItemIcon to swap the icon atlas asynchronously. The name of the atlas the cell holds is kept
 * in m_AssetName, released before each new load and again in OnDisable. ResetUseCount redraws the
 * count label against the stored limit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyDanceGroupUI_ShopItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_iconSprite;
    [SerializeField]
    private UILabel m_contributionLabel;
    [SerializeField]
    private UILabel m_numLabel;
    [SerializeField]
    private UILabel m_useCountLabel;
    [SerializeField]
    private UIImageButton m_exchangeBtn;
    [SerializeField]
    private UIButtonMessage m_exchangeMessge;
    [SerializeField]
    private UIDragPanelContents m_dragContent;

    private MyDanceGroupUI_Shop m_control = null;
    public ushort m_nId = 0;
    private ushort m_totalCount = 0;
    private string m_strInfo = string.Empty;
    private string m_AssetName;
    //==================================================
    void OnCellCreate(List<object> attackData)
    {
        // attackData must hold the shop controller at index 0 and the draggable panel at index 1,
        // or these casts throw. The controller becomes the target of the exchange button's
        // message, so exchange clicks are handled by the shop controller rather than by this cell.
        m_control = (MyDanceGroupUI_Shop)attackData[0];
        m_exchangeMessge.target = m_control.gameObject;

        UIDraggablePanel panel = (UIDraggablePanel)attackData[1];
        m_dragContent.draggablePanel = panel;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellShow( object refreshData )
	{
        DanceGroupShopItemInfo itemInfo = (DanceGroupShopItemInfo)refreshData;
        // A null refreshData is ignored and the cell keeps its old contents; a value of another
        // type makes the cast throw.
        if (itemInfo != null)
            SetInfo(itemInfo);
    }

    void OnDisable()
    {
        // Nulling the name after release keeps LoadItemIcon from releasing the same atlas a second
        // time when the cell is shown again.
        if (m_AssetName != null)
        {
            UIAtlasLoader.ReleaseUIAtlas(m_AssetName);
            m_AssetName = null;
        }
    }

    //==================================================
    void SetInfo(DanceGroupShopItemInfo itemInfo)
    {
        // These values are kept so that ResetUseCount and OnClickEvent work later without the info
        // object.
        m_nId = itemInfo.m_nId;
        m_totalCount = itemInfo.m_nExchangeCount;
        m_strInfo = itemInfo.m_strInfo;

        // If no static data exists for the item id, only a warning is logged, and the labels and
        // button keep whatever the previous row set.
        CItemInfo iteminfo = StaticData.ItemDataMgr.GetByID(itemInfo.m_itemId);
        if (iteminfo != null)
        {
            // 道具时间计算
            if (iteminfo.IsExpandable())
            {
                // 可叠加
                m_numLabel.text = itemInfo.m_nCount.ToString() + SystemTips.GetTipsContent("ItemBag_Unit");
            }
            else
            {
                string chtime = string.Empty;
                int time = itemInfo.m_nMatune;
                // 具体时间
                if (time >= 0)
                {
                    if (time == 0)
                        time = itemInfo.m_nMatune;

                    // The time is in seconds. For example, 93780 gives day 1, hour 7380/3600 = 2
                    // and min 180/60 = 3, shown as days plus hours with the minutes dropped. 3780
                    // gives day 0 and is shown as 1 hour 3 minutes.
                    int day = time / (24 * 60 * 60);
                    int hour = (time % (24 * 60 * 60)) / (60 * 60);
                    int min = (time % (60 * 60)) / 60;
                    if (day > 0)
                        chtime = day.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                    else
                        chtime = hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") + min.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                }
                else if (time == -1)
                {
                    chtime = SystemTips.GetTipsContent("ItemBag_Forever");
                }
                // A value of -1 shows the forever text. Any value below -1 leaves chtime empty,
                // which clears the label.
                m_numLabel.text = chtime;
            }

            // 图标
            StartCoroutine("LoadItemIcon", itemInfo);

            // ích lũy
            m_contributionLabel.text = itemInfo.m_nNeedContributionValue.ToString() + SystemTips.GetTipsContent("DanceGroup_ShopContribution");

            // số lượng đổi
            m_useCountLabel.text = SystemTips.GetTipsContent("DanceGroup_ShopExchangeCount",
                new string[] {string.Empty, itemInfo.m_nExchangeCount.ToString(), itemInfo.m_useCount.ToString(), itemInfo.m_nExchangeCount.ToString()});
            // The button turns off once the used count reaches the limit. For example, 3 used of 3
            // disables it, and a limit of 0 keeps it disabled.
            if (itemInfo.m_useCount >= itemInfo.m_nExchangeCount)
                m_exchangeBtn.isEnabled = false;
            else
                m_exchangeBtn.isEnabled = true;
        }
        else
        {
            Debug.LogWarning("MyDanceGroupUI_ShopItem SetInfo function don't have iteminfo");
        }
    }

    void OnClickEvent()
    {
        // Clicking the row shows the info text stored by SetInfo.
        TipsBoxControl.ShowOKTipsBox(m_strInfo);
    }

    IEnumerator LoadItemIcon(DanceGroupShopItemInfo itemInfo)
    { 
        // If CreateItem returns null, the icon is left as it was.
        CItemBase itemBaseInfo = CItemBase.CreateItem(itemInfo.m_itemId);
        if (itemBaseInfo != null)
        {
            // Load Atlas
            if (m_AssetName != null)
            {
                // The previous atlas is released before the new load, so a reused cell holds only
                // one atlas.
                UIAtlasLoader.ReleaseUIAtlas(m_AssetName);
                m_AssetName = null;
            }
            IEnumerator ator = UIAtlasLoader.LoadUIAtlasAsync(itemBaseInfo.ItemInfo.m_strAtlas);
            // The name is stored before the wait, so an OnDisable during the load still releases
            // this atlas.
            m_AssetName = itemBaseInfo.m_ItemInfo.m_strAtlas;
            while (ator.MoveNext())  yield return null;
            // If the atlas is missing after loading, an error is logged and the old sprite stays.
            UIAtlas itemAtlas = UIAtlasLoader.GetUIAtlas(itemBaseInfo.ItemInfo.m_strAtlas);
            if (itemAtlas != null)
            {
                m_iconSprite.atlas = itemAtlas;
                m_iconSprite.spriteName = itemBaseInfo.ItemInfo.m_strIcon;
            }
            else
                Debug.LogError("Atlas: " + itemBaseInfo.ItemInfo.m_strAtlas + " not exist");
        }
        yield return null;
    }

    /// <summary>
    /// Uses the limit saved by SetInfo.
    /// </summary>
    public void ResetUseCount(ushort nCount)
    {
        m_useCountLabel.text = SystemTips.GetTipsContent("DanceGroup_ShopExchangeCount",
               new string[] { string.Empty, m_totalCount.ToString(), nCount.ToString(), m_totalCount.ToString() });
        // This only disables the button. A count below the limit leaves the button's state as it
        // was.
        if (nCount >= m_totalCount)
            m_exchangeBtn.isEnabled = false;
    }
}
