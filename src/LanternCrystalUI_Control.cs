/*
 * Crystal purchase window. When shown it rebuilds the trade list, and it turns the server's buy
 * success and failure messages into tip boxes. On success it reports the new crystal count against
 * the maximum, or shows a separate tip once the count equals the maximum. On failure it looks up
 * the tip text by the error key the server sent.
 */
using UnityEngine;

public class LanternCrystalUI_Control : UIWnd {

    [SerializeField] private LanternCrystal_TradeList m_TradeList = null;

    public override void OnShowWnd(WndData wndData)
    {
        m_TradeList.InitTypeList();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd() 
    {
        base.OnHideWnd();
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.BuyCrystalSuc, OnBuyCrystalSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.BuyCrystalFail, OnBuyCrystalFail);
    }

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(this.UIID);
    }

    void OnBuyCrystalSuc(GameMsgBase msg) 
    {
        string tips = string.Empty;
        // LanternData is read as it stands when this handler runs, and a count equal to the
        // maximum picks the "LanternCrystal_TradeMax" tip.
        if (LanternData.m_CurCrystalCount == LanternData.m_MaxCrystalCount)
        {
            tips = SystemTips.GetTipsContent("LanternCrystal_TradeMax");
        }
        else
        {
            tips = SystemTips.GetTipsContent("LanternCrystal_TradeSuc", new string[] { 
                string.Empty, LanternData.m_CurCrystalCount.ToString(), LanternData.m_MaxCrystalCount.ToString() });
        }
        TipsBoxControl.ShowOKTipsBox(tips, null);
    }

    void OnBuyCrystalFail(GameMsgBase msg) 
    {
        GameMsg_S2C_BuyCrystalFail errMsg = (GameMsg_S2C_BuyCrystalFail)msg;
        string tips = SystemTips.GetTipsContent(errMsg.m_strError);
        TipsBoxControl.ShowOKTipsBox(tips, null);
    }
}
