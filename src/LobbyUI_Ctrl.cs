/*
 * Runs the lobby window. On show it sets up the player's role camera, the room list, and the chat,
 * media and message-box docks, and sends an enter-lobby message unless the create-room guide step
 * is active. On hide it undoes these and sends an exit message. Mode and waiting toggles update
 * shared filter fields and rebuild the room list. Each room-list unit asks for its page through
 * RequestSearch, and the SC_SEARCH_ROOM reply is passed back to that unit. Child dialogs call back
 * into this window to send create, enter, match and cancel requests.
 */
using System.Collections;
using UnityEngine;

public class LobbyUI_Ctrl : UIWnd 
{
	[SerializeField] private LobbyUI_DRoomList	m_RoomList			= null;
	[SerializeField] private LobbyUI_DCreateRoom m_CreateRoomUI		= null;
	[SerializeField] private LobbyUI_DRoomPwd	m_RoomPwdUI			= null;
    [SerializeField] private LobbyUI_DMatchApply m_MatchApplyUI		= null;
    [SerializeField] private LobbyUI_DMatchWait m_MatchWaitUI		= null;
    [SerializeField] private LobbyUI_DFindRoom m_FindRoomUI			= null;
	[SerializeField] private Transform		    m_RoleTL			= null;
	[SerializeField] private Transform		    m_RoleBR			= null;
	[SerializeField] private Camera			    m_MainCamera		= null;
	[SerializeField] private UILabel		    m_PageLabel			= null;
	[SerializeField] private UILabel		    m_ModeLabel			= null;
	[SerializeField] private ChatUI_HSCtrl		chatUI_HSCtrl		= null;
	[SerializeField] private Transform		    m_MediaPlayerDock	= null;
	[SerializeField] private Transform		    m_CreateRoomTL		= null;
	[SerializeField] private Transform		    m_CreateRoomBR		= null;
	[SerializeField] private PlayerScrutinizeControl m_ScrutinizeControl = null;
	[SerializeField] private Transform                m_MsgBoxDock      = null;
	[SerializeField] private UILabel                  m_lblCurrentLine  = null;

	/// <summary>
	/// Set in OnAwake and cleared in OnDestroyWnd, so lobbycontrol is null whenever no lobby window
	/// exists.
	/// </summary>
	private static LobbyUI_Ctrl s_LobbyControl = null;
	public static LobbyUI_Ctrl lobbycontrol 
	{
		get { return s_LobbyControl; }
	}
	
	private NewPlayer				m_MainPlayer		= null;

	private int						m_PageCount			= 2;

    /// <summary>
    /// The room-list unit waiting for a SC_SEARCH_ROOM reply. Replies that arrive while this is
    /// null are dropped, which is how DestorySearch and ReloadPage cancel stale requests.
    /// </summary>
    private LobbyUI_DRoomUnit       m_RequestRoomUnit   = null;
	private bool					m_BSpectator		= false;
	private bool					m_BInWaiting		= false;
	/// <summary>
	/// Both ready flags start true and are set true by the filter handlers. RequestServerRoom waits
	/// until both are true before it sends anything.
	/// </summary>
	private bool					m_BModeReady		= true;
	private bool					m_BStateReady		= true;
    /// <summary>
    /// Stays false until the first room-list request goes out, so filter changes made before then
    /// do not rebuild the list.
    /// </summary>
    private bool                    m_BSearchReady      = false;
	private SongMode				m_CurSongMode		= SongMode.None;

	public bool			IsSpectator		{ get { return m_BSpectator; } }

	public override void OnAwake() {
		s_LobbyControl = this;
	}

