/*
 * Drives the activity centre window. When the window is shown, it either builds the activity list
 * straight away or first asks the server for all activities and builds the list when the success
 * reply arrives. Clicking an entry hides every detail panel and then shows the one panel that
 * matches the activity's type. Reward buttons send a request and start a wait indicator keyed to
 * the success and failure message types. Handlers registered in Start show tips and refresh
 * whichever panels are visible. m_NeedJump carries one flag from OnShowWnd to the first
 * online-time display.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Passed in as WndData.ExData. m_UiId decides whether activity data must be fetched before the
/// list is built, and m_ActType is handed to the list as the activity type to show.
/// </summary>
public class ActCenWndParam
{
    public UIFlag m_UiId;
    public byte m_ActType;
}

public class ActivityCenterUI_Control : UIWnd
{
    [SerializeField]
    private ActivityItemListInit m_ActList;

    [SerializeField]
    private GiftExchange m_Exchange;

    [SerializeField]
    private ActivityUI_ChargeRewardControl m_ChargeReward;

    [SerializeField]
    private ActivityUI_ItemRewardControl m_ItemReward;

    [SerializeField]
    private ActivityUI_HourlyOnlineControl m_HourlyOnline;

    [SerializeField]
    private ActivityUI_PlainTextControl m_PlainText;

    [SerializeField]
    private ActivityUI_OnLineTimeRewardControl m_OnLineTime;

    [SerializeField]
    private ActivityUI_BindActivationControl m_BindActivation;

    [SerializeField]
    private ActivityUI_MallShare m_MallShare;

    private ActCenWndParam m_WndParam;

    /// <summary>
    /// Set to true only when the window is opened with a UI id other than UI_Activity. It is passed
    /// to the online-time panel on its first display and then cleared, so later selections pass
    /// false.
    /// </summary>
    private bool m_NeedJump;

    /// <summary>
    /// 挂载几个子模块
    /// </summary>
    private List<GameObject> m_ContentGroup = new List<GameObject>();

    /// <summary>
    /// 客户端也使用的活动处理
    /// 这里的参数教科委，最初设计时是根据对应的UI传参数的，但是这里同一个UIID使用，最后是把这个实现修改了
    /// 获取的活动类型通过参数传入  m_ActType
    /// </summary>
    /// <param name="wndData">Window data.</param>
    public override void OnShowWnd(WndData wndData)
    {
        // Without ExData, nothing is initialised and m_WndParam keeps whatever a previous show
        // left in it. The base call below still runs in every case.
        if ((wndData != null) && (wndData.ExData != null))
        {
            // A direct cast, so any other ExData type throws InvalidCastException instead of being
            // ignored.
            m_WndParam = (ActCenWndParam)wndData.ExData;

            if (m_WndParam.m_UiId != UIFlag.UI_Activity)
            {
                m_NeedJump = true;
                // The list is not built here; OnGetActiveDataSuc builds it once the server's
                // success reply arrives.
                RequestActivity();
            }
            else
            {
                m_NeedJump = false;
                InitGiftList(m_WndParam.m_ActType);
            }
        }
        base.OnShowWnd(wndData);
    }

    public void RequestActivity()
    {
        // The wait indicator is started after the send and is tied to the matching success and
        // failure message types.
        GameMsg_C2S_GetAllActivitiesInfo aMsg = new GameMsg_C2S_GetAllActivitiesInfo();
        MainLogic.SendMsg(aMsg);

        //后面添加提示等待文字
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc,
                                           GameMsgType.MSG_S2C_GetAllActivitiesInfoFail);
    }

    public void RequestGetChargeReward(byte index)
    {
        GameMsg_C2S_GetCumulativeRechargeReward aMsg = new GameMsg_C2S_GetCumulativeRechargeReward();
        // The reward tier index travels in the message's level field.
        aMsg.m_nLevel = index;
        MainLogic.SendMsg(aMsg);

        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc,
                                           GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail);
    }

    public void RequestGetItemReward(byte index)
    {
        GameMsg_C2S_ExchangeItem aMsg = new GameMsg_C2S_ExchangeItem();
        // The item reward request also sends its index through the level field.
        aMsg.m_nLevel = index;
        MainLogic.SendMsg(aMsg);

        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_ExchangeItemSuc,
                                           GameMsgType.MSG_S2C_ExchangeItemFail);
    }

    public void RequestGetOnLineTimeReward()
    {
        GameMsg_C2S_GetOnlineReward aMsg = new GameMsg_C2S_GetOnlineReward();
        MainLogic.SendMsg(aMsg);

        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetOnlineRewardSuc, 
                                           GameMsgType.MSG_S2C_GetOnlineRewardFail);
    }

    /// <summary>
    /// SetContentGroup must run before HideAllContent, because the panel list is rebuilt from the
    /// serialized fields on each call. Clearing it first keeps repeated shows from collecting
    /// duplicates.
    /// </summary>
    private void InitGiftList(byte type)
    {
        SetContentGroup();
        HideAllContent();
        m_ActList.InitActivityItemList(type);
    }

    private void RefreshActItemList()
    {
        m_ActList.RefreshActivityItemList();
    }

    /// <summary>
    /// Refreshes only a panel that is already open, passing false where ShowActDetail passes true
    /// on first display. A hidden panel is left alone.
    /// </summary>
    private void RefreshChargeReward()
    {
        if (m_ChargeReward.gameObject.activeSelf)
        {
            m_ChargeReward.InitChargeReward(false);
        }
    }

    private void RefreshItemReward()
    {
        if (m_ItemReward.gameObject.activeSelf)
        {
            m_ItemReward.InitItemReward(false);
        }
    }

    /// <summary>
    /// As with the other refreshes, both flags are false here, while ShowActDetail passes true and
    /// the jump flag.
    /// </summary>
    private void RefreshOnLineTimeReward()
    {
        if (m_OnLineTime.gameObject.activeSelf)
        {
            m_OnLineTime.InitOnLineReward(false, false);
        }
    }

    /// <summary>
    /// Unity calls Start once for the component. The network handlers are therefore registered
    /// once, not on every OnShowWnd.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_GetAllActivitiesInfo_Suc,
                                       new NetMsgProcessor(OnGetActiveDataSuc));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_GetAllActivitiesInfo_Fail,
                                       new NetMsgProcessor(OnGetActiveDataFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ItemAwardSuc,
                                       new NetMsgProcessor(GetAwardSuc));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ItemAwardFail,
                                      new NetMsgProcessor(GetAwardFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_GetCumulativeRechargeRewardSuc,
                                       new NetMsgProcessor(OnGetChargeRewardSuc));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_GetCumulativeRechargeRewardFail,
                                       new NetMsgProcessor(OnGetChargeRewardFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ChangeCgTotal,
                                       new NetMsgProcessor(OnChangeChargeGroundTotal));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ExchangeItemSuc,
                                      new NetMsgProcessor(OnGetItemRewardSuc));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ExchangeItemFail,
                                      new NetMsgProcessor(OnGetItemRewardFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_GetOnlineRewardSuc,
                                       new NetMsgProcessor(OnGetRewardSuc));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_GetOnlineRewardFail,
                                      new NetMsgProcessor(OnGetRewardFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_MSG_BindInvitationInfoSuc,
                                      new NetMsgProcessor(OnBindInvitationInfoSuc));
    }

    /// <summary>
    /// Collects the eight detail panels in a fixed order. m_ActList is not part of the group, so
    /// hiding the group never hides the activity list itself.
    /// </summary>
    private void SetContentGroup()
    {
        m_ContentGroup.Clear();
        m_ContentGroup.Add(m_Exchange.gameObject);
        m_ContentGroup.Add(m_ChargeReward.gameObject);
        m_ContentGroup.Add(m_ItemReward.gameObject);
        m_ContentGroup.Add(m_HourlyOnline.gameObject);
        m_ContentGroup.Add(m_PlainText.gameObject);
        m_ContentGroup.Add(m_OnLineTime.gameObject);
        m_ContentGroup.Add(m_BindActivation.gameObject);
        m_ContentGroup.Add(m_MallShare.gameObject);
    }

    private void HideAllContent()
    {
        foreach (GameObject go in m_ContentGroup)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Clicks on objects without an ActivityItem component are ignored.
    /// </summary>
    private void OnClickActItem(GameObject go)
    {
        if (go != null)
        {
            ActivityItem aActItem = go.GetComponent<ActivityItem>();
            if (aActItem != null)
            {
                ShowActDetail(aActItem.m_ActInfo);
            }
        }
    }

    private void OnClickReturn()
    {
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// Recharge decision. If charging is closed, a tip is shown. If the first-recharge feature is
    /// on and the player has not yet made a first recharge, the first-recharge UI opens. Otherwise,
    /// including when the player has already made a first recharge, the recharge request is sent.
    /// </summary>
    private void OnClickRecharge()
    {
        if (StaticData.SysMgr.m_OpenCharge)
        {
            if (StaticData.SysMgr.m_FirstRechargeOpen)
            {
                if (NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge)
                {
                    MainLogic.RequestRecharge();
                }
                else
                {
                    UIMgr.ShowUISync(UIFlag.UI_FirstRecharge);
                }
            }
            else
            {
                MainLogic.RequestRecharge();
            }
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(SystemTipsType.Recharge_RechargeNotOpen), null);
        }
        
    }

    /// <summary>
    /// Every panel is hidden first, so at most one detail panel is visible afterwards. An activity
    /// type with no case here leaves all panels hidden.
    /// </summary>
    void ShowActDetail(AllActivityInfo info)
    {
        HideAllContent();
        switch (info.m_ActivityType)
        {
            case ActivityType.Exchange:

                m_Exchange.gameObject.SetActive(true);
                m_Exchange.InitActivityInfo();

                break;
            
            case ActivityType.ChargeExchange:

                m_ChargeReward.gameObject.SetActive(true);
                m_ChargeReward.InitChargeReward(true);

                break;
           
            case ActivityType.ItemExchange:

                m_ItemReward.gameObject.SetActive(true);
                m_ItemReward.InitItemReward(true);

                break;
            
            case ActivityType.PeriodExchange:

                m_HourlyOnline.gameObject.SetActive(true);
                m_HourlyOnline.InitHourlyOnline(true);

                break;
            
            case ActivityType.PlainTextShow:

                m_PlainText.gameObject.SetActive(true);
                m_PlainText.InitItemReward();

                break;
            case ActivityType.OnLineTimeReward:

                m_OnLineTime.gameObject.SetActive(true);
                m_OnLineTime.InitOnLineReward(true, m_NeedJump);
                // The jump flag is consumed by this one display. Selecting the online-time
                // activity again later passes false.
                m_NeedJump = false;

                break;
            case ActivityType.BindActivation:
                m_BindActivation.gameObject.SetActive(true);
                m_BindActivation.InitBindActivation(true);
                break;

            case ActivityType.MallShare:
                m_MallShare.gameObject.SetActive(true);
                m_MallShare.Init();
                break;

        }
    }

    /// <summary>
    /// The tip's parameter array puts string.Empty at index 0 because GetTipsContent substitutes
    /// from index 1. The item name therefore fills the {#1} placeholder.
    /// </summary>
    void GetAwardSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_ItemAwardSuc aMsgItemAwardSuc = (GameMsg_S2C_ItemAwardSuc)pMsg;
        if (aMsgItemAwardSuc != null)
        {
            string strMsg = string.Empty;
            // The item id from the message is narrowed to ushort before the lookup.
            CItemInfo aItemInfo = StaticData.ItemDataMgr.GetByID((ushort)aMsgItemAwardSuc.m_nItemID);
            strMsg = SystemTips.GetTipsContent(SystemTipsType.AnnounceType_AwardSecRemind, 
                    new string[]{string.Empty, aItemInfo.m_strName});

            TipsBoxControl.ShowOKTipsBox(strMsg, null);
        }
    }

    void GetAwardFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_ItemAwardFail aMsgItemAwardFail = (GameMsg_S2C_ItemAwardFail)pMsg;
        if (aMsgItemAwardFail != null)
        {
            // Here m_strError is used as a tip id and resolved through SystemTips.
            // OnGetActiveDataFail shows its m_strError text directly instead.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(aMsgItemAwardFail.m_strError), null);
        }
    }

    void OnGetActiveDataSuc(GameMsgBase msg)
    {
        // Uses m_WndParam, which OnShowWnd set before requesting the data.
        InitGiftList(m_WndParam.m_ActType);
    }

    void OnGetActiveDataFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetAllActivitiesInfoFail aMsg = (GameMsg_S2C_GetAllActivitiesInfoFail)msg;

        TipsBoxControl.ShowOKTipsBox(aMsg.m_strError, null);
    }

    /// <summary>
    /// After the tip, both the open charge panel and the activity list are refreshed so the claimed
    /// state shows in each.
    /// </summary>
    void OnGetChargeRewardSuc(GameMsgBase msg)
    {
        string strInfo = SystemTips.GetTipsContent(SystemTipsType.ChargeReward_GetSuc);

        TipsBoxControl.ShowOKTipsBox(strInfo, null);

        RefreshChargeReward();
        RefreshActItemList();
    }

    void OnGetChargeRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeRechargeRewardFail aMsg = (GameMsg_S2C_GetCumulativeRechargeRewardFail)msg;

        TipsBoxControl.ShowOKTipsBox(aMsg.m_strError, null);
    }

    /// <summary>
    /// A change in the charge total only redraws the charge panel, and only if it is open.
    /// </summary>
    void OnChangeChargeGroundTotal(GameMsgBase msg)
    {
        RefreshChargeReward();
    }

    void OnGetItemRewardSuc(GameMsgBase msg)
    {
        string strInfo = SystemTips.GetTipsContent(SystemTipsType.ItemReward_GetSuc);

        TipsBoxControl.ShowOKTipsBox(strInfo, null);

        RefreshItemReward();
        RefreshActItemList();
    }

    void OnGetItemRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_ExchangeItemFail aMsg = (GameMsg_S2C_ExchangeItemFail)msg;

        TipsBoxControl.ShowOKTipsBox(aMsg.m_strError, null);
    }

    /// <summary>
    /// Success shows no tip; it only redraws the online-time panel if it is open.
    /// </summary>
    void OnGetRewardSuc(GameMsgBase msg)
    {
        RefreshOnLineTimeReward();
    }

    /// <summary>
    /// The error field is resolved as a tip id before display.
    /// </summary>
    void OnGetRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetOnlineRewardFail aMsg = (GameMsg_S2C_GetOnlineRewardFail)msg;

        TipsBoxControl.ShowOKTipsBox( SystemTips.GetTipsContent(aMsg.m_strErr), null);
    }

    void OnBindInvitationInfoSuc(GameMsgBase msg)
    {
        m_BindActivation.DisableBindButton();
    }
}
