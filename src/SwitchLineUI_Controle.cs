/*
 * Runs the server line switching window. Start registers a handler for the server list response,
 * and each show sends a list request and starts waiting for that response. The response is stored
 * in SwitchLineData and then the line list is rebuilt. Choosing a line other than the current one
 * sends a switch request and waits for either the switch result or the role creation message.
 */
using UnityEngine;

/// <summary>
/// 切换分线界面
/// </summary>
public class SwitchLineUI_Controle : UIWnd
{
    //分线列表
    [SerializeField]
    private SwitchLineUI_LineList m_LineList;

    //第一步 添加消息监听
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_Account_S2C_GetGameServersInfoRes, OnGetAllLineInfo);
    }

    public override void OnShowWnd(WndData wndData)
    {
        RequestAllLineInfo();

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// 请求所有分线的信息
    /// </summary>
    private void RequestAllLineInfo()
    {
        GameMsg_Account_C2S_GetGameServersInfo msg = new GameMsg_Account_C2S_GetGameServersInfo();
        MainLogic.SendMsg(msg);

        // Starts waiting for the list response, which OnGetAllLineInfo handles.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_Account_S2C_GetGameServersInfoRes);
    }

    /// <summary>
    /// 请求切换分线
    /// </summary>
    public void RequestSwitchLine(int lineId)
    {
        // Choosing the current line sends nothing.
        if (lineId != SwitchLineData.m_CurrentLineID)
        {
            GameMsg_C2S_SwitchLine msg = new GameMsg_C2S_SwitchLine();
            msg.m_LineId = lineId;
            MainLogic.SendMsg(msg);

            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);
        }
    }

    #region 事件响应
    /// <summary>
    /// 接收到所有分线的信息
    /// </summary>
    private void OnGetAllLineInfo(GameMsgBase msg)
    {
        GameMsg_Account_S2C_GetGameServersInfoRes response = (GameMsg_Account_S2C_GetGameServersInfoRes)msg;
        // The data is stored before the list is rebuilt, because InitLineList reads it from
        // SwitchLineData.
        SwitchLineData.SetGameServerInfosList(response);

        m_LineList.InitLineList();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    #endregion
}
