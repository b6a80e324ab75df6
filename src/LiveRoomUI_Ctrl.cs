/*
 * Drives the live-room window: when shown it attaches photo capture and the media player to their
 * docks, hides the sub-panels and fills the title, audience count, status buttons and scene from
 * RoomData. Button handlers and calls from child panels send requests to the server through
 * MainLogic.SendMsg. Replies come back through the processors registered in Start, which either
 * show an error tip or redraw the window, the dancer slots in RoomScene and the guest list from
 * RoomData. The static roomcontrol points at the live instance from OnAwake until OnDestroyEx.
 * m_SelfRoomType keeps the last seen own room type so that a change can be announced.
 */
using UnityEngine;
public class LiveRoomUI_Ctrl : UIWnd
{
    /// <summary>
    /// Set in OnAwake and cleared in OnDestroyEx, so it is null whenever no window instance exists.
    /// </summary>
    public static LiveRoomUI_Ctrl roomcontrol = null;

    [SerializeField]
    private LiveRoomStatusBtn_Ctrl m_StatusBtnCtrl = null;

    [SerializeField]
    private LiveRoomUI_SetPlayer m_SetPlayerInfo = null;

    [SerializeField]
    private LiveRoomUI_OptionList m_OptionList = null;

    [SerializeField]
    private LiveRoomVoteUI_Ctrl m_VoteCtrl = null;

    [SerializeField]
    private LiveRoomUI_GuestList m_GuestList = null;

    [SerializeField]
    private LiveRoomUI_SearchCtrl m_SearchCtrl = null;

    [SerializeField]
    private UILabel mLabelTitle = null;

    [SerializeField]
    private UnityEngine.Camera[] mUICameras = null;

    [SerializeField]
    private Transform m_CaptureDock = null;

    [SerializeField]
    private Transform m_MediaPlayerDock = null;

    [SerializeField]
    private RoomUI_PlayerPosition[] m_PlayerPos = null;

    [SerializeField]
    private Camera m_MainCamera = null;

    [SerializeField]
    private ChatUI_HSCtrl m_chatUI_HSCtrl = null;

    [SerializeField]
    private PlayMakerFSM m_FSM = null; 

    [SerializeField]
    private UILabel m_LabelAudienceCount = null;

    /// <summary>
    /// Cached in ShowRoom and refreshed only in OnUpdateLiveRoomDancerSuc, where it is compared
    /// with RoomData.SelfRoomType to detect and announce a change of the player's own role.
    /// </summary>
    private RoleRoomType m_SelfRoomType;

    [SerializeField]
    private AudioClip m_audioVIPEnterRoom = null;

    /// <summary>
    /// Created in Start rather than assigned in the inspector; HideAndDontSave keeps the component
    /// out of the hierarchy view and out of saved scenes.
    /// </summary>
    private AudioSource m_audioSourceRoom = null;

