/*
 * Drives the in-studio window by wiring button clicks and server replies to StudioData. Most
 * actions send a request through MainLogic.SendMsg, and the view changes only when the matching
 * reply handler runs. Start registers the reply handlers once. OnShowWnd attaches the photo and
 * media docks, fills the labels and sets the buttons by whether the local player is host. Update
 * counts down the remaining time each frame. Host buttons follow the studio state and guest
 * buttons follow the guest's own state; both are recomputed after joins, quits and state replies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class StudioUI_InteriorCtrl : UIWnd
{
    #region 变量

    [SerializeField]
    private UILabel m_StudioNameLabel;

    [SerializeField]
    private UILabel m_StudioIdLabel;

    [SerializeField]
    private GameObject m_OtherGroupObj;

    [SerializeField]
    private GameObject m_MultipleGroupObj;

    [SerializeField]
    private UILabel m_ShowNameLabel;

    [SerializeField]
    private UIImageButton m_CloseImageBtn;

    [SerializeField]
    private UIImageButton m_RenewalsImageBtn;

    [SerializeField]
    private UILabel m_RenewalsLabel;

    [SerializeField]
    private UIImageButton m_MultipleImageBtn;

    [SerializeField]
    private UIImageButton m_SingleImageBtn;

    [SerializeField]
    private UIImageButton m_ChangeCurtainImageBtn;

    [SerializeField]
    private RoomUI_Invite m_InviteCtrl;

    [SerializeField]
    private UIImageButton m_InviteImageBtn;

    [SerializeField]
    private UIImageButton m_BeginImageBtn;

    [SerializeField]
    private UILabel m_BeginLabel;

    [SerializeField]
    private StudioUI_PlayerList m_PlayerList;

    [SerializeField]
    private Camera[] m_UICameras;

    [SerializeField]
    private Transform m_CaptureDock;

    [SerializeField]
    private Transform m_MediaPlayerDock;

    [SerializeField]
    private UILabel m_Time;

    [SerializeField]
    private StudioUI_ActionList m_StudioUIActionList;

    [SerializeField]
    private UILabel m_ChangeCurtainLabel;

    [SerializeField]
    private UILabel m_InviteeLabel;

    [SerializeField]
    private GameObject m_PreviewUI;
    
    [SerializeField]
    private UILabel m_LabelCurLine;

    [SerializeField]
    private ChatUI_HSCtrl m_chatUI_HSCtrl;//聊天小窗口

    /// <summary>
    /// Set once the countdown reaches zero so Update stops rewriting the clock; OnShowWnd clears it
    /// each time the window opens.
    /// </summary>
    private bool m_TimeUp = false;

    /// <summary>
    /// Light blue label color applied when the invite or curtain button is enabled; the labels of
    /// disabled buttons get white instead.
    /// </summary>
    private Color disableColor = new Color(118f / 255, 241f / 255, 1f);

    /// <summary>
    /// Whether player titles are shown; seeded from StudioData.m_ShowTitle in InitSutdioUI and
    /// flipped by the name button.
    /// </summary>
    private bool mbShowName = true;

    /// <summary>
    /// Group action picked in OnSelectGroup, held until OnSelectGroupYesCallback sends it, because
    /// that callback may run later from a confirmation box.
    /// </summary>
    private byte m_TempGroupActionID = 1;

    /// <summary>
    /// Never reset, so the three system tips are posted only on the first show of this window
    /// instance.
    /// </summary>
    private bool m_bHasShowTip = false;


    /// <summary>
    /// While true the UI cameras stay off, and OnEndPhotoCallback leaves them off after a capture.
    /// </summary>
    private bool isPreview = false;//预览游戏画面

    #endregion

    #region 系统

    /// <summary>
    /// Registers each server reply handler once, before the first frame; each numeric id or
    /// GameMsgType constant routes one reply to its method below.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor((ushort)7181, new NetMsgProcessor(OnQuitStudioFail));
        NetObserver.AddNetMsgProcessor((ushort)7172,OnCloseStudioFail);
        NetObserver.AddNetMsgProcessor((ushort)7184, OnInviteStudioPlayerSuc);
        NetObserver.AddNetMsgProcessor((ushort)7185, OnInviteStudioPlayerFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoom_NotifyEnter_c, OnEnterPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomQuit_Notify_c, OnQuitPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomSellState_Notify_c, OnNotifyPlayerState);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomChangeState_Notify_c, OnNotifyChangeStudioState);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomLastMinute_PreQuit_c, OnNotifyStudioSoonClose);
        NetObserver.AddNetMsgProcessor((ushort)7190, OnKickOutPlayerSuc);
        NetObserver.AddNetMsgProcessor((ushort)7191, OnKickOutPlayerFail);
        NetObserver.AddNetMsgProcessor((ushort)7205, OnChangeCurtainSuc);
        NetObserver.AddNetMsgProcessor((ushort)7206, OnChangeCurtainFail);
        NetObserver.AddNetMsgProcessor((ushort)7207, OnNotifyChangeCurtain);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomChangeMemberActive_Suc_c, OnChangeMovementSuc);
        NetObserver.AddNetMsgProcessor((ushort)7202, OnChangeMovementFail);
        NetObserver.AddNetMsgProcessor((ushort)7203, OnNotifyChangeMovement);
        NetObserver.AddNetMsgProcessor((ushort)7193, OnChangePlayerStateSuc);
        NetObserver.AddNetMsgProcessor((ushort)7194, OnChangePlayerStateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomChangeState_Suc_c, OnChangeStateSuc);
        NetObserver.AddNetMsgProcessor((ushort)7198, OnChangeStateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomExtend_Suc_c, OnRenewSuc);
        NetObserver.AddNetMsgProcessor((ushort)7215, OnRenewFail);
    }

    public override void OnAwake()
    {
        // Starts the other-buttons group nearly collapsed; OnOtherGroupClickEvent grows it to full
        // scale and shrinks it back to this size.
        m_OtherGroupObj.transform.localScale = Vector3.one * 0.001f;

        base.OnAwake();
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Passes the three callbacks below to the photo control: two hide and restore the UI
        // around a capture, and one receives the studio type back for a button press.
        PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback, OnButtonCallback, StudioData.m_StudioType);
        MediaPlayerControl.AttachMedia(m_MediaPlayerDock);

        // Runs before the Star branch below because ChangeOperateBtnState can reactivate the
        // invite button, which the Star case must then hide again.
        InitSutdioUI();

        // The invite panel always opens closed; only OnInviteClickEvent shows it.
        m_InviteCtrl.gameObject.SetActive(false);

        // Re-arms the countdown in Update for this showing of the window.
        m_TimeUp = false;

        base.OnShowWnd(wndData);

        // Only a host in a studio whose type is not Single gets the group action list.
        if (StudioData.m_StudioType != StudioType.Single && StudioData.m_Me.m_bHost)
        {
            m_StudioUIActionList.InitActionList(StudioData.m_StudioType);
        }

        if (StudioData.m_StudioType == StudioType.Star)
        {
            m_InviteImageBtn.gameObject.SetActive(false);
            m_PlayerList.gameObject.SetActive(false);
        }

        StudioData.SwitchState();

        // Tips appear only once grouping has begun, and ShowTips posts them at most once.
        if (StudioData.BeginGroup)
        {
            ShowTips();
        }

        ShowScreenChatWindow();
    }

    private void ShowTips()
    {
        if (!m_bHasShowTip)
        {
            MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_Tips1"));
            MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_Tips2"));
            MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_Tips3"));
            m_bHasShowTip = true;
        }
    }
    public override void OnHideWnd()
    {
        PhotoCaptureControl.DettachPhotoCapture();
        MediaPlayerControl.DettachMedia();
        base.OnHideWnd();
    }

    #endregion

    #region 逻辑方法

    /// <summary>
    /// Shows the success box and closes the invite panel; the failure handler shows the panel again
    /// instead.
    /// </summary>
    private void OnInviteStudioPlayerSuc(GameMsgBase msg)
    {
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_InviteSuc"), null);
        m_InviteCtrl.gameObject.SetActive(false);
    }

    private void OnEnterPlayer(GameMsgBase msg)
    {
        RefreshStudioPlayer();
    }

    private void RefreshStudioPlayer()
    {
        m_PlayerList.RefreshStudioPlayer();
    }

    private void OnQuitPlayer(GameMsgBase msg)
    {
        // A quit notice ends in QuitPlayer, the same path as a kick reply.
        var quitPlayerMsg = msg as GameMsg_S2C_QuitStudioPlayer;

        QuitPlayer(quitPlayerMsg.m_QuitPlayerId);
    }
    private void OnNotifyPlayerState(GameMsgBase msg)
    {
        RefreshStudioPlayer();
    }

    private void OnNotifyChangeStudioState(GameMsgBase msg)
    {
        StudioData.SwitchState();
        UpdateBtnState();
    }

    private void OnKickOutPlayerSuc(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_StudioKickOutPlayerSuc;
        QuitPlayer(msgDesp.m_PlayerRoleId);
    }

    private void OnChangeCurtainSuc(GameMsgBase msg)
    {
        // The curtain changes here, from the index the server returns, not when
        // OnChangeCurtainClickEvent sends its request; OnNotifyChangeCurtain applies the same
        // change for notices.
        var msgDesp = msg as GameMsg_S2C_ChangeCurtainSuc;
        StudioData.ChangeCurtain(msgDesp.m_CurtainIndex);
    }

    private void OnNotifyChangeCurtain(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_NotifyChangeCurtain;

        StudioData.ChangeCurtain(msgDesp.m_CurtainIndex);
    }

    private void OnNotifyStudioSoonClose(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_NotifyStudioSoonClose;

        // Stored for every member so Update shows the server's remaining time, but only the host
        // is offered a renewal.
        StudioData.m_StudioTimeRemain = msgDesp.m_Time;

        if (StudioData.m_Me.m_bHost)
        {
            // Only notify types 1 and 2 open the prompt; any other type just updates the time.
            if (msgDesp.m_NotifyType == 1 || msgDesp.m_NotifyType == 2)
            {
                // Integer division rounds down, so 299 seconds reports 4 minutes.
                int mins = msgDesp.m_Time / 60;

                // Accepting goes through OnNotifyRenewCallback, which calls CheckRenew with no
                // second confirmation box.
                TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_TimeRemain", new string[] { string.Empty, mins.ToString() }), SystemTips.GetTipsContent("All_Renewal"), OnNotifyRenewCallback, null);
            }
        }
    }

    private void OnChangeMovementSuc(GameMsgBase msg)
    {
        var changeMsg = msg as GameMsg_S2C_ChangeMovementSuc;
        // The coroutine runs on MainGame.maingame, not on this window, so it keeps running if this
        // window's object is deactivated.
        MainGame.maingame.StartCoroutine(StudioData.PlayGroupAnimation(changeMsg.m_bMovementID));
    }

    private void OnNotifyChangeMovement(GameMsgBase msg)
    {
        var notifyMsg = msg as GameMsg_S2C_NotifyChangeMovement;

        MainGame.maingame.StartCoroutine(StudioData.PlayGroupAnimation(notifyMsg.m_bMovementID));
    }

    private void OnChangePlayerStateSuc(GameMsgBase msg)
    {
        var changeMsg = msg as GameMsg_S2C_StudioChangePlayerStateSuc;
        // Stores the confirmed state, which later UpdateBtnState calls and the next begin click
        // read.
        StudioData.m_Me.m_State = changeMsg.m_State;

        StudioData.SwitchState();
        // A host's reply changes no buttons here, because ToggleGuestBtnState acts only for
        // guests.
        ToggleGuestBtnState(changeMsg.m_State, StudioData.m_Me.m_bHost);
    }

    /// <summary>
    /// Guest layout: invite and curtain are always off. State 0 offers prepare, state 1 offers
    /// cancel, and any other state leaves the single and begin buttons as they were.
    /// </summary>
    private void ToggleGuestBtnState(byte state, bool isHost)
    {
        if (!isHost)
        {
            m_InviteImageBtn.isEnabled = false;
            m_ChangeCurtainImageBtn.isEnabled = false;

            m_ChangeCurtainLabel.color = Color.white;
            m_InviteeLabel.color = Color.white;

            if (state == 0)
            {
                m_SingleImageBtn.isEnabled = true;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Prepare");
                m_BeginImageBtn.isEnabled = true;
            }
            else if (state == 1)
            {
                m_SingleImageBtn.isEnabled = false;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Cancel");
                // A ready guest can cancel only until the studio has begun.
                m_BeginImageBtn.isEnabled = !StudioData.m_StudioBegin;
            }
        }
    }

    /// <summary>
    /// Hosts follow the studio state and guests follow their own state; with no local player
    /// nothing changes.
    /// </summary>
    private void UpdateBtnState()
    {
        if (StudioData.m_Me != null)
        {
            bool isHost = StudioData.m_Me.m_bHost;

            if (isHost)
            {
                ToggleHostBtnState((byte)StudioData.StudioState, isHost);
            }
            else
            {
                ToggleGuestBtnState(StudioData.m_Me.m_State, isHost);
            }
        }
    }

    /// <summary>
    /// Host layout for studio states 1 and 2; any other value changes only the curtain button.
    /// State 1 enables single and invite, disables multiple and shows the begin text, while state 2
    /// flips those buttons and shows cancel.
    /// </summary>
    private void ToggleHostBtnState(byte state, bool isHost)
    {
        if (isHost)
        {
            if (state == 1)
            {
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Begin");

                m_SingleImageBtn.isEnabled = true;
                m_MultipleImageBtn.isEnabled = false;

                m_InviteImageBtn.isEnabled = true;
                m_InviteeLabel.color = disableColor;

                // Moves the group panel to y -200, the position MultiPanelMoveToggle moves it to
                // from y 0.
                m_MultipleGroupObj.transform.localPosition = new Vector3(0, -200f, 0);
            }
            else if (state == 2)
            {
                m_SingleImageBtn.isEnabled = false;
                m_MultipleImageBtn.isEnabled = true;

                m_InviteImageBtn.isEnabled = false;
                m_InviteeLabel.color = Color.white;

                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Cancel");
            }

            // A host can change the curtain in every state.
            m_ChangeCurtainImageBtn.isEnabled = true;
            m_ChangeCurtainLabel.color = disableColor;
        }
    }

    private void OnChangeStateSuc(GameMsgBase msg)
    {
        // The buttons are set from StudioState as it stands before SwitchState runs on the next
        // line.
        ToggleHostBtnState((byte)StudioData.StudioState, StudioData.m_Me.m_bHost);
        StudioData.SwitchState();
    }

    private void OnRenewSuc(GameMsgBase msg)
    {
        // Only the host sees the success box.
        if (StudioData.m_Me.m_bHost)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_RenewSuc"), null);
        }
    }
    #endregion

    #region 数据方法

    /// <summary>
    /// Shared by quit notices and kick replies; it refreshes the buttons and rebuilds the whole
    /// player list from StudioData.
    /// </summary>
    private void QuitPlayer(uint playerRoleId)
    {
        UpdateBtnState();
        RefreshStudioPlayer();
    }

    #endregion

    #region Update 方法

    private void Update()
    {
        // A negative remaining time skips the clock, and once m_TimeUp is set the label stays at
        // 00:00:00 until the next OnShowWnd.
        if (StudioData.m_StudioTimeRemain >= 0 && !m_TimeUp)
        {
            SetRemaindTime(StudioData.m_StudioTimeRemain);
        }
    }

    #endregion

    private void InitSutdioUI()
    {
        m_StudioNameLabel.text = StudioData.m_StudioName;
        m_StudioIdLabel.text = StudioData.m_StudioId.ToString();
        m_LabelCurLine.text = NewPlayer.MainPlayer.RoleAttr.CurLineName;

        if (StudioData.m_Me != null)
        {
            bool isHost = StudioData.m_Me.m_bHost;

            // Only the host may close the studio.
            m_CloseImageBtn.isEnabled = isHost;
        }

        ChangeOperateBtnState();

        m_PlayerList.InitSutdioPlayer();

        // The label names what the button will do next: when titles are shown it offers to hide
        // them.
        mbShowName = StudioData.m_ShowTitle;

        if (mbShowName)
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_HideNameTxt");//关闭群名
        }
        else
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_ShowNameTxt");//显示群名
        }
    }


    #region 摄影回调


    private void OnStartPhotoCallback()
    {
        // The scrolling chat, the UI cameras and the preview UI stay off until OnEndPhotoCallback
        // runs.
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);

        SetUICamera(false);
        
        m_PreviewUI.SetActive(false);
    }

    private void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);

        // In preview mode the UI cameras stay off, so only OnClickPreview can turn them back on.
        if (!isPreview)
        {
            SetUICamera(true);
        }
        
        m_PreviewUI.SetActive(true);
    }

    /// <summary>
    /// obj must be a boxed StudioType. Lover, Multiple and Single each broadcast a different
    /// QuestFunction id, and any other type does nothing.
    /// </summary>
    private void OnButtonCallback(object obj)
    {
        if (obj == null || !(obj is StudioType))
        {
            Debug.LogError("OnButtonCallback:  Invalid object type !");
            return;
        }

        StudioType type = (StudioType)obj;

        switch (type)
        {
            case StudioType.Lover:
                // DONT_REQUIRE_LISTENER lets the broadcast go out even when nothing is listening.
                Messenger<ushort>.Broadcast("QuestFunction", (ushort)13, MessengerMode.DONT_REQUIRE_LISTENER);
                break;
            case StudioType.Multiple:
                Messenger<ushort>.Broadcast("QuestFunction", (ushort)14, MessengerMode.DONT_REQUIRE_LISTENER);
                break;
            case StudioType.Single:
                Messenger<ushort>.Broadcast("QuestFunction", (ushort)12, MessengerMode.DONT_REQUIRE_LISTENER);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Turns off both the camera and the UICamera component on its object, so each camera's object
    /// needs that component.
    /// </summary>
    private void SetUICamera(bool isVisible)
    {
        foreach (Camera camera in m_UICameras)
        {
            camera.enabled = isVisible;
            camera.gameObject.GetComponent<UICamera>().enabled = isVisible;
		}
    }
    #endregion

    /// <summary>
    /// The operate buttons depend on StudioData.BeginGroup. Before grouping begins, the multiple,
    /// begin and invite buttons are hidden and the player list is off. Renewal is enabled only for
    /// a host after grouping begins. Multiple always starts disabled, and UpdateBtnState then sets
    /// the final host or guest layout.
    /// </summary>
    private void ChangeOperateBtnState()
    {
        if (StudioData.m_Me != null)
        {
            bool isBegin = StudioData.BeginGroup;
            m_MultipleImageBtn.isEnabled = false;

            m_BeginImageBtn.isEnabled = isBegin;
            m_PlayerList.gameObject.SetActive(isBegin);

            bool isHost = StudioData.m_Me.m_bHost;
            m_RenewalsImageBtn.isEnabled = isHost && isBegin;

            if (!isBegin)
            {
                m_MultipleImageBtn.gameObject.SetActive(false);
                m_BeginImageBtn.gameObject.SetActive(false);
                m_InviteImageBtn.gameObject.SetActive(false);
            }
            else
            {
                m_MultipleImageBtn.gameObject.SetActive(true);
                m_BeginImageBtn.gameObject.SetActive(true);
                m_InviteImageBtn.gameObject.SetActive(true);
            }

            UpdateBtnState();
        }
    }

    #region OnClick Event

    /// <summary>
    /// Sends a request and changes nothing locally; the view updates in OnChangeStateSuc or
    /// OnChangePlayerStateSuc. A host in Ready asks for state 1 and in any other state asks for 2.
    /// A guest in state 0 asks for 1, and in any other state asks for 0.
    /// </summary>
    private void OnBeginClickEvent()
    {
        bool isHost = StudioData.m_Me.m_bHost;

        if (isHost)
        {
            StudioState studioState = StudioData.StudioState;
            var msg = new GameMsg_C2S_StudioChangeState();

            if (studioState == StudioState.Ready)
            {
                msg.m_StudioState = 1;
            }
            else
            {
                msg.m_StudioState = 2;
            }

            MainLogic.SendMsg(msg);
        }
        else
        {
            StudioPlayerState playerState = (StudioPlayerState)StudioData.m_Me.m_State;
            var msg = new GameMsg_C2S_StudioChangePlayerState();

            if ((int)playerState == 0)
            {
                msg.m_State = 1;
            }
            else
            {
                msg.m_State = 0;
            }

            MainLogic.SendMsg(msg);
        }
    }

    private void OnBackClickEvent()
    {
        // Leaving needs confirmation; only OnBackYesCallback sends the quit request.
        TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_LeaveStudio"), OnBackYesCallback);
    }

    private void OnBackYesCallback()
    {
        var msg = new GameMsg_C2S_QuitStudio();
        MainLogic.SendMsg(msg);
    }

    private void OnOtherGroupClickEvent()
    {
        // Unity's Vector3 equality allows a tiny tolerance, so a finished grow counts as full
        // scale. During an animation the scale matches neither value, so a click grows the group.
        if (m_OtherGroupObj.transform.localScale == Vector3.one)
        {
            iTween.ScaleTo(m_OtherGroupObj, Vector3.one * 0.001f, 0.5f);
        }
        else
        {
            iTween.ScaleTo(m_OtherGroupObj, Vector3.one, 0.5f);
        }
    }

    private void OnCloseSutdioClickEvent()
    {
        // Closing also needs confirmation; a failure comes back to OnCloseStudioFail.
        TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_Close"), OnCloseStudioYesCallback);
    }

    private void OnCloseStudioYesCallback()
    {
        var msg = new GameMsg_C2S_CloseStudio();
        MainLogic.SendMsg(msg);
    }

    private void OnShowNameClickEvent()
    {
        // Flips the local flag, relabels the button for its next action, then applies the flag
        // through StudioData.
        mbShowName = !mbShowName;

        if (mbShowName)
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_HideNameTxt");
        }
        else
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_ShowNameTxt");
        }

        StudioData.ShowPlayerTitles(mbShowName);
    }
    private void OnSingleClickEvent()
    {
        // Runs on MainGame.maingame, like the group animations.
        MainGame.maingame.StartCoroutine(StudioData.ChangeIndividualAction());
    }

    private void OnChangeCurtainClickEvent()
    {
        // Asks StudioData for the next curtain id; the view changes only when the reply reaches
        // OnChangeCurtainSuc.
        MainLogic.SendMsg(new GameMsg_C2S_ChangeCurtain() { m_CurtainIndex = StudioData.GetNextCurtainID()});
    }

    private void OnOpenItemBagClickEvent()
    {
        // Resets the multi camera before the item bag opens over the studio.
        StudioData.ResetMulitCamera();
        UIMgr.ShowUISync(UIFlag.UI_ItemBag, UIID, UIID);
    }

    private void OnNotifyRenewCallback()
    {
        CheckRenew(false);
    }

    private void OnClickRenew()
    {
        CheckRenew();
    }

    /// <summary>
    /// The renewal cost comes from the theme of the current studio type, and a cost of zero sends
    /// the request at once. Otherwise the player needs at least that many of item type 31020. With
    /// enough, showTips chooses between a confirm box and sending directly. With too few, a buy
    /// prompt offers the cart; for example, a cost of 2 with 1 held opens the buy prompt.
    /// </summary>
    private void CheckRenew(bool showTips = true)
    {
        StudioType studioType = StudioData.m_StudioType;
        CStudioThemeInfo themeInfo = StaticData.StudioInfoMgr.GetThemeInfoByID((uint)studioType);

        if (themeInfo.m_nRenewRequirtedItemCount == 0)
        {
            OnRenewYesCallBack();
        }
        else
        {
            CItemBase itemBase = NewPlayer.MainPlayer.RoleItem.GetItemByType((ushort)31020);
            ushort needItemCount = themeInfo.m_nRenewRequirtedItemCount;

            if (itemBase != null && itemBase.Count >= needItemCount)
            {
                if (showTips)
                {
                    TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_IsRenew", new string[] { string.Empty, themeInfo.m_nRenewRequirtedItemCount.ToString() }), SystemTips.GetTipsContent("All_Renewal"), OnRenewYesCallBack);
                }
                else
                {
                    OnRenewYesCallBack();
                }
            }
            else
            {
                // Falls back to an empty name when the item has no static info.
                string cardName = string.Empty;
                CItemInfo cardInfo = StaticData.ItemDataMgr.GetByID(31020);

                if (cardInfo != null)
                {
                    cardName = cardInfo.m_strName;
                }

                string tipString = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { string.Empty, cardName });
                // The item id is boxed as a ushort because OnGotoMallCart unboxes it with a ushort
                // cast, which throws on any other boxed type.
                TipsBoxControl.ShowYesNoTipsBox(tipString, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (ushort)31020);
            }
        }

    }

    private void OnRenewYesCallBack()
    {
        var msg = new GameMsg_C2S_StudioRenew();
        MainLogic.SendMsg(msg);
    }

    private void OnOpenMallClickEvent()
    {
        StudioData.ResetMulitCamera();
        UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
    }
    //邀请工作室玩家
    private void OnInviteClickEvent()
    {
        CStudioThemeInfo themeInfo = StaticData.StudioInfoMgr.GetThemeInfoByID((uint)StudioData.m_StudioType);

        // Without theme info for the studio type, nothing happens.
        if (themeInfo == null)
        {
            return;
        }

        int roomCount = StudioData.GetStudioPlayers().Count;

        // The panel is refused once the member count equals the theme's maximum.
        if (roomCount == themeInfo.m_MaxPlayerCount)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Stuido_InviteeMaxPlayer"), null);
        }
        else
        {
            List<FriendInfo> friendList = new List<FriendInfo>();

            // A Lover studio may invite only the couple, and only when the couple is a friend
            // whose m_State is 0; only then is the list reset.
            if (StudioData.m_StudioType == StudioType.Lover)
            {
                if (!CoupleData.m_HasCouple)
                {
                    TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoCouple"), null);
                    return;
                }
                FriendInfo coupleInfo = FriendData.GetFriend(CoupleData.m_MyCoupleInfo.m_CoupleRoleId);
                if (coupleInfo != null && coupleInfo.m_State == 0)
                {
                    friendList.Add(coupleInfo);
                    m_InviteCtrl.ResetInviteFriendList(friendList,InviteeType.Studio);
                }
                
            }
            else
            {
                // Other types list friends whose m_State is 0 and who are not already studio
                // members.
                foreach (FriendInfo friend in FriendData.m_FriendList)
                {
                    if (friend.m_State == 0 && StudioData.GetStudioPlayer(friend.m_nRoleID) == null)
                    {
                        friendList.Add(friend);
                    }
                }
                m_InviteCtrl.ResetInviteFriendList(friendList, InviteeType.Studio);
            }
           
            m_InviteCtrl.gameObject.SetActive(true);
            m_InviteCtrl.InitInvite();

            
        }
    }

    #endregion

    /// <summary>
    /// Formats seconds as HH:MM:SS, with hours wrapping at whole days. For example, 3725.4 gives 1
    /// hour, 2 minutes and 5 seconds, shown as 01:02:05, while 90000 shows 01:00:00. Zero or less
    /// shows 00:00:00 and sets m_TimeUp.
    /// </summary>
    private void SetRemaindTime(float times)
    {
        if (times > 0)
        {
            int hours = (int)(times % 86400) / 3600;
            int minites = (int)(times % 3600) / 60;
            int seconds = (int)times % 60;

            m_Time.text = hours.ToString("D2") + ":" + minites.ToString("D2") + ":" + seconds.ToString("D2");
        }
        else
        {
            m_TimeUp = true;
            m_Time.text = "00:00:00";
        }
    }
    /// <summary>
    /// arr must hold a List&lt;uint&gt; of invitee ids at index 0 and a boxed byte invite type at
    /// index 1; the casts throw on any other types.
    /// </summary>
    private void RequestInvite(object[] arr)
    {
        List<uint> inviteeIdList = (List<uint>)arr[0];
        byte inviteType = (byte)arr[1];
        var msg = new GameMsg_C2S_InviteStudioPlayer() { mInviteList = inviteeIdList, mInviteType = inviteType };
        
        MainLogic.SendMsg(msg);
    }

    /// <summary>
    /// The result comes back in OnKickOutPlayerSuc or OnKickOutPlayerFail.
    /// </summary>
    public void RequestKickOutPlayer(uint roleId)
    {
        var msg = new GameMsg_C2S_StudioKickOutPlayer() { m_PlayerRoleId = roleId};
        MainLogic.SendMsg(msg);
    }
    #region 群体动作
    private void OnMultipleClickEvent()
    {
        
        MultiPanelMoveToggle();
    }

    /// <summary>
    /// Moves the group panel between y 0 and y -200 in local space over half a second. The check is
    /// an exact float compare, so during a move the target is always y 0.
    /// </summary>
    private void MultiPanelMoveToggle()
    {
        Hashtable hashTable = new Hashtable();
        hashTable.Add("time", 0.5f);
        hashTable.Add("islocal", true);

        if (m_MultipleGroupObj.transform.localPosition.y == 0)
        {
            hashTable.Add("position", new Vector3(0, -200f, 0));
        }
        else
        {
            hashTable.Add("position", Vector3.zero);
        }
        
        iTween.MoveTo(m_MultipleGroupObj, hashTable);
    }

    /// <summary>
    /// index is narrowed to a byte, so 257 becomes 1. An owned group action is sent at once.
    /// Otherwise it costs m_nConsumeItemCount of item type 31021, confirmed through a tip, and with
    /// too few of that item a buy prompt opens instead.
    /// </summary>
    public void OnSelectGroup(int index)
    {
        m_TempGroupActionID = (byte)index;

        if (StudioData.HasGroupAction((ushort)index))
        {
            OnSelectGroupYesCallback();
        }
        else
        {
            CStudioGroupActionInfo actionInfo = StaticData.StudioInfoMgr.GetGroupActionInfoByID((uint)index);
            CItemBase itemBase = NewPlayer.MainPlayer.RoleItem.GetItemByType((ushort)31021);
            ushort needItemCount = actionInfo.m_nConsumeItemCount;

            if (itemBase != null && itemBase.Count >= needItemCount)
            {
                TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_GroupActionCardTip", new string[] { string.Empty, needItemCount.ToString() }), OnSelectGroupYesCallback);
            }
            else
            {
                string cardName = string.Empty;
                CItemInfo cardInfo = StaticData.ItemDataMgr.GetByID(31021);

                if (cardInfo != null)
                {
                    cardName = cardInfo.m_strName;
                }

                string tipString = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { string.Empty, cardName });
                TipsBoxControl.ShowYesNoTipsBox(tipString, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (ushort)31021);
            }
        }
    }

    /// <summary>
    /// idObj must be a boxed ushort item id; the cart opens as CartType value 4 holding that one
    /// item.
    /// </summary>
    private void OnGotoMallCart(object idObj)
    {
        ushort itemId = (ushort)idObj;
        int cartType = 4;
        List<ushort> itemIdList = new List<ushort>();
        itemIdList.Add(itemId);
        CartControl.CallMallCart((CartControl.CartType)cartType, itemIdList);
    }

    /// <summary>
    /// Sends the id stored by OnSelectGroup; the animation starts when OnChangeMovementSuc or
    /// OnNotifyChangeMovement runs.
    /// </summary>
    private void OnSelectGroupYesCallback()
    {
        var msg = new GameMsg_C2S_ChangeMovement() { m_bMovementID = m_TempGroupActionID };
        MainLogic.SendMsg(msg);
    }

    #endregion
    #region 错误码返回

    /// <summary>
    /// Preview turns the UI cameras off and back on; isPreview also stops OnEndPhotoCallback from
    /// turning them on.
    /// </summary>
    private void OnClickPreview()
    {
        if (isPreview)
        {
            SetUICamera(true);
        }
        else
        {
            SetUICamera(false);
        }
        isPreview = !isPreview;
    }
    private void OnQuitStudioFail(GameMsgBase msg)
    {
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_QuitFail"), null);
    }
    private void OnCloseStudioFail(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_CloseStudioFail;
        CloseStudioError errorType = (CloseStudioError)msgDesp.m_ErrorType;
        // Each failure handler builds its tip key as a prefix plus the error enum's member name; a
        // value with no named member puts its number into the key instead.
        string tipKey = "Stuido_CloseFail_" + errorType.ToString();

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(tipKey), null);
    }

    private void OnInviteStudioPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_InviteStudioPlayerFail inviteMsg = (GameMsg_S2C_InviteStudioPlayerFail)msg;

        InviteStudioError errorType = (InviteStudioError)inviteMsg.m_ErrorType;
        string tipKey = "Studio_InviteFail_" + errorType.ToString();

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(tipKey), null);
        // Shows the invite panel again after the failure tip, whereas the success handler closes
        // it.
        m_InviteCtrl.gameObject.SetActive(true);
    }

    private void OnKickOutPlayerFail(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_StudioKickOutPlayerFail;

        KickStudioPlayerError errorType = (KickStudioPlayerError)msgDesp.m_ErrorType;
        string tipKey = "Stuido_KickPlayerError_" + errorType.ToString();

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(tipKey), null);
    }

    private void OnChangeCurtainFail(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_ChangeCurtainFail;

        ChangeStudioBGError errorType = (ChangeStudioBGError)msgDesp.m_ErrorType;
        string tipKey = "Studio_ChangeCurtainFail_" + errorType.ToString();

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(tipKey), null);
    }

    private void OnChangeMovementFail(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_ChangeMovementFail;

        ChangeStudioActionError errorType = (ChangeStudioActionError)msgDesp.m_ErrorType;
        string tipKey = "Studio_ChangeActionFail_" + errorType.ToString();

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(tipKey), null);
    }

    private void OnChangeStateFail(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_StudioChangeStateFail;

        ChangeStudioStateError errorType = (ChangeStudioStateError)msgDesp.m_ErrorType;
        string tipKey = "Stuido_ChangeStateError_" + errorType.ToString();

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(tipKey), null);
    }

    private void OnChangePlayerStateFail(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_StudioChangePlayerStateFail;

        StudioPlayerChangeStateError errorType = (StudioPlayerChangeStateError)msgDesp.m_ErrorType;
        string tipKey = "Stuido_ChangePlayerStateFail_" + errorType.ToString();

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(tipKey), null);
    }

    private void OnRenewFail(GameMsgBase msg)
    {
        var msgDesp = msg as GameMsg_S2C_StudioRenewFail;

        RenewStudioError errorType = (RenewStudioError)msgDesp.m_ErrorType;
        string tipKey = "Studio_RenewFail_" + errorType.ToString();

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(tipKey), null);
    }
    #endregion

    //显示聊天小窗口
    private void ShowScreenChatWindow()
    {
        // Refreshes both the small chat list and the horn chat list, but only when the chat
        // control is assigned.
        if (m_chatUI_HSCtrl != null)
        {
            m_chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            m_chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }
}
