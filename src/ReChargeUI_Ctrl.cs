/*
 * Recharge rule window: on show it passes the rule list from the window data to the rule list
 * view, and both its buttons hide the window.
 */
using UnityEngine;

using System.Collections.Generic;

public class ReChargeUI_Ctrl : UIWnd  
{
    #region 实例变量
    [SerializeField]
    private ReChargeRewardUI_RuleItemList m_RewardRuleList;
    #endregion
    #region 实例方法
    public override void OnShowWnd(WndData wndData)
    {
        // Data of any other type becomes null, which leaves the rule list empty.
        List<ChargeRuleInfo> listExData = wndData.ExData as List<ChargeRuleInfo>;
        m_RewardRuleList.InitRewardRuleList(listExData);
        base.OnShowWnd(wndData);
    }
    #endregion

    #region 事件
    private void OnCloseRewardRuleClickEvent()
    {
        UIMgr.HideUI(UIID);
    }

    private void OnRechargeClickEvent()
    {
        MainLogic.RequestRecharge();
        UIMgr.HideUI(UIID);
    }
    #endregion
}