    private void Start()
    {
        m_FSM.enabled = true;
        m_audioSourceRoom = gameObject.AddComponent<AudioSource>();
        m_audioSourceRoom.hideFlags = HideFlags.HideAndDontSave;
        // Each server reply type is bound to one handler here; several types share a handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_LiveRoomEnterPlayer,       new NetMsgProcessor(OnPlayerEnterLiveRoom));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_LiveRoomUpdateStateSuc,    new NetMsgProcessor(OnUpdateInfo));
        // The failure message goes to OnUpdateInfo like the success one and like
        // S2C_LiveRoomUpdateInfo, so all three end in a full redraw from RoomData rather than an
        // error tip.
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_LiveRoomUpdateStateFail,    new NetMsgProcessor(OnUpdateInfo));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_ChangeRoleRoomStateSuc,    new NetMsgProcessor(OnChangePlayerStateSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_ChangeMusicInfoSuc,        new NetMsgProcessor(OnChangeStageInfoSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_ChangeMusicInfoFail,       new NetMsgProcessor(OnChangeStageInfoFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_QuitLiveRoomFail,          new NetMsgProcessor(OnQuitLiveRoomFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_KickPlayerFail,            new NetMsgProcessor(OnKickPlayerFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_StartRoomFail,             new NetMsgProcessor(OnStartRoomFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_CloseLiveRoomSuc,          new NetMsgProcessor(OnCloseLiveRoomSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_CloseLiveRoomFail,         new NetMsgProcessor(OnCloseLiveRoomFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SetDefaultClothStateRes,   new NetMsgProcessor(OnSetDefaultClothState));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_UpdateLiveRoomDancerSuc,   new NetMsgProcessor(OnUpdateLiveRoomDancerSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_UpdateLiveRoomDancerFail,  new NetMsgProcessor(OnUpdateLiveRoomDancerFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SetDancerToAudienceFail,   new NetMsgProcessor(OnSetDancerToAudienceFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_LiveRoomUpdateInfo,        new NetMsgProcessor(OnUpdateInfo));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_OpenVoteFail,              new NetMsgProcessor(OnUpdateVoteStateFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_VoteSuc,                   new NetMsgProcessor(OnVoteSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_VoteFail,                  new NetMsgProcessor(OnVoteFail));
    }

    //-----------------------------------------------
    // override base classes
    //-----------------------------------------------

    public override void OnAwake()
    {
        // The static reference is set before base.OnAwake so it is already available to anything
        // that runs from the base class.
        roomcontrol = this;
        base.OnAwake();
    }

    public override void OnDestroyEx()
    {
        roomcontrol = null;
        base.OnDestroyEx();
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The two callbacks hide the UI cameras and the scrolling announcement while a photo is
        // taken and restore them afterwards.
        PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false, 
                                                new PhotoCaptureControl.StartPhotoCallback(OnStartPhotoCallback),
                                                new PhotoCaptureControl.FinishPhotoCallback(OnEndPhotoCallback));
        MediaPlayerControl.AttachMedia(m_MediaPlayerDock);

        // Every sub-panel starts hidden each time the window is shown; each is reopened only by
        // its own click handler or controller call.
        m_SetPlayerInfo.gameObject.SetActive(false);
        m_OptionList.gameObject.SetActive(false);
        m_VoteCtrl.gameObject.SetActive(false);
        m_SearchCtrl.gameObject.SetActive(false);

        ShowRoom();
        ShowScreenChatWindow();

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {       
        // Pairs with the attach calls in OnShowWnd, so docks are released whenever the window
        // hides.
        PhotoCaptureControl.DettachPhotoCapture();
        MediaPlayerControl.DettachMedia();

        base.OnHideWnd();
    }

    /// <summary>
    /// Builds the same view as _ResetWnd, and additionally switches the room scene and caches
    /// m_SelfRoomType; that caching is why it runs only on show.
    /// </summary>
    private void ShowRoom()
    {
        mLabelTitle.text = RoomData.RoomName;
        m_LabelAudienceCount.text = RoomData.AudienceCount().ToString();

        m_StatusBtnCtrl.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
        m_StatusBtnCtrl.SetDefaultClothState(RoomData.UseDefaultCloth);

        // When RoomData.Me is null, the buttons are set as for an audience member.
        if (RoomData.Me != null)
        {
            m_StatusBtnCtrl.SetBtnStatus(RoomData.Me.RoleType, RoomData.RoomStatus);

            // Only operators get the operator controls: whether they are the main operator,
            // whether any main operator exists, the vote flag and the room status.
            if (RoomData.Me.RoleType == RoleRoomType.Operator)
            {
                m_StatusBtnCtrl.UpdateOperatorState(RoomData.IsMainOperator(RoomData.Me.RoleID),
                                                    RoomData.HasMainOperator(),
                                                    RoomData.OpenVote,
                                                    RoomData.RoomStatus);
            }
        }
        else
        {
            m_StatusBtnCtrl.SetBtnStatus(RoleRoomType.Audience, RoomData.RoomStatus);
        }

        UpdateDancerState();

        // The current scene may have no RoomScene component; the scene switch is then skipped.
        RoomScene rs = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (rs != null)
        {
            rs.ChangeScene(RoomData.ChoosedScene);
        }

        m_SelfRoomType = RoomData.SelfRoomType;
    }

    /// <summary>
    /// Hides the scrolling announcement and every UI camera while the photo is taken;
    /// OnEndPhotoCallback restores both.
    /// </summary>
    private void OnStartPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);

        SetUICamera(false);
    }

    private void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);

        SetUICamera(true);
    }

    private void SetUICamera(bool isVisible)
    {
        // Both the Camera and the UICamera component on the same object are toggled, so rendering
        // and input through that camera stop together.
        foreach (var camera in mUICameras)
        {
            camera.enabled = isVisible;
            camera.gameObject.GetComponent<UICamera>().enabled = isVisible;
        }
    }

    /// <summary>
    /// Same redraw as ShowRoom but without changing the scene or updating m_SelfRoomType;
    /// OnUpdateLiveRoomDancerSuc depends on the cached type surviving this call so it can still
    /// detect a change.
    /// </summary>
    private void _ResetWnd()
    {
        mLabelTitle.text = RoomData.RoomName;
        m_LabelAudienceCount.text = RoomData.AudienceCount().ToString();

        m_StatusBtnCtrl.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
        m_StatusBtnCtrl.SetDefaultClothState(RoomData.UseDefaultCloth);

        if (RoomData.Me != null)
        {
            m_StatusBtnCtrl.SetBtnStatus(RoomData.Me.RoleType, RoomData.RoomStatus);

            if (RoomData.Me.RoleType == RoleRoomType.Operator)
            {
                m_StatusBtnCtrl.UpdateOperatorState(RoomData.IsMainOperator(RoomData.Me.RoleID), 
                                                    RoomData.HasMainOperator(), 
                                                    RoomData.OpenVote,
                                                    RoomData.RoomStatus);
            }
        }
        else
        {
            m_StatusBtnCtrl.SetBtnStatus(RoleRoomType.Audience, RoomData.RoomStatus);
        }
        UpdateDancerState();
    }

    //--------------------------------------------------
    // on click
    //--------------------------------------------------

    private void OnClickItemBagBtn()
    {
        // Passes this window's UIID twice when opening the item bag.
        UIMgr.ShowUISync(UIFlag.UI_ItemBag, UIID, UIID);
    }

    private void OnClickMallBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
    }

    private void OnClickSetBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_MusicChoose, null);
    }

    private void OnClickBackBtn()
    {        
        // The quit request is sent only after the player confirms the yes/no box.
        TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Room_LeaveRoom"),
                           OnBackYesCallback);
    }

    private void OnBackYesCallback()
    {
        GameMsg_C2S_QuitLiveRoom msg = new GameMsg_C2S_QuitLiveRoom();
        msg.m_nQuitTo = 2;
        MainLogic.SendMsg(msg);
    }

    private void OnClickCloseRoom()
    {
        TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("LiveRoom_CloseRoom"),
                                        OnCloseRoomCallBack);
    }

