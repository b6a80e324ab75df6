/*
 * One offer cell in the crystal trade list, driven by the draggable grid's cell messages.
 * OnCellShow redraws only when the data object or trade index changed. SetTradeInfo draws the
 * icon, amount and price and caches the info. The buy button asks for confirmation with the price
 * and amount, and a yes sends the cached trade index to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanternCrystal_TradeItem : MonoBehaviour {

    [SerializeField] private UISprite m_TradeIcon = null;
    [SerializeField] private UILabel m_TradeDetial = null;
    [SerializeField] private UILabel m_TradePrice = null;
    [SerializeField] private UIDragPanelContents m_DragContent = null;

    private byte m_TradeIndex = 0;
    private LanternCrystalTradeInfo m_TradeInfo = null;

    void SetTradeInfo(LanternCrystalTradeInfo info) 
    {
        m_TradeIcon.spriteName = info.m_IconName;
        m_TradeIcon.transform.localScale = GlobalFunc.SpriteScale(m_TradeIcon.atlas, m_TradeIcon.spriteName);
        // A non-negative count is shown as a number and -1 as "Max". Any other negative value
        // leaves the previous text in place.
        if (info.m_CrystalCount >= 0)
        {
            m_TradeDetial.text = info.m_CrystalCount.ToString();
        }
        else if (info.m_CrystalCount == -1)
        {
            m_TradeDetial.text = "Max";
        }
        // The price is shown with a "V" suffix, so 50 becomes "50V".
        m_TradePrice.text = info.m_Price.ToString() + "V";
        m_TradeIndex = info.m_TradeIndex;

        m_TradeInfo = info;
    }

    /// <summary>
    /// Only attachData[1], the drag panel, is used here; index 0 holds the controller attached by
    /// LanternCrystal_TradeList.
    /// </summary>
    void OnCellCreate(List<object> attachData)
    {
        UIDraggablePanel uIDP = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = uIDP;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnCellShow(object refreshData) 
    {
        LanternCrystalTradeInfo info = (LanternCrystalTradeInfo)refreshData;
        if (info != null)
        {
            if (m_TradeInfo == null || 
                m_TradeInfo != info ||
                m_TradeIndex != info.m_TradeIndex)
            {
                SetTradeInfo(info);
            }
        }
    }

    /// <summary>
    /// Needs OnCellShow to have run so that m_TradeInfo is set. The confirmation shows the price
    /// and crystal count, and DoBuyCrystal runs only on yes.
    /// </summary>
    void OnClickBuyBtn() 
    {
        string content = SystemTips.GetTipsContent("LanternCrystal_BuyCrystal", new string[] { 
            string.Empty, m_TradeInfo.m_Price.ToString(), m_TradeInfo.m_CrystalCount.ToString() });
        TipsBoxControl.ShowYesNoTipsBox(content, DoBuyCrystal, null);
    }

    void DoBuyCrystal() 
    {
        MainLogic.SendMsg(new GameMsg_C2S_RequestBuyCrystal()
        { 
            m_TradeIndex = m_TradeIndex, 
        });
    }
}
