/*
 * Runs the newcomer sign-in reward window. On show it builds the reward list, scrolled to the
 * current day, and sets the intro text. A successful claim rebuilds the list in place, while the
 * all-sign reply or the return button closes the window.
 */
using UnityEngine;
using System;

public class UIFresherRewardCtrl : UIWnd
{
    #region 实例变量
    [SerializeField]
    private FresherRewardItemList m_ItemList;
    [SerializeField]
    private UILabel m_LabelIntro;
    #endregion
    #region 实例方法
    /// <summary>
    /// 初始化界面信息
    /// </summary>
    /// <param name="wndData"></param>
    public override void OnShowWnd(WndData wndData)
    {
        InitItemList(true, true);
        m_LabelIntro.text = AllActivityData.m_FresherRewardDataInfo.m_strContent; 
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }
    void Start()
    {
        NetObserver.AddNetMsgProcessor((UInt16)GameMsgType.MSG_S2C_GetFresherRewardSuc, OnGetRewardSuc);
        NetObserver.AddNetMsgProcessor((UInt16)GameMsgType.MSG_S2C_GetFresherRewardFail, OnGetRewardFail);
        NetObserver.AddNetMsgProcessor((UInt16)GameMsgType.MSG_S2C_SignFresherAllReward, OnFresherAllSignReward);
    }

    private void OnGetRewardSuc(GameMsgBase msg)
    {
        // Rebuilds without jumping or resetting, so the scroll position stays where the player
        // left it.
        InitItemList(false, false);
    }
    private void OnGetRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetFresherRewardFail prMsg = msg as GameMsg_S2C_GetFresherRewardFail;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(prMsg.m_strError));
    }

    private void InitItemList(bool reposition, bool needJump)
    {
        if (m_ItemList != null)
        {
            // The list builds over several frames, so it runs as a coroutine on this window; a
            // missing list reference skips the build.
            StartCoroutine(m_ItemList.InitItemList(reposition, needJump));
        }
    }
    #endregion
    #region 事件处理函数
    private void OnClickReturn()
    {
        HideUI();
    }

    private void OnFresherAllSignReward(GameMsgBase msg)
    {
        HideUI();
    }

    private void HideUI()
    {
        UIMgr.HideUI(UIID);
    }
    #endregion
}