    private void OnCloseRoomCallBack()
    {
        GameMsg_C2S_CloseLiveRoom msg = new GameMsg_C2S_CloseLiveRoom();
        MainLogic.SendMsg(msg);
    }

    private void OnClickReadyBtn()
    {
        // Toggles readiness: a player in Ready asks for Wait, and any other state asks for Ready.
        // Requires RoomData.Me to be non-null.
        RoleRoomState rr = RoomData.Me.RoleState;
        if (rr == RoleRoomState.Ready)
        {
            RequestChangeState(false);
        }
        else
        {
            RequestChangeState(true);     
        }        
    }

    private void OnClickBlocking()
    {
        // Forwards an "OnClick" event to the window's FSM and closes the option list.
        m_FSM.Fsm.Event("OnClick");
        m_OptionList.OnHideObject();
    }

    private void RequestChangeState(bool ready)
    {       
        // Both enums are sent as bytes; the button waits for the server's ChangeRoleRoomStateSuc
        // reply before it changes.
        MainLogic.SendMsg(new GameMsg_C2S_ChangeRoleRoomState
        {
            m_RoomType = (byte)RoomData.RoomType,
            m_nRoleRoomState = ready ? (byte)RoleRoomState.Ready : (byte)RoleRoomState.Wait,
        });
    }