	public override void OnDestroyWnd() {
		s_LobbyControl = null;
	}
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.SC_SEARCH_ROOM, OnSearchResponse);
		NetObserver.AddNetMsgProcessor(GameMsgType.SC_CREATE_ROOM_FAIL, OnCreateRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.SC_ENTERROOM_FAIL, OnEnterRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.SC_ROOM_REQUIREPWD, OnRoomRequirePwd);
	}
	public override void OnShowWnd(WndData wndData) 
	{
		// Every child dialog starts hidden, so a dialog left open when the window was last hidden
		// does not reappear.
		m_CreateRoomUI.gameObject.SetActive(false);
		m_RoomPwdUI.gameObject.SetActive(false);
		m_MatchApplyUI.gameObject.SetActive(false);
		m_MatchWaitUI.gameObject.SetActive(false);
		m_FindRoomUI.gameObject.SetActive(false);
		
        // The list is rebuilt only on first show or after ResetRoomList has cleared HasInit.
        // Otherwise the existing pages are shown again.
        if (!m_RoomList.HasInit)
        {
            m_RoomList.ReinitList(m_PageCount);
        }
        else
        {
            m_RoomList.ShowList();
        }
		
		ShowPlayer();
		ShowScreenChatWindow();
		_InitWnd();
		MediaPlayerControl.AttachMedia(m_MediaPlayerDock);
		MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
		
		//增加引导
		if (MainLogic.ProcGuideStep == ProcGuide.Lobby_ToCreateRoom)
        {
            // The create button's corner markers are projected to screen space to frame the guide
            // bubble. No enter-lobby message is sent in this branch.
            Vector3 TL = m_MainCamera.WorldToScreenPoint(m_CreateRoomTL.position);
            Vector3 BR = m_MainCamera.WorldToScreenPoint(m_CreateRoomBR.position);
            string sString = SystemTips.GetTipsContent("ProcGuide_ToCreateRoom");
            ProcGuideControl.ShowGuide(TL, BR, BubblePos.TL, sString);
        }
        else
        {
			//进入大厅
			EnterLobby();
        }
		
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
	{
        HidePlayer();
		MediaPlayerControl.DettachMedia();
		MsgBoxUI_BoxCtrl.DettachMsgBox();
		
		if (MainLogic.ProcGuideStep != ProcGuide.None)
        {
            ProcGuideControl.HideGuide();
        }
		
		//离开大厅
		ExitLobby();
		
        base.OnHideWnd();
    }
	
	private void EnterLobby()
	{
		GameMsg_C2S_EnterLobby netMsg = new GameMsg_C2S_EnterLobby();
		MainLogic.SendMsg(netMsg);
	}
	
	private void ExitLobby()
	{
		GameMsg_C2S_ExitLobby netMsg = new GameMsg_C2S_ExitLobby();
		MainLogic.SendMsg(netMsg);
	}	

	/// <summary>
	/// Leaves the lobby building through the current scene's WorldScene. It does nothing when there
	/// is no current scene or the scene has no WorldScene, and ClickWorldBtn behaves the same way.
	/// </summary>
	void OnBackBtnClick(GameObject obj)
	{
		if ( CSceneBehaviour.Current != null )
		{
			WorldScene WS =  CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if ( WS != null )
			{
				WS.LeaveBuilding(this.UIID);
			}
		}
	}
	
	void OnRefreshClick(GameObject obj)
	{
		if ( m_RoomList != null )
		{
			m_RoomList.RefreshCurrent();
		}
	}

    void OnSpectatorChecked(bool Checked)
    {
		m_BSpectator = Checked ? true : false;
    }

    /// <summary>
    /// Marks the state filter ready, stores the waiting-only choice and rebuilds the list.
    /// RequestServerRoom sends m_bAll as the inverse of this flag.
    /// </summary>
    void OnInWaitingChecked(bool Checked)
	{
		m_BStateReady = true;
		
		m_BInWaiting = Checked ? true : false;
		
		ReloadPage();
    }
	
	/// <summary>
	/// Each mode handler acts only on a true call, so an unchecked notification leaves the filter
	/// unchanged. A checked call stores the mode, rebuilds the list and updates the mode label.
	/// LobbyUI_DFindRoom calls these handlers with true to apply a mode.
	/// </summary>
	public void OnAllRoomChecked(bool Checked)
	{
		if ( Checked ) 
		{
			m_BModeReady = true;
			
			m_CurSongMode = SongMode.None;
			
			ReloadPage();
			
			m_ModeLabel.text = SystemTips.GetTipsContent("All_AllMode");
		}
	}

    public void OnTaikoModeChecked(bool Checked)
    {
		if ( Checked ) 
		{
			m_BModeReady = true;
			
			m_CurSongMode = SongMode.Taiko;
			
			ReloadPage();
			
			m_ModeLabel.text = SystemTips.GetTipsContent("All_TaikoMode");
		}
    }

    public void OnTraditionModeChecked(bool Checked)
    {
		if ( Checked ) 
		{
			m_BModeReady = true;
			
			m_CurSongMode = SongMode.Tradition;
			
			ReloadPage();
			
			m_ModeLabel.text = SystemTips.GetTipsContent("All_TraditionMode");
		}
    }

    public void OnOsuMideChecked(bool Checked)
    {
		if ( Checked )
		{
			m_BModeReady = true;
			
			m_CurSongMode = SongMode.Osu;
			
			ReloadPage();
			
			m_ModeLabel.text = SystemTips.GetTipsContent("All_OsuMode");
		}		
    }

    public void OnRhythmModeChecked(bool Checked)
    {
		if ( Checked )
		{
			m_BModeReady = true;
			
			m_CurSongMode = SongMode.Rhythm;
			
			ReloadPage();
			
			m_ModeLabel.text = SystemTips.GetTipsContent("All_RhythmMode");
		}		
    }

    public void OnHeartBeatModeChecked(bool Checked)
    {
        if (Checked)
        {
            m_BModeReady = true;

            m_CurSongMode = SongMode.HeartBeat;

            ReloadPage();

            m_ModeLabel.text = SystemTips.GetTipsContent("All_HeartBeatMode");
        }
    }
	
	public void OnFindRoomById(uint roomId)
	{
		RequestTryEnterRoom(roomId);		
	}

    /// <summary>
    /// Joins as audience when the spectator toggle is on. SC_ROOM_REQUIREPWD and SC_ENTERROOM_FAIL
    /// replies are handled by OnRoomRequirePwd and OnEnterRoomFail.
    /// </summary>
    public void RequestTryEnterRoom(uint roomId)
    {
        GameMsg_C2S_TryEnterRoom netMsg = new GameMsg_C2S_TryEnterRoom()
        {
            m_nRoomID		= roomId,
            m_bAudience		= m_BSpectator,
            m_nPhoneOS      = (byte)GlobalFunc.GetPhoneOS()
        };
        MainLogic.SendMsg(netMsg);
    }

    /// <summary>
    /// Has no effect until a first search has been sent. After that it drops the pending unit, so a
    /// reply to the old filter is ignored, and rebuilds the list with the current filter.
    /// </summary>
    private void ReloadPage()
    {
        if (m_RoomList != null && m_BSearchReady == true)
        {
            m_RequestRoomUnit = null;
            m_RoomList.ReinitList(m_PageCount);
        }
    }

	private void ShowPlayer()
	{
        m_MainPlayer = NewPlayer.MainPlayer;
        if (m_MainPlayer != null)
        {
            m_MainPlayer.CreateUIRoleCamera(m_RoleTL.position,m_RoleBR.position, m_MainCamera);
            m_ScrutinizeControl.TargetPlayer = m_MainPlayer;
        }	
	}

	private void HidePlayer()
	{
        if (m_MainPlayer != null)
        {
            m_MainPlayer.DestroyUIRoleCamera();
            m_MainPlayer = null;
        }
	}
    /// <summary>
    /// Fills the unit that asked and writes the page label, with six rooms per page and the page
    /// number shown one-based. For 13 rooms, 13 % 6 = 1, so 13 / 6 + 1 = 3 pages. For 0 rooms the
    /// page count is raised to 1, so the label never shows zero pages.
    /// </summary>
    private void OnSearchResponse(GameMsgBase msg)
    {
        if (m_RequestRoomUnit != null)
        {
            GameMsg_S2C_GetRoomListRes RespondMsg = (GameMsg_S2C_GetRoomListRes)msg;
            StartCoroutine(m_RequestRoomUnit.InitRooms(RespondMsg.m_nCurPage, RespondMsg.m_nTotalCount, RespondMsg.m_RoomInfoList));

            int iTotalNum = RespondMsg.m_nTotalCount;
            int iTotalPage = iTotalNum % 6 == 0 ? iTotalNum / 6 : iTotalNum / 6 + 1;
            if (iTotalPage == 0) iTotalPage++;
            m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", string.Empty, (RespondMsg.m_nCurPage + 1) + string.Empty, iTotalPage + string.Empty);
        }
    }

    private void OnCreateRoomFail(GameMsgBase msg)
	{
		GameMsg_S2C_CreateRoomFail RespondMsg = (GameMsg_S2C_CreateRoomFail)msg;
        
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(RespondMsg.m_strError), null);		
	}
	
	private void OnEnterRoomFail(GameMsgBase msg)
	{
		GameMsg_S2C_EnterRoomFail RespondMsg = (GameMsg_S2C_EnterRoomFail)msg;
        
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(RespondMsg.m_strError), null);		
	}

    void OnMatchBtnClick(GameObject obj)
    {
		m_MatchApplyUI.gameObject.SetActive(true);
		m_MatchApplyUI.PrepareMatchApply();
    }

	private void OnRoomRequirePwd(GameMsgBase msg)
	{
		m_RoomPwdUI.gameObject.SetActive(true);
		
		GameMsg_S2C_RoomRequriePwd RespondMsg = (GameMsg_S2C_RoomRequriePwd)msg;
        
		m_RoomPwdUI.Prepare(RespondMsg.m_nRoomID);
	}
	
	/// <summary>
	/// Clears the pending unit whichever unit is passed, so any reply still on its way is dropped.
	/// </summary>
	public void DestorySearch(LobbyUI_DRoomUnit roomUnit)
	{
		m_RequestRoomUnit = null;
	}

    /// <summary>
    /// The unit is recorded as the reply target before the coroutine starts. A later call replaces
    /// it, so only the latest unit receives the reply.
    /// </summary>
    public void RequestSearch(LobbyUI_DRoomUnit roomUnit)
    {
        m_RequestRoomUnit = roomUnit;
        StartCoroutine(RequestServerRoom(roomUnit.RoomPage));
    }

    /// <summary>
    /// Polls once per frame until both filter flags are true, then marks searching as started and
    /// sends the request, with mode and page sent as single bytes.
    /// </summary>
    private IEnumerator RequestServerRoom(int nPage)
    {
        while (!m_BModeReady || !m_BStateReady) yield return null;
        m_BSearchReady = true;

        MainLogic.SendMsg(new GameMsg_C2S_GetRoomList()
        {
            m_bAll = !m_BInWaiting,
            m_nMode = (byte)m_CurSongMode,
            m_nPage = (byte)nPage
        });
    }

	/// <summary>
	/// Opens the wait panel labelled with the mode name the apply dialog currently holds, then logs
	/// an analytics event.
	/// </summary>
	public void RequestApplyMatch(SongMode mode)
	{
		GameMsg_C2S_ApplyMatch applyMatch = new GameMsg_C2S_ApplyMatch();
		applyMatch.m_nMode		= (byte)mode;
		applyMatch.m_nPhoneOS   = (byte)GlobalFunc.GetPhoneOS();	
		MainLogic.SendMsg(applyMatch);
		
		m_MatchWaitUI.gameObject.SetActive(true);
		m_MatchWaitUI.SetChoosedMode(m_MatchApplyUI.ModeName);

		MobclickAgent.onEvent("ApplyAutoRoom");
	}

    /// <summary>
    /// The guide step advances before the dialog is activated because the dialog's OnEnable checks
    /// for Lobby_ToConfirmRoom to show the next bubble. Reversing the order would skip that bubble.
    /// </summary>
    void OnCreateBtnClick(GameObject Obj)
    {		
	    if (MainLogic.ProcGuideStep == ProcGuide.Lobby_ToCreateRoom)
        {
            MainLogic.ProcGuideStep = ProcGuide.Lobby_ToConfirmRoom;
            MainLogic.ReportProcGuideStep();
        }
        m_CreateRoomUI.gameObject.SetActive(true);
		m_CreateRoomUI.PrepareCreate();
    }

    void OnFindRoomBtnClick(GameObject Obj)
    {
		m_FindRoomUI.gameObject.SetActive(true);
		m_FindRoomUI.PrepareCreate();
    }
	
	public void RequestCancelMatch()
	{
		GameMsg_C2S_CancelMatch cancelMatch = new GameMsg_C2S_CancelMatch();
		MainLogic.SendMsg(cancelMatch);
	}
	
	public IEnumerator LobbyToMatch(byte[] stageInfo)
	{
		RoomData.HasInMatch = true;
		Loading_StageCtrl.ShowStageLoading(true);
		MediaPlayerControl.StopMusic();
		
		HidePlayer();
		
		//销毁所有UI
		UIMgr.DestoryAllUI();

        // The inner enumerators are stepped by hand. Each MoveNext waits exactly one frame and
        // whatever they yield is discarded, so player creation finishes before the stage load
        // begins.
        IEnumerator itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = UIMgr.LoadMatch(stageInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }

        Loading_StageCtrl.ShowStageLoading(false);
	}

	void ClickWorldBtn()
	{
		if ( CSceneBehaviour.Current != null )
		{
			WorldScene WS =  CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if ( WS != null )
			{
				WS.LeaveBuilding(this.UIID);
			}
		}
	}

	void ClickMallBtn()
	{
		if (CSceneBehaviour.Current != null)
		{
			WorldScene ws = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (ws != null)
            {
				var switchInfo = new SwitchInfo(UIFlag.UI_Lobby, UIFlag.UI_Mall);
				ws.SwitchBuilding(switchInfo);
            }
		}
	}
	
	/// <summary>
	/// Makes the next OnShowWnd rebuild the room list instead of reshowing the old pages.
	/// </summary>
	public void ResetRoomList()
	{
		m_RoomList.HasInit = false;
	}
	
	private void ShowScreenChatWindow()
	{
	    if (chatUI_HSCtrl != null)
	    {
	        chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
	    }	    
	}

	private void _InitWnd() 
	{
		//当前线路
		var player = NewPlayer.MainPlayer;

		m_lblCurrentLine.text = player.RoleAttr.CurLineName;
	}
}
