/*
 * Drives the amusement-room window. On show, it hooks up chat refresh, photo capture and the
 * joystick, then fills the room labels and host-only controls from the shared AmusementData state.
 * Button clicks become client-to-server messages sent through MainLogic.SendMsg. Server replies
 * registered in Start come back to handlers that show tips or refresh the guest list, host
 * controls and device buttons. The window switches between a room layout and a device layout, and
 * SetDeviceInviteBtn and SetRequestCoupleBtn rebuild the device-side buttons from the scene item
 * the local player is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmusementUI_Control : UIWnd
{
    [SerializeField] ChatUI_HSCtrl chatUI_HSCtrl;
    [SerializeField] private Transform m_MediaPlayerDock;
	[SerializeField] private Transform m_MsgBoxDock;
    [SerializeField] private Transform m_PhotoCaptureDock;
    /// <summary>
    /// Cameras switched on and off together when the whole UI is hidden and while a photo is being
    /// taken.
    /// </summary>
    [SerializeField] private Camera[] m_UICameras;
	[SerializeField] private GameObject m_OnDeviceUI;
	[SerializeField] private GameObject m_OffDeviceUI;
	[SerializeField] private AmusementUI_Invite m_Invite;
	[SerializeField] private AmusementUI_ChangeInfo m_RoomInfo;
	[SerializeField] private AmusementUI_GuestList m_GuestList;
	[SerializeField] private AmusementUI_OptionList m_OptionList;
    [SerializeField] private PlayMakerFSM m_FSM;
	[SerializeField] private BoxCollider m_GuestBlock;
	[SerializeField] private UILabel m_GuestCount;
	[SerializeField] private UILabel m_RoomID;
	[SerializeField] private UILabel m_RoomName;
	[SerializeField] private UISprite m_RoomLock;
	[SerializeField] private UIImageButton m_RoomBtn;
	[SerializeField] private UIImageButton m_RoomInviteBtn;
	[SerializeField] private UILabel m_RoomInviteBtnLab;
	[SerializeField] private UIImageButton m_DeviceInviteBtn;
	[SerializeField] private UILabel m_DeviceInviteBtnLab;
	/// <summary>
	/// Label colour for an enabled invite button; every code path that disables an invite button
	/// resets its label to white instead.
	/// </summary>
	[SerializeField] private Color32 m_InviteBtnCor;
	[SerializeField] private Glob_FlyStateControl m_FlyStateCtrl;
	[SerializeField] private UIImageButton m_RequestCoupleBtn;
	[SerializeField] private UILabel m_RequestCoupleBtnLab;
	[SerializeField] private Color32 m_RequestCoupleBtnCor;
	[SerializeField] private UILabel m_CurrentLine;
	[SerializeField] private UIImageButton m_RequestOpenSelfTimeEggBtn;
	[SerializeField] private TimeEggBtn_Ctrl m_TimeEggCtrl;

	/// <summary>
	/// Current layout; OnClickInviteBtn reads it to choose between room invitations and device
	/// invitations.
	/// </summary>
	private enum UIType
	{
		None = 0,
		Room,
		Device,
	}

	private UIType m_CurUIType = UIType.None;
	/// <summary>
	/// Index of the next pose to request from the static pose table. Layout changes and stop
	/// requests reset it to 0.
	/// </summary>
	private int m_PoseIndex = 0;
	/// <summary>
	/// Set through ChangeDeviceInviteBtn and cleared when the local player's own stop-use action
	/// succeeds; while it is true, SetDeviceInviteBtn keeps the device invite button disabled.
	/// </summary>
	private bool m_ForbiddenInvite = false;

	private static AmusementUI_Control s_AmusementControl = null;
	/// <summary>
	/// Holds the live window: assigned in OnAwake and set back to null in OnDestroyWnd, so callers
	/// must expect null outside that span.
	/// </summary>
	public static AmusementUI_Control amusementcontrol {
		get{
			return s_AmusementControl;
		}
	}

	public override void OnAwake()
	{
		s_AmusementControl = this;
	}

	public override void OnDestroyWnd()
	{
		s_AmusementControl = null;
	}

	/// <summary>
	/// Chat lists are refreshed and the photo dock and joystick callback are attached before
	/// InitRoom, which docks the media player and message box via ChangeToRoomUI; the base call
	/// that shows the window comes last.
	/// </summary>
	public override void OnShowWnd( WndData wndData )
	{
		ShowScreenChatWindow();

        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback);

        JoystickControl.Singletion.AddMoveCallBack(OnJoystickMoved);

        InitRoom();

		base.OnShowWnd (wndData);
	}

	/// <summary>
	/// Undoes what OnShowWnd attached; if the joystick callback stayed registered, moving would
	/// keep sending stop-pose requests after the window is hidden.
	/// </summary>
	public override void OnHideWnd()
	{
		MediaPlayerControl.DettachMedia();

		MsgBoxUI_BoxCtrl.DettachMsgBox();

        PhotoCaptureControl.DettachPhotoCapture();

        JoystickControl.Singletion.CancelMoveCallBack(OnJoystickMoved);

		base.OnHideWnd();
	}

	/// <summary>
	/// The media player and message box are docked only in the room layout; ChangeToDeviceUI
	/// detaches them again.
	/// </summary>
	public void ChangeToRoomUI()
	{
		m_CurUIType = UIType.Room;
		m_PoseIndex = 0;
		
		MediaPlayerControl.AttachMedia(m_MediaPlayerDock);

		MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);

		m_OnDeviceUI.SetActive(false);
		m_OffDeviceUI.SetActive(true);
	}

	/// <summary>
	/// Only OnDeviceUI turns the device panel on; for any other behaviour type, both the device
	/// panel and the room panel stay hidden.
	/// </summary>
	public void ChangeToDeviceUI(BehaviourUIType behaviourUIType)
	{
		m_CurUIType = UIType.Device;
		m_PoseIndex = 0;

		MediaPlayerControl.DettachMedia();

		MsgBoxUI_BoxCtrl.DettachMsgBox();

		m_OffDeviceUI.SetActive(false);
		
		if( behaviourUIType == BehaviourUIType.OnDeviceUI )
		{
			m_OnDeviceUI.SetActive(true);
		}
		else if( behaviourUIType == BehaviourUIType.OneShotAniUI )
		{
			
		}
	}

	public void ChangeOnDeviceUI( bool show )
	{
		m_OnDeviceUI.SetActive(show);
	}

	/// <summary>
	/// Acts only when the affected item indices include the local player's item. For example, [4,
	/// 7] with m_MeItemIndex 7 stores the flag and refreshes the button, while [4] with 7 is
	/// ignored.
	/// </summary>
	public void ChangeDeviceInviteBtn( List<int> sceneItem, bool forbidden )
	{
		if( sceneItem.Contains( AmusementData.m_MeItemIndex ) )
		{
			m_ForbiddenInvite = forbidden;
			SetDeviceInviteBtn();
		}
	}
	
	/// <summary>
	/// Resets the pose cycle so the next action click starts from the first pose, then sends a
	/// stop-pose action that carries no extra fields.
	/// </summary>
	public void RequestStopPose()
	{
		m_PoseIndex = 0;

		AmusementActionParam_StopPose param = new AmusementActionParam_StopPose();
		GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction
		{
			m_ActionType     =   param.ActionType,
			m_Param          =   param,
		};
		MainLogic.SendMsg( msg );	
	}

	/// <summary>
	/// The action type written into the generic action message comes from the param object itself,
	/// so the same message class carries poses, invites and egg actions.
	/// </summary>
	public void RequestInviteDevice( uint roleID )
	{
		AmusementActionParam_Invite param = new AmusementActionParam_Invite();
		param.m_RoleID = roleID;
		GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction
		{
			m_ActionType     =   param.ActionType,
			m_Param          =   param,
		};
		MainLogic.SendMsg( msg );
	}

	/// <summary>
	/// Room invitations use their own message type; the server answers through OnInvitePlayerSuc or
	/// OnInvitePlayerFail.
	/// </summary>
	public void RequestInvitePlayer( List<uint> inviteList )
	{
		GameMsg_C2S_InviteAmusementPlayer msg = new GameMsg_C2S_InviteAmusementPlayer
		{
			mInviteList     =   inviteList,
		};
		MainLogic.SendMsg( msg );
	}

	public void RequestChangeInfo( string newName, string newPwd )
	{	
		GameMsg_C2S_ChangeAmusementRoomInfo msg = new GameMsg_C2S_ChangeAmusementRoomInfo
		{
			m_NewName      =   newName,
			m_NewPwd       =   newPwd,
		};
		MainLogic.SendMsg( msg );	
	}

	public void RequestSetHost( uint roleID )
	{
		GameMsg_C2S_ChangeAmusementRoomHost msg = new GameMsg_C2S_ChangeAmusementRoomHost
		{
			m_NewHostID      =   roleID,
		};
		MainLogic.SendMsg( msg );	
	}
	
	public void RequestKickPlayer( uint roleID )
	{
		GameMsg_C2S_KickAmusementPlayer msg = new GameMsg_C2S_KickAmusementPlayer
		{
			m_RoleId      =   roleID,
		};
		MainLogic.SendMsg( msg );	
	}

	/// <summary>
	/// Each handler casts the incoming GameMsgBase to its matching reply type, so the id and the
	/// handler must stay paired. Some ids are raw numbers rather than GameMsgType names.
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor(7436, OnQuitRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_SetPlaygroundInfoNotify, OnRefreshRoomInfo);
		NetObserver.AddNetMsgProcessor(7439, OnChangeInfoFail);
		NetObserver.AddNetMsgProcessor(7441, OnKickPlayerFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyPlaygroundHost, OnRefreshRoomHost);
		NetObserver.AddNetMsgProcessor(7445, OnChangeHostFail);
		NetObserver.AddNetMsgProcessor(7448, OnInvitePlayerSuc);
		NetObserver.AddNetMsgProcessor(7449, OnInvitePlayerFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRoleJoinPlayground, OnPlayerEnter);
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_QuitAmusementPlayer, OnPlayerQuit);
		NetObserver.AddNetMsgProcessor(7455, OnDoActionFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_DoActionSuc, OnDoActionSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_PlaygroundEvent, OnAmusementEvent);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_CSNotifySumRoomLuckyPkgInfor, OnSyncRoleTimeEggInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ChangeRoleNameResult, OnChangeName);
		Messenger<bool>.AddListener("ShowAllUI", OnShowAllUI);
	}

    public override void OnDestroyEx()
    {
        Messenger<bool>.RemoveListener("ShowAllUI", OnShowAllUI);
        base.OnDestroyEx();
    }

    /// <summary>
    /// Hiding turns off the UI cameras and the collider of every UIButtonMessage in the scene, so
    /// nothing can be clicked, then asks AmusementData.DelayToShowUI to run with 3 seconds. Showing
    /// restores the cameras, the cursor and those colliders.
    /// </summary>
    private void OnShowAllUI(bool isShow)
	{
		foreach( Camera c in m_UICameras )
		{
			c.enabled = isShow;
		}

		if( !isShow )
		{
			UIButtonMessage[] uibtns = FindObjectsOfType(typeof(UIButtonMessage)) as UIButtonMessage[];
			foreach( UIButtonMessage btn in uibtns )
			{
				Collider collider = btn.GetComponent<Collider>();
				if(collider)
		    	{
					collider.enabled = false;
		    	}
			}

			StartCoroutine( AmusementData.DelayToShowUI(3.0f) );
		}
		else
		{
			Screen.showCursor = true;
			
			UIButtonMessage[] uibtns = FindObjectsOfType(typeof(UIButtonMessage)) as UIButtonMessage[];
			foreach( UIButtonMessage btn in uibtns )
			{
				Collider collider = btn.GetComponent<Collider>();
				if(collider)
		    	{
					collider.enabled = true;
		    	}
			}
		}

		SwitchingControl.HideSwitching();
	}

    /// <summary>
    /// Hides the scrolling announcement and every UI camera while a photo is taken;
    /// OnEndPhotoCallback turns both back on.
    /// </summary>
    void OnStartPhotoCallback() 
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        foreach (Camera c in m_UICameras)
        {
            c.enabled = false;
        }
    }

    void OnEndPhotoCallback() 
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        foreach (Camera c in m_UICameras)
        {
            c.enabled = true;
        }
    }

    /// <summary>
    /// If chatUI_HSCtrl is unassigned, the small and horn chat lists are simply not refreshed.
    /// </summary>
    void ShowScreenChatWindow()
    {
        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }

	/// <summary>
	/// Any joystick movement cancels auto-move and sends a stop-pose request, so walking interrupts
	/// a running pose.
	/// </summary>
	void OnJoystickMoved()
	{
		NewPlayer.MainPlayer.MovementMotor.StopAutoMove();

		RequestStopPose();
	}

	void InitRoom()
	{
		// Starts every showing in the room layout, with the invite, room-info and option panels
		// closed.
		ChangeToRoomUI();

		m_Invite.gameObject.SetActive(false);
		m_RoomInfo.gameObject.SetActive(false);
		m_OptionList.HideObject();

		if( AmusementData.m_HasPwd )
		{
			m_RoomLock.gameObject.SetActive(true);
		}
		else
		{
			m_RoomLock.gameObject.SetActive(false);
		}

        // In a room of type 2, m_IsHost is forced to false in the shared AmusementData before the
        // host controls are set. As a result the room button is hidden and room invites are
        // disabled, and every other reader of m_IsHost sees false as well.
        if (AmusementData.m_RoomType == 2)
        {
            AmusementData.m_IsHost = false;
        }
		if( AmusementData.m_IsHost )
		{
			m_RoomBtn.gameObject.SetActive(true);
			m_RoomInviteBtn.isEnabled = true;
			m_RoomInviteBtnLab.color = m_InviteBtnCor;
		}
		else
		{
			m_RoomBtn.gameObject.SetActive(false);
			m_RoomInviteBtn.isEnabled = false;
			m_RoomInviteBtnLab.color = Color.white;
		}

		if( m_FlyStateCtrl != null )
		{
			m_FlyStateCtrl.AttachFlyState();
		}

		// "D3" pads the id to at least three digits: 7 becomes "007", while 1234 stays "1234".
		m_RoomID.text = AmusementData.m_RoomId.ToString("D3");
		m_RoomName.text = AmusementData.m_RoomName.ToString();
		// Shows occupancy as guests over capacity, e.g. 3 guests in an 8-slot room gives "3/8".
		m_GuestCount.text =	AmusementData.m_GuestList.Count.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();

        m_CurrentLine.text = NewPlayer.MainPlayer.RoleAttr.CurLineName;

		// The time-egg control is shown only if some scene item has DeviceID 9, and Init runs only
		// in that case; the search stops at the first match.
		if( m_TimeEggCtrl != null )
		{
			bool attach = false;
			SceneItem[] AllSceneItem = FindSceneObjectsOfType(typeof(SceneItem)) as SceneItem[];
			for( int i = 0;i < AllSceneItem.Length; i++ )
			{
				if( AllSceneItem[i].DeviceID == 9 )
				{
					attach = true;
					break;
				}
			}

			m_TimeEggCtrl.gameObject.SetActive(attach);
			if( attach )
			{
				m_TimeEggCtrl.Init();
			}
		}
	}

	/// <summary>
	/// Resets the button to disabled with the invite-all text, then enables it only when the player
	/// is on a scene item, invites are not forbidden, InviteType is nonzero and no other player
	/// shares that item.
	/// </summary>
	void SetDeviceInviteBtn()
	{
		m_DeviceInviteBtn.isEnabled = false;
		m_DeviceInviteBtnLab.color = Color.white;
		m_DeviceInviteBtnLab.text = SystemTips.GetTipsContent("Amusement_InviteAll");

		SceneItem sceneitem = CSceneBehaviour.Current.GetSceneObjByIndex( AmusementData.m_MeItemIndex );
		if( sceneitem != null && !m_ForbiddenInvite && (int)sceneitem.InviteType != 0 ) 
		{
			List<uint> others = AmusementData.GetOtherPlayerOnItem( sceneitem.ItemIndex, AmusementData.m_MeInfo.m_RoleId );
			if( others.Count == 0 )
			{
				m_DeviceInviteBtn.isEnabled = true;
				m_DeviceInviteBtnLab.color = m_InviteBtnCor;

				string tipcontent = string.Empty;
				if( (int)sceneitem.InviteType == 1 )	// 	所有人
				{
					tipcontent = "Amusement_InviteAll";
				}
				else if( (int)sceneitem.InviteType == 2 )	//	同性
				{
					// For the same-sex case a boy gets the boy invite text and a girl gets the
					// girl text; the opposite-sex branch below swaps them.
					tipcontent = NewPlayer.MainPlayer.RoleAttr.IsBoy ? "Amusement_InviteBoy" : "Amusement_InviteGirl";
				}
				else if( (int)sceneitem.InviteType == 3 )	//   异性
				{
					tipcontent = NewPlayer.MainPlayer.RoleAttr.IsBoy ? "Amusement_InviteGirl" : "Amusement_InviteBoy";
				}

				// A DeviceID 9 item overrides the invite-type text. With no egg, the text is
				// create. An egg whose end time is zero or less gives open. An egg whose end time
				// is still positive disables the button again and keeps the create text.
				if( sceneitem.DeviceID == 9 )
				{
					tipcontent = "Amusement_CreateTimeEgg";
					TimeEggInfo egg = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
					if( egg != null )
					{
						if( egg.m_EndTime <= 0.0f )
						{
							tipcontent = "Amusement_OpenTimeEgg";
						}
						else
						{
							m_DeviceInviteBtn.isEnabled = false;
							m_DeviceInviteBtnLab.color = Color.white;
						}
					} 
				}

				m_DeviceInviteBtnLab.text = SystemTips.GetTipsContent( tipcontent );
			}
		}

	}

	/// <summary>
	/// The button is hidden unless the player's item runs PlayerExpressLoveOnDevice. When shown, it
	/// is enabled only if the player has no couple and at least one other player is on the same
	/// item.
	/// </summary>
	void SetRequestCoupleBtn()
	{
		m_RequestCoupleBtn.isEnabled = false;
		m_RequestCoupleBtnLab.color = Color.white;

		m_RequestCoupleBtn.gameObject.SetActive(false);
		
		SceneItem sceneitem = CSceneBehaviour.Current.GetSceneObjByIndex( AmusementData.m_MeItemIndex );
		if( sceneitem != null && sceneitem.SceneBehaviour.BehaviourID == BehaviourID.PlayerExpressLoveOnDevice )
		{
			m_RequestCoupleBtn.gameObject.SetActive(true);

			if( !CoupleData.m_HasCouple )
			{				
				List<uint> others = AmusementData.GetOtherPlayerOnItem( AmusementData.m_MeItemIndex, AmusementData.m_MeInfo.m_RoleId );
				if( others.Count > 0 )
				{
					m_RequestCoupleBtn.isEnabled = true;
					m_RequestCoupleBtnLab.color = m_RequestCoupleBtnCor;
				}
			}
		}

	}

	// 长按转向按键显示交互界面
	void OnClickArrowBtn()
	{
		SetDeviceInviteBtn();
		SetRequestCoupleBtn();
	}

	// 点击背包按钮交互界面
	void OnClickBagBtn()
	{
		UIMgr.ShowUISync( UIFlag.UI_ItemBag, UIID, UIID );
	}

	// 点击出售按钮交互界面
	void OnClickMallBtn()
	{
		UIMgr.ShowUISync( UIFlag.UI_Mall, UIID, UIID );
	}

	// 打开邀请界面
	void OnClickInviteBtn()
	{
		// The panel opens first; in the time-egg branches with an existing egg it is closed again
		// right away, because that case shows a tip or sends the invite directly.
		m_Invite.gameObject.SetActive(true);
		
		if( m_CurUIType == UIType.Room ) // 房间邀请
		{
			m_Invite.InitRoomInviteList();
		}
		else if( m_CurUIType == UIType.Device ) // 设备邀请
		{
			SceneItem sceneitem = CSceneBehaviour.Current.GetSceneObjByIndex( AmusementData.m_MeItemIndex );
			if( sceneitem != null )
			{
				if( sceneitem.DeviceID == 9 ) // 时间蛋展示界面
				{
					TimeEggInfo egg = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
					if( egg != null )
					{
						// If the egg's partner is not among the amusement players, a tip names
						// them, using the couple relation word when they match the current couple
						// id and the friend word otherwise. If the partner is present, the device
						// invite goes straight to them.
						NewPlayer couple = AmusementData.GetAmusementPlayerById( egg.m_CoupleRoleID );
						if( couple == null )
						{
                            m_Invite.gameObject.SetActive(false);
							string strRelation = SystemTips.GetTipsContent("TimeEggRelation_Friend");
							if( CoupleData.m_MyCoupleInfo.m_CoupleRoleId == egg.m_CoupleRoleID )
							{
								strRelation = SystemTips.GetTipsContent("TimeEggRelation_Couple");
							}
							string tips = SystemTips.GetTipsContent("TimeEgg_CoupleNoInRoom", string.Empty, strRelation, egg.m_CoupleRoleName);
							TipsBoxControl.ShowOKTipsBox(tips);
						}
						else
						{
                            m_Invite.gameObject.SetActive(false);
							RequestInviteDevice( egg.m_CoupleRoleID );
							TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_InviteOpenEggSuc"));
						}
					}
					else
					{
						// With no egg yet, the time-egg device falls back to its own invite list
						// instead of the invite-type lists below.
						m_Invite.InitDeviceInviteTimeEggList();
					}
				}
				else if( sceneitem.InviteType == 1 )
				{
					m_Invite.InitDeviceInviteAllList();
				}
				else if( sceneitem.InviteType == 2 )
				{
					m_Invite.InitDeviceInviteSameSexList();
				}
				else if( sceneitem.InviteType == 3 )
				{
					m_Invite.InitDeviceInviteDiffSexList();
				}
			}
		}
	}

	// 打开交配界面
	void OnClickCoupleBtn()
	{
		// The apply window is filled from the first other player found on the player's item; with
		// nobody else there, the click does nothing.
		List<uint> others = AmusementData.GetOtherPlayerOnItem( AmusementData.m_MeItemIndex, AmusementData.m_MeInfo.m_RoleId );
		if( others.Count > 0 )
		{
			AmusementPlayer Player = AmusementData.GetAmusementGuestById(others[0]);

			CoupleApplyData coupledata = new CoupleApplyData();
			coupledata.m_RoleId = Player.m_RoleId;
			coupledata.m_RoleName = Player.m_RoleName;
	        UIMgr.ShowUISync(UIFlag.UI_Couple_Apply, coupledata);
		}
	}

	// 打开调整房间界面
	void OnClickPasswordBtn()
	{
		m_RoomInfo.gameObject.SetActive(true);
		m_RoomInfo.InitChangeInfo();
	}

	// 执行动作
	void OnClickActionBtn()
	{
		// Ignored while the player is moving. Otherwise the current pose is sent and the index
		// advances with wrap-around. With 3 poses and index 2, pose 2 is sent and the index goes
		// to 3 and then wraps to 0. With 0 poses nothing is sent and the index stays 0.
		if( !NewPlayer.MainPlayer.MovementMotor.IsMoving )
		{
			if( m_PoseIndex >= 0 && m_PoseIndex < StaticData.AmusementMgr.GetAmusementPoseTotalCount() )
			{
				AmusementPoseData Pose = StaticData.AmusementMgr.GetAmusementPoseByIndex( m_PoseIndex );
				if( Pose != null )
				{
					AmusementActionParam_Pose param = new AmusementActionParam_Pose();
					param.m_PoseAniID = (byte)Pose.m_PoseID;
					GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction
					{
						m_ActionType     =   param.ActionType,
						m_Param          =   param,
					};
					MainLogic.SendMsg( msg );
				}
			}
			
			m_PoseIndex ++;
			if( m_PoseIndex >= StaticData.AmusementMgr.GetAmusementPoseTotalCount() )
			{
				m_PoseIndex = 0;
			}
		}
	}

	// 打开客人列表界面
	void OnClickGuestBtn()
	{
		// The guest count label is refreshed along with the list, since guests may have changed
		// since the window opened.
		m_GuestList.InitGuestList();

		m_GuestCount.text = 	AmusementData.m_GuestList.Count.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();
	}

	void OnClickGuestItem( GameObject go )
	{
		if( go != null )
		{
			AmusementUI_GuestItem GuestItem = go.GetComponent<AmusementUI_GuestItem>();
			// Clicking your own entry opens nothing; other guests get the option menu anchored at
			// their list item.
			if( GuestItem != null && GuestItem.m_GuestId != NewPlayer.MainPlayer.RoleAttr.RoleID )
			{
				// 可操作客人的菜单
				m_OptionList.ShowOptionList(GuestItem.transform, GuestItem.m_GuestInfo);
			}
		}
	}

	// 关闭客人列表和客人菜单
	void OnClickBlocking()
	{
        // Closing is handed to the PlayMaker FSM by firing its "OnClick" event.
        m_FSM.Fsm.Event("OnClick");
	}

    void OnBoardToShow()
    {
        // Runs only while the guest blocker is active, so the FSM event and menu hide fire only
        // when the guest list is open.
        if( m_GuestBlock.gameObject.activeSelf )
        {
            m_FSM.Fsm.Event("OnClick");
            m_OptionList.HideObject();
        }
    }
	
	// 离开房间
	void OnClickBackBtn()
	{
		string tips = SystemTips.GetTipsContent("Room_LeaveRoom");
		// DoLeaveRoom runs only if the player confirms; a refusal from the server comes back to
		// OnQuitRoomFail.
		TipsBoxControl.ShowYesNoTipsBox(tips, DoLeaveRoom);
	}
	
	void DoLeaveRoom()
	{
		GameMsg_C2S_QuitAmusementRoom msg = new GameMsg_C2S_QuitAmusementRoom();
		MainLogic.SendMsg( msg );
	}
	
	// 停止使用当前投放在Scene上面的物品，如相机，音乐盒等等
	void OnClickStopBtn()
	{
		if( CSceneBehaviour.Current != null )
		{
			// With RequireReceiver, Unity logs an error if no component on that object has a
			// RequestStopUseAmusementItem method.
			CSceneBehaviour.Current.gameObject.SendMessage("RequestStopUseAmusementItem", SendMessageOptions.RequireReceiver);
		}
	}

	/// <summary>
	/// The server sends a tips key; it is looked up in the tips table and shown in an OK box. The
	/// failure handlers below follow the same pattern.
	/// </summary>
	void OnQuitRoomFail( GameMsgBase msg )
	{
		GameMsg_S2C_QuitAmusementRoomFail Fail = (GameMsg_S2C_QuitAmusementRoomFail)msg;

		string tips = SystemTips.GetTipsContent( Fail.m_strError );
		TipsBoxControl.ShowOKTipsBox(tips);
	}

	void OnChangeInfoFail( GameMsgBase msg )
	{
		GameMsg_S2C_ChangeAmusementRoomInfoFail Fail = (GameMsg_S2C_ChangeAmusementRoomInfoFail)msg;

		string tips = SystemTips.GetTipsContent( Fail.m_strError );
		TipsBoxControl.ShowOKTipsBox(tips);
	}

	void OnKickPlayerFail( GameMsgBase msg )
	{
		GameMsg_S2C_KickAmusementPlayerFail Fail = (GameMsg_S2C_KickAmusementPlayerFail)msg;
		
		string tips = SystemTips.GetTipsContent( Fail.m_strError );
		TipsBoxControl.ShowOKTipsBox(tips);
	}

	void OnChangeHostFail( GameMsgBase msg )
	{
		GameMsg_S2C_ChangeAmusementRoomHostFail Fail = (GameMsg_S2C_ChangeAmusementRoomHostFail)msg;
		
		string tips = SystemTips.GetTipsContent( Fail.m_strError );
		TipsBoxControl.ShowOKTipsBox(tips);
	}

	void OnInvitePlayerSuc( GameMsgBase msg )
	{
		string tips = SystemTips.GetTipsContent( "Amusement_InviteSuc" );
		TipsBoxControl.ShowOKTipsBox(tips);
	}

	void OnInvitePlayerFail( GameMsgBase msg )
	{
		GameMsg_S2C_InviteAmusementPlayerFail Fail = (GameMsg_S2C_InviteAmusementPlayerFail)msg;

		string tips = SystemTips.GetTipsContent( Fail.m_strError );
		TipsBoxControl.ShowOKTipsBox(tips);
	}

	void OnDoActionFail( GameMsgBase msg )
	{
		GameMsg_S2C_DoAmusementActionFail Fail = (GameMsg_S2C_DoAmusementActionFail)msg;

		string tips = SystemTips.GetTipsContent( Fail.m_strError );
		TipsBoxControl.ShowOKTipsBox(tips);
	}

	/// <summary>
	/// Rebuilds the guest list and count from AmusementData, which already holds the newcomer when
	/// this runs.
	/// </summary>
	void OnPlayerEnter( GameMsgBase msg )
	{
		m_GuestList.InitGuestList();

		m_GuestCount.text = 	AmusementData.m_GuestList.Count.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();
	}

	/// <summary>
	/// If the departure made the local player host, host controls are turned on and a tip is shown.
	/// The device buttons are rebuilt too, since the leaving player may have shared the player's
	/// item.
	/// </summary>
	void OnPlayerQuit( GameMsgBase msg )
	{
		GameMsg_S2C_QuitAmusementPlayer PlayerQuit = (GameMsg_S2C_QuitAmusementPlayer)msg;

		// 如果房间是自己房间
		if( PlayerQuit.m_NewHostId == AmusementData.m_MeInfo.m_RoleId )	
		{
			m_RoomBtn.gameObject.SetActive(true);
			m_RoomInviteBtn.isEnabled = true;
			m_RoomInviteBtnLab.color = m_InviteBtnCor;

			// 提示成为房间主人
			string tips = SystemTips.GetTipsContent("Room_BeHost");
			TipsBoxControl.ShowOKTipsBox(tips);
		}

		m_GuestList.InitGuestList();

		m_GuestCount.text = 	AmusementData.m_GuestList.Count.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();

		SetDeviceInviteBtn();
		SetRequestCoupleBtn();
	}

	/// <summary>
	/// Reads the updated password flag, id and name from AmusementData rather than from the
	/// message.
	/// </summary>
	void OnRefreshRoomInfo( GameMsgBase msg )
	{
		if( AmusementData.m_HasPwd )
		{
			m_RoomLock.gameObject.SetActive(true);
		}
		else
		{
			m_RoomLock.gameObject.SetActive(false);
		}

		m_RoomID.text = AmusementData.m_RoomId.ToString("D3");
		m_RoomName.text = AmusementData.m_RoomName.ToString();
	}

	/// <summary>
	/// Relies on AmusementData.m_IsHost already reflecting the new host; only becoming host shows a
	/// tip.
	/// </summary>
	void OnRefreshRoomHost( GameMsgBase msg )
	{
		if( AmusementData.m_IsHost )
		{
			m_RoomBtn.gameObject.SetActive(true);
			m_RoomInviteBtn.isEnabled = true;
			m_RoomInviteBtnLab.color = m_InviteBtnCor;

			// 提示成为房间主人
			string tips = SystemTips.GetTipsContent("Room_BeHost");
			TipsBoxControl.ShowOKTipsBox(tips);
		}
		else
		{
			m_RoomBtn.gameObject.SetActive(false);
			m_RoomInviteBtn.isEnabled = false;
			m_RoomInviteBtnLab.color = Color.white;
		}
	}

	void OnDoActionSuc( GameMsgBase msg )
	{
		GameMsg_S2C_DoAmusementActionSuc Suc = (GameMsg_S2C_DoAmusementActionSuc)msg;
		// Action type 1 carries a use-item param and is handled only when it concerns the local
		// player's item.
		if( Suc.m_ActionType == 1 )
		{
			AmusementActionParam_UseItem param = (AmusementActionParam_UseItem)Suc.m_Param;
			if( param.m_ItemIndex == AmusementData.m_MeItemIndex )	// 在设备上执行的动作
			{
				SetDeviceInviteBtn();				
				SetRequestCoupleBtn();

				// 协商方
				bool inviteSide = param.m_bIsInviter;
				// m_bIsInviter describes param.m_RoleID, so it is flipped when that role is
				// someone else. If role 5 is the inviter and the local player is 6, the local side
				// is the invitee.
				if( NewPlayer.MainPlayer.RoleAttr.RoleID != param.m_RoleID )
				{
					inviteSide = !inviteSide;
				}
				SetTimeEgg( inviteSide );
			}
		}
		else if( Suc.m_ActionType == 2 )
		{
			SetDeviceInviteBtn();
			SetRequestCoupleBtn();

			// Type 2 carries a stop-use param; the forbidden-invite flag is cleared only when the
			// local player is the one who stopped.
			AmusementActionParam_StopUseItem param = (AmusementActionParam_StopUseItem)Suc.m_Param;
			if( param.m_RoleID == NewPlayer.MainPlayer.RoleAttr.RoleID )
			{
				m_ForbiddenInvite = false;
			}
		}
		else if( Suc.m_ActionType == 5 )
		{
			// Type 5 carries a response param; only a refusal shows a tip.
			AmusementActionParam_Response param = (AmusementActionParam_Response)Suc.m_Param;
			if( !param.m_Accept )
			{
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_InviteeDeviceRefuse"));
			}
		}
	}

	void SetTimeEgg( bool isInviter )
	{
		// Both the invite panel and the open-alone button are hidden first, so each branch below
		// only turns on what it needs.
		m_Invite.gameObject.SetActive(false);
		m_RequestOpenSelfTimeEggBtn.gameObject.SetActive(false);

		SceneItem sceneitem = CSceneBehaviour.Current.GetSceneObjByIndex( AmusementData.m_MeItemIndex );
		if( sceneitem != null && sceneitem.DeviceID == 9 )
		{
			TimeEggInfo egg = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
			List<uint> others = AmusementData.GetOtherPlayerOnItem( sceneitem.ItemIndex, AmusementData.m_MeInfo.m_RoleId );
			// When alone on the egg device, an existing egg shows the open-alone button, and no
			// egg shows the cost tip to the inviter. With others present and no egg, the egg
			// settings window opens for the first other player.
			if( others.Count == 0 )
			{
				if( egg != null )
				{
					m_RequestOpenSelfTimeEggBtn.gameObject.SetActive(true);
				}
				else 
				{
					if( isInviter )
					{
						List<RewardItemElem> costitemlist = TimeEggData.GetCostList();
						string strAll = string.Empty;
						string strCostGap = SystemTips.GetTipsContent("TimeEgg_CostGap");
						string strCostOne = string.Empty;
						int index = 0;
						// Items missing from the item table are skipped, and index counts only the
						// listed ones, so the gap string goes only between listed entries. If the
						// first of two items is missing, the text has no leading gap.
						for( int i=0;i<costitemlist.Count;i++ )
						{
							CItemInfo ItemInfo = StaticData.ItemDataMgr.GetByID(costitemlist[i].m_nItemID);
							if( ItemInfo != null )
							{
								strCostOne = SystemTips.GetTipsContent("TimeEgg_CostItemCount", string.Empty, costitemlist[i].m_nCount.ToString(), ItemInfo.m_strName);
								if( index != 0 )
								{
									strAll += strCostGap;
								}
								
								strAll += strCostOne;
								index ++;
							}
						}

						if( index > 0 )
						{
							string tips = SystemTips.GetTipsContent("TimeEgg_CostItemTips", string.Empty, strAll);
							TipsBoxControl.ShowOKTipsBox(tips);
						}
						else
						{
							// When no cost item could be listed, a general usage tip is shown
							// instead.
							TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_UseTimeEggTips"));
						}
					}
				}
			}
			else
			{
				if( egg == null )
				{
					EggParam param = new EggParam();
					param.m_nRoleID = others[0];
					param.m_bIsInviter = isInviter;

					AmusementPlayer amuPlayer = AmusementData.GetAmusementGuestById(param.m_nRoleID);
					if( amuPlayer != null )
					{
						param.m_CoupleName = amuPlayer.m_RoleName;
						param.m_CoupleSex = (Sex_Type)amuPlayer.m_RoleSex;
					}
					UIMgr.ShowUISync(UIFlag.UI_TimeEggSetting, param);
				}
			}
		}
	}

	void OnAmusementEvent( GameMsgBase msg )
	{
		GameMsg_S2C_AmusementEventNotic Suc = (GameMsg_S2C_AmusementEventNotic)msg;

		// Event 1 closes the invite panel only when the player is on an item whose DeviceID is 1.
		if( Suc.m_EventID == 1 )
		{
			SceneItem sceneitem = CSceneBehaviour.Current.GetSceneObjByIndex( AmusementData.m_MeItemIndex );
			if( sceneitem != null && sceneitem.DeviceID == 1 )
			{
				// 清除界面
				m_Invite.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// After time-egg data syncs, the egg control and both device buttons are rebuilt, since their
	/// state depends on that data.
	/// </summary>
	void OnSyncRoleTimeEggInfo( GameMsgBase msg )
	{
		if( m_TimeEggCtrl != null )
		{
			m_TimeEggCtrl.Init();
		}

		SetDeviceInviteBtn();
		SetRequestCoupleBtn();
	}
 
	void OnClickOpenEggAloneBtn()
	{
		TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("TimeEgg_OpenEggAlone"), OpegEggAloneBk);
	}

	/// <summary>
	/// Runs only after the yes answer, and sends the open-egg request through the same generic
	/// action message as poses and invites.
	/// </summary>
	void OpegEggAloneBk()
	{
		GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction();
		AmusementActionParam_OpenTimeEgg param = new AmusementActionParam_OpenTimeEgg();
		param.m_bOpenType = 2;
		msg.m_ActionType = param.ActionType;
		msg.m_Param = param;
		MainLogic.SendMsg(msg);
	}

	//联机改名成功
	void OnChangeName( GameMsgBase msg )
	{
		// The guest list is rebuilt so the changed name is shown.
		m_GuestList.InitGuestList();
	}
}