    private void OnClickSetPlayerBtn()
    {
        m_SetPlayerInfo.gameObject.SetActive(true);
    }

    private void OnClickGuestBtn()
    {
        InitGuestList();
    }

    private void InitGuestList()
    {
        m_GuestList.InitGuestList();
    }

    private void OnClickStartBtn()
    {
        MainLogic.SendMsg(new GameMsg_C2S_StartRoom
        {
            m_nRoomType = (byte)RoomData.RoomType,
        });
    }

    private void OnClickViewScoreBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_LiveRoomScore, null);
    }

    public void OnClickGuestItem(LiveRoomUI_GuestItem item)
    {
        // Null items and the player's own entry, matched by RoleID, open no option list.
        if (item != null && item.m_GuestInfo.RoleID != NewPlayer.MainPlayer.RoleAttr.RoleID)
        {
            m_OptionList.ShowOptionList(item.transform, item.m_GuestInfo, RoomData.Me, RoomData.SelfRoomType);
        }
    }

    private void OnClickSearch()
    {
        m_SearchCtrl.gameObject.SetActive(true);
    }

    private void OnClickOpenVoteBtn()
    {
        SendVoteMsg(false);
    }

    private void OnClickCloseVoteBtn()
    {
        SendVoteMsg(true);
    }

    private void SendVoteMsg(bool openVote)
    {
        MainLogic.SendMsg(new GameMsg_C2S_OpenVote
        {
            m_OpenVote = openVote
        });
    }

    /// <summary>
    /// The sound plays only for a VIP whose level has a privilege entry with the enter-room sound
    /// flag set.
    /// </summary>
    public void PlayVIPSound(bool bIsVIP, ushort nVIPLevel)
    {
        if (bIsVIP)
        {
            CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
            if (info != null && info.m_bEnterRoomSoundEffe)
            {
                    m_audioSourceRoom.PlayOneShot(m_audioVIPEnterRoom);
            }
        }
    }

    //-----------------------------------------------
    // net callback
    //-----------------------------------------------

    private void OnPlayerEnterLiveRoom(GameMsgBase msg)
    {
        // A joining player triggers the VIP sound, the VIP entry effect on the player's model if
        // it is found in the room, then a full redraw and a refresh of the dancer slots.
        GameMsg_S2C_LiveRoomEnterPlayer info = msg as GameMsg_S2C_LiveRoomEnterPlayer;
        PlayVIPSound(info.m_PlayerInfo.m_bIsVIP, info.m_PlayerInfo.m_nVIPLevel);
        NewPlayer newPlayer = RoomData.GetRoomPlayerByID(info.m_PlayerInfo.m_nRoleID);
        if (newPlayer != null)
        {
            newPlayer.LoadVIPEnterRoomEffect();
        }
        _ResetWnd();
        UpdatePlayerState();
    }

    private void OnChangeStageInfoSuc(GameMsgBase msg)
    {
        // Only the stage text and the scene are refreshed on a successful music change, not the
        // rest of the window.
        m_StatusBtnCtrl.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);

        RoomScene rs = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (rs != null)
        {
            rs.ChangeScene(RoomData.ChoosedScene);
        }
    }

    private void OnChangeStageInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMusicInfoFail info = msg as GameMsg_S2C_ChangeMusicInfoFail;

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }

    private void OnQuitLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_QuitLiveRoomFail info = msg as GameMsg_S2C_QuitLiveRoomFail;

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }

    private void OnKickPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_KickPlayerFail info = msg as GameMsg_S2C_KickPlayerFail;

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }

    private void OnStartRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_StartRoomFail info = msg as GameMsg_S2C_StartRoomFail;

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }

    private void OnCloseLiveRoomSuc(GameMsgBase msg)
    {
        GameMsg_S2C_CloseLiveRoomSuc info = msg as GameMsg_S2C_CloseLiveRoomSuc;

        // The countdown is formatted by GetCdTime before it is put into the tip text.
        string tips = SystemTips.GetTipsContent("LiveRoom_CloseTips", string.Empty, GetCdTime(info.m_nCountDownTime));

        TipsBoxControl.ShowOKTipsBox(tips);

        _ResetWnd();
    }

    /// <summary>
    /// Formats seconds as HH:MM:SS, e.g. 3725 gives hours 3725/3600=1, minutes (3725%3600)/60=2,
    /// seconds 3725%60=5, so "01:02:05". Hours wrap each 24 hours, so 90000 shows "01:00:00", and
    /// zero or negative input returns an empty string.
    /// </summary>
    private string GetCdTime(float times)
    {
        string timeStr = string.Empty;

        if (times > 0)
        {
            int hours = (int)((times % (24 * 3600)) / 3600);
            int minutes = (int)(times % 3600) / 60;
            int seconds = (int)times % 60;

            timeStr = hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
        }
        return timeStr;
    }

    private void OnCloseLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_CloseLiveRoomFail info = msg as GameMsg_S2C_CloseLiveRoomFail;

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }

    private void OnSetDefaultClothState(GameMsgBase msg)
    {
        GameMsg_S2C_SetDefaultClothStateRes info = msg as GameMsg_S2C_SetDefaultClothStateRes;

        // An empty error string means success; on error the tip is shown, but the cloth state from
        // the reply is applied either way.
        if (info.m_strError != string.Empty)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
        }

        m_StatusBtnCtrl.SetDefaultClothState(info.m_bUseDefaultCloth);
    }

    private void OnUpdateLiveRoomDancerSuc(GameMsgBase msg)
    {
        // The order matters: the redraw, the dancer slots and the guest list are refreshed first,
        // and only then is the player's new own type compared with the cached one.
        _ResetWnd();
        UpdatePlayerState();

        InitGuestList();

        if (RoomData.SelfRoomType != m_SelfRoomType)
        {
            m_SelfRoomType = RoomData.SelfRoomType;

            // The tip key is "LiveRoom_ChangeType" followed by the enum name of the new type.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_ChangeType" + m_SelfRoomType.ToString()));
        }
    }

    private void OnUpdateLiveRoomDancerFail(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateLiveRoomDancerFail info = msg as GameMsg_S2C_UpdateLiveRoomDancerFail;

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }

    private void OnSetDancerToAudienceFail(GameMsgBase msg)
    {
        GameMsg_S2C_SetDancerToAudienceFail info = msg as GameMsg_S2C_SetDancerToAudienceFail;

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }

    private void OnUpdateVoteStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_OpenVoteFail info = msg as GameMsg_S2C_OpenVoteFail;

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }  

    /// <summary>
    /// Full refresh: window, dancer slots in the scene and guest list, all from RoomData.
    /// </summary>
    private void OnUpdateInfo(GameMsgBase msg)
    {
        _ResetWnd();
        UpdatePlayerState();

        InitGuestList();
    }

    private void OnChangePlayerStateSuc(GameMsgBase msg)
    {
        // Only the dancer slots and the player's own dancer state are refreshed; the rest of the
        // window is left as is.
        UpdatePlayerState();
        UpdateDancerState();
    }

    private void OnVoteSuc(GameMsgBase msg)
    {
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_VoteSuc"));
    }

    private void OnVoteFail(GameMsgBase msg)
    {
        GameMsg_S2C_VoteFail info = msg as GameMsg_S2C_VoteFail;

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }

    /// <summary>
    /// Sends the chosen role IDs as the dancer list; the result comes back through
    /// UpdateLiveRoomDancerSuc or UpdateLiveRoomDancerFail.
    /// </summary>
    public void UpdatePlayer(uint[] roleId)
    {
        MainLogic.SendMsg(new GameMsg_C2S_UpdateLiveRoomDancer
        {
            mDancerRoldId = roleId,
        });
    }

    public void OnVotePlayer(RoomPlayer player)
    {
        if (m_VoteCtrl != null)
        {
            m_VoteCtrl.gameObject.SetActive(true);
            m_VoteCtrl.ShowVote(player);
        }
    }

    /// <summary>
    /// Dancers are moved back to the audience, and audience members are kicked using their type,
    /// position and ID; for any other role type, such as Operator, nothing is sent.
    /// </summary>
    public void OnKickoutPlayer(RoomPlayer player)
    {
        if (player.RoleType == RoleRoomType.Dancer)
        {
            MainLogic.SendMsg(new GameMsg_C2S_SetDancerToAudience
            {
                mDancerRoldId = player.RoleID
            });
        }
        else if (player.RoleType == RoleRoomType.Audience)
        {
            MainLogic.SendMsg(new GameMsg_C2S_KickPlayer
            {
                m_nRoleRoomType = (byte)player.RoleType,
                m_nRoleRoomPos = (byte)player.RolePos,
                m_nRoleID = player.RoleID
            });
        }
    }

    public void InitPlayerPos(Vector3[] screenPos)
    {
        // Only min(screenPos.Length, m_PlayerPos.Length) markers move, so extra entries on either
        // side are ignored.
        int len = screenPos.Length > m_PlayerPos.Length ? m_PlayerPos.Length : screenPos.Length;

        for (int i=0; i<len; i++)
        {
            Vector3 worldPos = m_MainCamera.ScreenToWorldPoint(screenPos[i]);
            // Only x and y come from the screen conversion; each marker keeps its own depth.
            worldPos.z = m_PlayerPos[i].transform.position.z;
            m_PlayerPos[i].transform.position = worldPos;
        }
    }

    public void RequestSetDefaultCloth(bool isCheck)
    {
        MainLogic.SendMsg(new GameMsg_C2S_SetDefaultClothState
        {
            m_bUseDefaultCloth = isCheck
        });
    }

    private void UpdateDancerState()
    {
        // Only a player whose own role is Dancer gets the ready/wait state on the status buttons.
        if (m_StatusBtnCtrl != null && RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            m_StatusBtnCtrl.UpdatePlayerState(RoomData.Me.RoleState);
        }
    }

    private void ShowScreenChatWindow()
    {
        if (m_chatUI_HSCtrl != null)
        {
            // Each time the window is shown, the small and horn chat records are reloaded into the
            // on-screen chat window.
            m_chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            m_chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }

    //-----------------------------------------------
    // about player 
    //-----------------------------------------------
    private void OnPlayerClick(GameObject obj)
    {
        RoomUI_PlayerPosition rup = obj.GetComponent<RoomUI_PlayerPosition>();
        if (rup != null)
        {
            // Looks up the player seated at the clicked marker's type and position; an empty seat
            // or the player's own seat closes any open option list.
            RoomPlayer rp = RoomData.GetPlayerInfoByPos(rup.PlayerType, rup.PlayerPos);
            if (rp != null && rp != RoomData.Me)
            {
                int pos = rup.PlayerPos;
                // The marker's PlayerPos is used as the index into m_PlayerPos, then HeadOffset is
                // added in local space so the menu sits above the head.
                m_OptionList.transform.position = m_PlayerPos[pos].transform.position;
                m_OptionList.transform.localPosition += rup.HeadOffset;
                m_OptionList.ShowOptionList(rp, RoomData.Me, RoomData.SelfRoomType);
            }
            else
            {
                if (m_OptionList.gameObject.activeSelf)
                {
                    DisablePlayerSubMenu();
                }
            }
        }
    }

    private void OnClickBlock()
    {
        DisablePlayerSubMenu();
    }

    private void DisablePlayerSubMenu()
    {
        m_OptionList.gameObject.SetActive(false);
    }

    /// <summary>
    /// Refreshes all four dancer slots, 0 to 3: an occupied slot gets its state and host flag, and
    /// an empty slot is reset to None, not host, with the last flag false.
    /// </summary>
    private void UpdatePlayerState()
    {
        RoomScene rs = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (rs != null)
        {
            for (int i = 0; i < 4; i++)
            {
                RoomPlayer rp = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (rp != null)
                {
                    rs.ChangePlayerState(i, rp.RoleState, rp.IsHost, true);
                }
                else 
                {
                    rs.ChangePlayerState(i, RoleRoomState.None, false, false);
                }
            }
        }
    }

    private void OnClickHot()
    {
        UIMgr.ShowUISync(UIFlag.UI_LiveRoomDancerHot, HotType.Room);
    }
}
