/*
 * Handles social-share server messages: one shows the server's tip text in an OK box, and the
 * other passes the first-share state to ShareData.
 */
using UnityEngine;

//游戏主体逻辑，以及客户端和服务器关键交互流程处理
public partial class MainLogic : NetMonoBehaviour
{
    #region 分享赠送相关

    private void OnActivitySocialShare(GameMsgBase msg)
    {
        GameMsg_S2C_ActivitySocialShare gmss = (GameMsg_S2C_ActivitySocialShare)msg;
        TipsBoxControl.ShowOKTipsBox(gmss.m_strTip);
    }

    private void OnActivitySocialShareFirst(GameMsgBase msg)
    {
        GameMsg_S2C_CanSocialShareFirst gmss = (GameMsg_S2C_CanSocialShareFirst)msg;
        ShareData.UpdateShareState(gmss);
    }

    #endregion
}
