/*
 * Drives the live-room lobby window. On show it prepares the room list and sends an enter-lobby
 * request, and on hide it sends the matching exit. Server replies reach handlers registered in
 * Start: the enter reply fills the title, the rule text and the GM-dependent buttons, and list
 * replies go to whichever room unit last called RequestSearch. The create, mode and match-wait
 * panels call back into this controller, and ChooseMode keeps them in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LiveLobbyUI_Ctrl : UIWnd
{
    [SerializeField]
    private LiveLobbyUI_DRoomList m_RoomList;
    [SerializeField]
    private LiveLobbyUI_DCreateRoom mCreateUI;
    [SerializeField]
    private LiveLobbyUI_DMatchApply m_MatchApply;
    [SerializeField]
    private LiveLobbyUI_MatchWait m_MatchWaitUI;

    [SerializeField]
    private UILabel m_LabelTitle;
	 [SerializeField]
    private UILabel m_LabelRule;
    [SerializeField]
    private UILabel m_PageLabel;

    [SerializeField]
    private GameObject m_BtnCreateRoom;
    [SerializeField]
    private GameObject m_BtnJoinAudition;

    [SerializeField]
    private UIDraggablePanel mRuleDragPanel;

    /// <summary>
    /// Page count handed to the room list when it is first built, or again after ResetRoomList
    /// clears its init flag.
    /// </summary>
    private int m_PageCount = 2;
    /// <summary>
    /// Room unit awaiting a list reply; while null, list replies are dropped.
    /// </summary>
    private LiveLobbyUI_DRoomUnit m_RequestRoomUnit = null;
    private CreateRoomType m_CurMode = CreateRoomType.Personal;

    public CreateRoomType Mode { get { return m_CurMode; } }
    /// <summary>
    /// Set in OnAwake and cleared in OnDestroyWnd, so callers must null-check it.
    /// </summary>
    private static LiveLobbyUI_Ctrl s_liveLobbyControl;
    public static LiveLobbyUI_Ctrl liveLobbycontrol { get { return s_liveLobbyControl; } }

    public override void OnAwake()
    {
        s_liveLobbyControl = this;
    }

    public override void OnDestroyWnd()
    {
        s_liveLobbyControl = null;
    }

    /// <summary>
    /// Handlers are registered once here, so replies arriving before Start runs are not handled by
    /// this window.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.GET_LIVEROOM_LIST_RES, OnSearchResponse);
        NetObserver.AddNetMsgProcessor(GameMsgType.ENTER_LIVELOBBY_RESDATA, this.OnSetRoomInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.CREATE_LIVEROOM_FAIL, OnCreateLiveRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.ENTER_LIVEROOM_FAIL, OnEnterLiveRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.LIVEROOM_JOIN_AUDITION_FAIL, OnJoinAuditionFail);
    }

    public override void OnShowWnd(WndData wndData)
    {

        mCreateUI.gameObject.SetActive(false);
        m_MatchWaitUI.gameObject.SetActive(false);
        if (m_RoomList != null)
        {
            // An already built grid is just redisplayed; otherwise it is rebuilt with m_PageCount
            // pages.
            if (m_RoomList.HasInit)
            {
                m_RoomList.ShowList();
            }
            else {
                m_RoomList.ReinitList(m_PageCount);
            }
        }
        EnterLiveLobby();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        ExitLiveLobby();
        base.OnHideWnd();
    }

    void EnterLiveLobby()
    { 
        GameMsg_C2S_EnterLiveLobby msg = new GameMsg_C2S_EnterLiveLobby();
        MainLogic.SendMsg(msg);
    }

    void ExitLiveLobby()
    { 
        GameMsg_C2S_ExitLiveLobby msg = new GameMsg_C2S_ExitLiveLobby();
        MainLogic.SendMsg(msg);
    }

    void OnSetRoomInfo(GameMsgBase msg)
    {
        GameMsg_S2C_EnterLiveLobbyRes info = msg as GameMsg_S2C_EnterLiveLobbyRes;
        if (info.m_strError == string.Empty)
        {
            m_LabelTitle.text = info.mLiveRoomTitle;
            m_LabelRule.text = info.mLiveRoomRule;
            // GM accounts get the create-room button and everyone else the join-audition button,
            // so exactly one of the two is visible.
            m_BtnCreateRoom.SetActive(info.m_bIsGM);
            m_BtnJoinAudition.SetActive(!info.m_bIsGM);
            mRuleDragPanel.ResetPosition();
        }
        else
        {
            // The tip receives the required live level as its second argument, and closing the OK
            // box sends the player back to the world scene.
            string contentString = SystemTips.GetTipsContent(info.m_strError, new string[] { 
                System.String.Empty, StaticData.SysMgr.m_RequiredLevelToLive.ToString() 
            });
            TipsBoxControl.ShowOKTipsBox(contentString, BackToWorld);
        }
    }

    void OnSearchResponse(GameMsgBase msg)
    {
        if (m_RequestRoomUnit != null)
        {
            GameMsg_S2C_GetLiveRoomListRes info = (GameMsg_S2C_GetLiveRoomListRes)msg;
            m_RequestRoomUnit.InitRooms(info.m_nCurPage, info.m_nTotalCount, info.m_RoomInfoList);
            int nTotalCount = info.m_nTotalCount;
            // Takes the ceiling of total rooms over six, e.g. 13 rooms gives 13/6 = 2 with
            // remainder 1, so 3 pages; 0 rooms gives 0, which is raised to 1 below.
            int nTotalPage = nTotalCount % 6 == 0 ? nTotalCount / 6 : nTotalCount / 6 + 1;
            if (nTotalPage == 0) nTotalPage++;
            // The server page index is zero-based, so page 0 is shown as 1.
            m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { System.String.Empty, info.m_nCurPage + 1 + string.Empty, nTotalPage + string.Empty });
        }
    }
    void OnCreateLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateLiveRoomFail info = msg as GameMsg_S2C_CreateLiveRoomFail;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.mErrorString), null);
    }

    void OnEnterLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterLiveRoomFail info = msg as GameMsg_S2C_EnterLiveRoomFail;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.mErrorString), null);
    }

    void OnJoinAuditionFail(GameMsgBase msg)
    {
        GameMsg_S2C_LiveRoomJoinAutitionFail info = msg as GameMsg_S2C_LiveRoomJoinAutitionFail;
        // Closing the OK box also closes the match-wait panel opened by OnClickJoinAudition.
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError), OnJoinAuditionFailCallBK);
    }

    void OnJoinAuditionFailCallBK()
    {
        if (m_MatchWaitUI != null)
        {
            m_MatchWaitUI.CloseUI();
        }
    }

    public void RequestSearch(LiveLobbyUI_DRoomUnit roomUnit)
    {
        // The unit is stored before the request goes out, so the reply lands on it.
        m_RequestRoomUnit = roomUnit;
        RequestServerRoom(roomUnit.RoomPage);
    }

    public void DestorySearch()
    {
        m_RequestRoomUnit = null;
    }

    public void RequestTryEnterRoom(uint roomId)
    {
        // Failures for this request come back through OnEnterLiveRoomFail.
        MainLogic.SendMsg(new GameMsg_C2S_EnterLiveRoom
        {
            m_nRoomID = roomId,
            m_nPhoneOS = (byte)GlobalFunc.GetPhoneOS()
        });
    }

	private void RequestServerRoom(int nPage)
    {
        MainLogic.SendMsg(new GameMsg_C2S_GetLiveRoomList
        {
            m_nPage = (byte)nPage
        });
    }

    void OnClickCreate()
    {
        if (mCreateUI != null)
        {
            mCreateUI.gameObject.SetActive(true);
        }
    }

    void OnClickBack()
    {
        BackToWorld();
    }

    void BackToWorld()
    {
        // Nothing changes, including the room list state, unless the current scene carries a
        // WorldScene.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene world = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (world != null)
            {
                // Clearing the init flag makes the next OnShowWnd rebuild the grid instead of
                // reshowing it.
                ResetRoomList();
                world.LeaveBuilding(UIID);
            }
        }
    }

    public void ResetRoomList()
    {
        if (m_RoomList != null)
        {
            m_RoomList.HasInit = false;
        }
    }

   /// <summary>
   /// Stores the mode the create panel reads, updates the mode display and clears any inputs typed
   /// for the previous mode.
   /// </summary>
   public void ChooseMode(CreateRoomType mode)
    {
        m_CurMode = mode;
        if (m_MatchApply != null)
        {
            m_MatchApply.ChooseMode(mode);
        }
        if (mCreateUI != null)
        {
            mCreateUI.ClearAll();
        }
    }
    void OnClickRefresh()
    {
        if (m_RoomList != null)
        {
            m_RoomList.RefreshCurrent();
        }
    }

    void OnClickJoinAudition()
    {
        // When the current line does not allow auditions, no request is sent; the OK button opens
        // the line-switch window instead.
        if (SwitchLineData.m_IsEnableAudition == false)
        {
            string contentString = SystemTips.GetTipsContent("LiveRoomNotInAuditionLine");
            TipsBoxControl.ShowOKTipsBox(contentString, OnSwitchLineCallBK);
            return;
        }
        MainLogic.SendMsg(new GameMsg_C2S_LiveRoomJoinAudition
        {
            m_nPhoneOS = (byte)GlobalFunc.GetPhoneOS()
        });
        // A failure reply closes this panel again through OnJoinAuditionFailCallBK.
        m_MatchWaitUI.gameObject.SetActive(true);
    }

    void OnSwitchLineCallBK()
    {
        UIMgr.ShowUISync(UIFlag.UI_SwitchLine, null);
    }

    void OnClickShowHot()
    {
        UIMgr.ShowUISync(UIFlag.UI_LiveRoomDancerHot, HotType.AllServer);
    
    }

    void OnClickShowAuditionScore()
    {
        UIMgr.ShowUISync(UIFlag.UI_LiveRoomAuditionScore, null);
    }
    public void RequestCancelMatch()
    {
        GameMsg_C2S_LiveRoomCancelAudition msg = new GameMsg_C2S_LiveRoomCancelAudition();
        MainLogic.SendMsg(msg);
    }

	/// <summary>
	/// Coroutine from lobby to match: it flags the match and shows stage loading, then runs
	/// CreateAllRoomPlayer and LoadMatch one step per frame, hiding loading after both.
	/// </summary>
	public IEnumerator LiveLobbyToMatch(byte[] stageInfo)
	{
		RoomData.HasInMatch = true;
		Loading_StageCtrl.ShowStageLoading(true);
		MediaPlayerControl.StopMusic();
		UIMgr.DestoryAllUI();
		
		// loading
		IEnumerator enumerator = RoomData.CreateAllRoomPlayer ();
		while (enumerator.MoveNext ()) {
			yield return null;
		}
		
		enumerator = UIMgr.LoadMatch (stageInfo);
		while (enumerator.MoveNext ()) {
			yield return null;
		}
		Loading_StageCtrl.ShowStageLoading(false);
	}
}
