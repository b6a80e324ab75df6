/*
 * Drives the room screen. It copies the shared RoomData state into the room panels and into the
 * RoomScene seat visuals, sends the player's room requests to the server, and reacts to the
 * server's replies. Start binds one handler to each listed server message type. Most success
 * handlers reread RoomData and refresh the matching panel or seats. Most failure handlers turn the
 * reply's error key into text and show it in an OK tip box. OnAwake publishes the instance through
 * the static roomcontrol accessor and OnDestroyWnd clears it. OnShowWnd builds the whole view and
 * enters the zone, and OnHideWnd detaches the shared widgets that OnShowWnd attached.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 房间主界面控制器
/// </summary>
public class RoomUI_Control : UIWnd 
{
	#region 序列化字段

	[SerializeField] private RoomUI_RoomInfomation		m_RoomInfo;			// 房间信息面板

	[SerializeField] private RoomUI_StageInfomation		m_StageInfo;		// 舞台信息

	[SerializeField] private RoomUI_StartAreaControl	m_StartArea;		// 开始按钮区域

	[SerializeField] private RoomUI_RoomInfomationSet	m_RoomInfoSet;		// 房间设置

	[SerializeField] private RoomUI_Invite				m_Invite;			// 邀请菜单

	[SerializeField] private RoomUI_PlayerAction		m_ActUI;			// 玩家操作菜单

	[SerializeField] private RoomUI_TeamSelect			m_TeamSelectUI;		// 组队模式选择面板

	/// <summary>
	/// Seat anchors hold the dancer seats 0–3 first and the audience seats after them, because
	/// OnPlayerClick adds 4 to an audience position before indexing. InitPlayerPos moves them to
	/// given screen positions.
	/// </summary>
	[SerializeField] private RoomUI_PlayerPosition[]	m_PlayerPos;		// 房间内玩家定位

	[SerializeField] private Camera						m_MainCamera;		// 相机

	[SerializeField] private ChatUI_HSCtrl				chatUI_HSCtrl;		// 聊天屏幕显示控制

	[SerializeField] private Transform					m_MediaPlayerDock;	// 播放MV的DOCK处

	[SerializeField] private Transform					m_EnterMallTL;		// 指向进入商店的引导框左上

	[SerializeField] private Transform					m_EnterMallBR;		// 指向进入商店的引导框右下

	[SerializeField] private Transform					m_StartDanceTL;		// 指向开始跳舞的引导框左上

	[SerializeField] private Transform					m_StartDanceBR;		// 指向开始跳舞的引导框右下

	[SerializeField] private Transform					m_MusicBubbleDock;	// 选歌气泡框依附点

	[SerializeField] private Transform					m_MsgBoxDock;		// 消息盒子依附点

	[SerializeField] private Transform					m_PhotoCaptureDock;	// 拍照控制器依附点

	[SerializeField] private AudioClip					m_audioVIPEnterRoom;// 贵宾进入房间提示
	
	[SerializeField] private Glob_FlyStateControl		m_FlyStateCtrl;		// 飞行状态的控制脚本
	#endregion
	
	/// <summary>
	/// Created at runtime in Start instead of being serialized. PlayVIPSound plays the VIP entry
	/// clip through it, so it stays null until Start has run.
	/// </summary>
	private AudioSource												m_audioSourceRoom;	// 房间音效

	/// <summary>
	/// 房间控制器
	/// </summary>
	private static RoomUI_Control	s_RoomControl = null;
	/// <summary>
	/// Returns the instance that last ran OnAwake. It is null before any OnAwake and after
	/// OnDestroyWnd.
	/// </summary>
	public static RoomUI_Control roomcontrol 
	{
		get
		{
			return s_RoomControl;
		}
		
	}
	
	/// <summary>
	/// 启动
	/// </summary>
	void Start() 
	{ 
		// Added with HideAndDontSave, so the component is neither shown in the hierarchy nor saved
		// with the scene.
		m_audioSourceRoom = gameObject.AddComponent<AudioSource>();
		m_audioSourceRoom.hideFlags = HideFlags.HideAndDontSave;

		// Each registration binds a server message type to a handler on this instance. The
		// handlers cast msg straight to the matching message class, so each type must stay paired
		// with its own handler.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitRoomFail, OnQuitRoomFail);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartRoomFail, OnStartRoomFail);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterPlayer, OnPlayerEnterRoom);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitPlayer, OnPlayerQuitRoom);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomInfoSuc, OnChangeRoomInfoSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomInfoFail, OnChangeRoomInfoFail);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnChangeStageInfoSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoFail, OnChangeStageInfoFail);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, OnChangePlayerTypeSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomTypeFail, OnChangePlayerTypeFail);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, OnChangePlayerStateSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomStateFail, OnChangePlayerStateFail);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc, OnChangeRoomPosStateSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomPosStateFail, OnChangeRoomPosStateFail);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInviteeListSuc, OnGetInviteListSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInviteeListFail, OnGetInviteListFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvitePlayerSuc, OnInvitePlayerSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvitePlayerFail, OnInvitePlayerFail);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PromoteRoomHostSuc, OnSetHostSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PromoteRoomHostFail, OnSetHostFail);
		
		// 房间队伍相关
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc,		OnSwitchRoomTeamModeSuc);				// 选择编队模式成功
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchRoomTeamModeFail,		OnSwitchRoomTeamModeFail);				// 选择编队模式失败
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_JoinRoomTeamSuc,			OnJoinRoomTeamSuc);						// 加入队伍成功
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_JoinRoomTeamFail,			OnJoinRoomTeamFail);					// 加入队伍失败
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo,	OnUpdateRoleRoomTeamInfo);				// 更新角色队伍信息
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo,	OnUpdateWholeRoomTeamInfo);				// 更新整个房间的队伍信息
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickPlayerFail, OnKickPlayerFail);			// 请离房间失败
		
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomColorSuc, OnChangeRoomColor);			// 更改房间颜色成功
	}

    /// <summary>
	/// 初始化
	/// </summary>
	public override void OnAwake()
	{
		// Publishes this window as the shared instance that roomcontrol returns.
		s_RoomControl = this;
	}

	/// <summary>
	/// 销毁界面
	/// </summary>
	public override void OnDestroyWnd()
	{
		s_RoomControl = null;
	}
	
	/// <summary>
	/// 当显示界面时的处理
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		// The settings, invite and player-action sub-panels start hidden each time the window is
		// shown, so a menu left open earlier does not reappear.
		m_RoomInfoSet.gameObject.SetActive(false);
		
		m_Invite.gameObject.SetActive(false);
		
		m_ActUI.gameObject.SetActive(false);

        ShowScreenChatWindow();

		// With a RoomID of 0 or below, the room panels, seats and team UI are not refreshed here.
		// The dancer seat states are still drawn by InitPlayerState.
		if (RoomData.RoomID > 0)
		{
			ShowRoom();
		}
		
		InitPlayerState();

		// 设置MV
		MediaPlayerControl.AttachMedia(m_MediaPlayerDock);

		// 设置消息盒子
		MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
		
		// 设置拍照
		PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock);

		// 进入场景服务器
		EnterZone();
		
		// 引导设置
		
		if (MainLogic.ProcGuideStep != ProcGuide.None)
		{
			// During the tutorial, the guide frame is placed by converting a top-left and a
			// bottom-right world anchor to screen points with the main camera. The two steps
			// differ only in their anchors, tip key and bubble side.
			if (MainLogic.ProcGuideStep == ProcGuide.Room_ToEnterMall)
			{
				Vector3	PointTL = m_MainCamera.WorldToScreenPoint(m_EnterMallTL.position);
				
				Vector3	PointBR = m_MainCamera.WorldToScreenPoint(m_EnterMallBR.position);
				
				string	strContent = SystemTips.GetTipsContent("ProcGuide_ToEnterMall");
				
				ProcGuideControl.ShowGuide(PointTL, PointBR, BubblePos.BL, strContent);
			}
			else if (MainLogic.ProcGuideStep == ProcGuide.Room_ToStartDance)
			{
				Vector3	PointTL = m_MainCamera.WorldToScreenPoint(m_StartDanceTL.position);
				
				Vector3	PointBR = m_MainCamera.WorldToScreenPoint(m_StartDanceBR.position);
				
				string	strContent = SystemTips.GetTipsContent("ProcGuide_ToStartDance");
				
				ProcGuideControl.ShowGuide(PointTL, PointBR, BubblePos.TL, strContent);
			}
		}
		else
		{
			// Outside the tutorial, the choose-music bubble appears only while
			// PlayerSetting.MusicGuide is still set; OnClickSetBtn clears it.
			if (PlayerSetting.MusicGuide == true)
			{
				string	strContent = SystemTips.GetTipsContent("BubbleGuide_ChooseMusic");
				
				BubbleTipsControl.AttachBubble(m_MusicBubbleDock, Vector3.zero, BubblePos.TL, strContent);
			}
		}
		
		// The fly state control is optional and may be left unassigned.
		if(m_FlyStateCtrl != null)
		{
			m_FlyStateCtrl.AttachFlyState();
		}
		
		// Base handling runs last, after every panel has been set up.
		base.OnShowWnd(wndData);
	}

	/// <summary>
	/// 当隐藏时的处理
	/// </summary>
	public override void OnHideWnd()
	{
		// Detaches the media, message box and photo widgets attached in OnShowWnd. The guide
		// branch mirrors OnShowWnd: it hides the guide frame during the tutorial and detaches the
		// music bubble otherwise.
		MediaPlayerControl.DettachMedia();

		MsgBoxUI_BoxCtrl.DettachMsgBox();
		
		PhotoCaptureControl.DettachPhotoCapture();

		if (MainLogic.ProcGuideStep != ProcGuide.None)
		{
			ProcGuideControl.HideGuide();
		}
		else
		{
			BubbleTipsControl.DettachBubble();
		}

		base.OnHideWnd();
	}

	/// <summary>
	/// 进入场景服务器
	/// </summary>
	void EnterZone()
	{
		GameMsg_C2S_EnterZone	ent = new GameMsg_C2S_EnterZone();
		
		// Tells the server the player is now on the room screen; the enum is narrowed to a byte
		// for the message field.
		ent.m_nLocation = (byte)ZoneLocation.RoomUI;
		
		MainLogic.SendMsg(ent);
	}

	/// <summary>
	/// 显示房间内容
	/// </summary>
	void ShowRoom()
	{
		// 显示房间信息
		m_RoomInfo.UpdateRoomInfo(RoomData.RoomID, RoomData.RoomName);
		m_RoomInfo.ChangeRoomColor(RoomData.RoomColor);
		m_RoomInfo.UpdateRoomLock(RoomData.HasPwd);
		m_RoomInfo.SetAuthority(RoomData.IsHost);
		
		// 显示舞台信息
		m_StageInfo.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
		m_StageInfo.SetAuthority(RoomData.IsHost);

		// 显示状态
		m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
		
		// Seat visuals live on the current scene's RoomScene component. If the scene has none,
		// only the panels and the team UI are updated.
		RoomScene	roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
		
		if (roomScene != null)
		{
			// 切换舞台场景
			roomScene.ChangeScene(RoomData.ChoosedScene);
			
			// 显示房间位置信息
			for (int i = 0; i < 4; i ++)
			{
				// The last ChangePosState argument is true exactly when a player occupies the
				// seat. For example, dancer seat 2 with a player gives true, and an empty seat
				// gives false.
				bool	bKick = false;
				
				RoomPlayer	oper = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
				
				if (oper != null)
				{
					bKick = true;
				}
				
				roomScene.ChangePosState(RoleRoomType.Dancer, i, RoomData.GetRoomPosState(RoleRoomType.Dancer, i), bKick);
			}
			
			// Audience seats reuse positions 0–3 under a separate RoleRoomType, so each pair of
			// type and position addresses one of eight seats.
			for (int i = 0; i < 4; i ++)
			{
				bool	bKick = false;
				
				RoomPlayer	oper = RoomData.GetPlayerInfoByPos(RoleRoomType.Audience, i);
				
				if (oper != null)
				{
					bKick = true;
				}
				
				roomScene.ChangePosState(RoleRoomType.Audience, i, RoomData.GetRoomPosState(RoleRoomType.Audience, i), bKick);
			}
		}
		
        // UpdateTeamUI reads RoomData.ChoosedSongMode to decide whether the team panel is shown at
        // all.
        UpdateTeamUI();
	}

    /// <summary>
    /// 显示屏幕聊天窗口
    /// </summary>
    void ShowScreenChatWindow()
	{
		
		// The chat controller is optional. When it is set, both the small chat list and the horn
		// chat list are rebuilt from their records.
		if (chatUI_HSCtrl != null)
		{
			chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();		// 刷新小窗口聊天
            chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();		// 刷新大窗口聊天
		}
	}
	
	/// <summary>
	/// 更新房主广播
	/// </summary>
	void UpdateRoomHostInfo()
	{
		// Host rights change what the info, stage and start panels offer, so all three are
		// refreshed. The dancer seat states and the team UI follow, since both take the host flag.
		m_RoomInfo.SetAuthority(RoomData.IsHost);
		
		m_StageInfo.SetAuthority(RoomData.IsHost);

		m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
		
		UpdatePlayerState();
        UpdateTeamUI();
        
        // The become-host tip appears only when the local player is now host.
        if (RoomData.Me.IsHost == true)
        {
        	// 提示成为房主
        	TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"), null);
        }
	}

	/// <summary>
	/// 初始化玩家位置
	/// </summary>
	public void InitPlayerPos(Vector3[] screenPos)
	{
		// Only the shorter of the two arrays is walked. For example, 10 screen positions and 8
		// anchors move 8 anchors; with 5 positions, anchors 5 and up keep their place.
		int	nLen = screenPos.Length > m_PlayerPos.Length ? m_PlayerPos.Length : screenPos.Length;
		
		for (int i = 0; i < nLen; i ++)
		{
			// The input's z sets the depth ScreenToWorldPoint uses, but the result's z is then
			// replaced by the anchor's own z, so the anchor's depth never changes.
			Vector3	place = m_MainCamera.ScreenToWorldPoint(screenPos[i]);

			place.z = m_PlayerPos[i].transform.position.z;
			
			m_PlayerPos[i].transform.position = place;
		}
	}
	
	/// <summary>
	/// 玩家状态
	/// </summary>
	void InitPlayerState()
	{
		// Draws the four dancer seats from RoomData. An occupied seat gets its player's state and
		// host flag; an empty seat is reset to None and not host. Audience seats are not drawn
		// here.
		RoomScene	roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
		
		if (roomScene != null)
		{
			for (int i = 0; i < 4; i ++)
			{
				RoomPlayer	play = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
				
				if (play != null)
				{
					roomScene.ChangePlayerState(i, play.RoleState, play.IsHost, true);
				}
				else
				{
					roomScene.ChangePlayerState(i, RoleRoomState.None, false, false);
				}
			}
		}
	}

	/// <summary>
	/// 玩家状态
	/// </summary>
	void UpdatePlayerState()
	{
		// Same loop as InitPlayerState. It is called after events that may change who sits where,
		// who is ready or who is host.
		RoomScene	roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
		
		if (roomScene != null)
		{
			for (int i = 0; i < 4; i ++)
			{
				RoomPlayer	play = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
				
				if (play != null)
				{
					roomScene.ChangePlayerState(i, play.RoleState, play.IsHost, true);
				}
				else
				{
					roomScene.ChangePlayerState(i, RoleRoomState.None, false, false);
				}
			}
		}
	}
	
	#region 客户端操作请求

	/// <summary>
	/// 获取邀请列表请求
	/// </summary>
	public void RequestGetInviteList()
	{
		GameMsg_C2S_GetInviteeList		inv = new GameMsg_C2S_GetInviteeList();
		
		MainLogic.SendMsg(inv);
		
		// Shows a waiting state until either the success reply or the failure reply arrives.
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetInviteeListSuc, GameMsgType.MSG_S2C_GetInviteeListFail);
	}

	/// <summary>
	/// 通知服务器变成观众请求
	/// </summary>
	public void RequestBeAudience()
	{
		GameMsg_C2S_ChangeRoleRoomType	chg = new GameMsg_C2S_ChangeRoleRoomType();
		
		// Only the target role type is sent. The success reply, handled in OnChangePlayerTypeSuc,
		// names both the old seat and the new seat.
		chg.m_nRoleRoomType = (byte)RoleRoomType.Audience;
		
		MainLogic.SendMsg(chg);
	}

	/// <summary>
	/// 通知服务器变成舞者请求
	/// </summary>
	public void RequestBeDancer()
	{
		GameMsg_C2S_ChangeRoleRoomType	chg = new GameMsg_C2S_ChangeRoleRoomType();
		
		chg.m_nRoleRoomType = (byte)RoleRoomType.Dancer;
		
		MainLogic.SendMsg(chg);
	}

	/// <summary>
	/// 房主请求开始
	/// </summary>
	public void RequestStartRoom()
	{
		GameMsg_C2S_StartRoom	sta = new GameMsg_C2S_StartRoom();
		
		// The start request always carries Dancer in its room type field.
		sta.m_nRoomType = (byte)RoleRoomType.Dancer;
		
		MainLogic.SendMsg(sta);
	}
	
	/// <summary>
	/// 玩家请求准备/取消准备请求
	/// </summary>
	public void RequestChangeState(bool ready)
	{
		GameMsg_C2S_ChangeRoleRoomState	chg = new GameMsg_C2S_ChangeRoleRoomState();
		
		// Passing true sends Ready and false sends Wait, both with the current room type.
		chg.m_RoomType = (byte)RoomData.RoomType;
		
		if (ready == true)
		{
			chg.m_nRoleRoomState = (byte)RoleRoomState.Ready;
		}
		else
		{
			chg.m_nRoleRoomState = (byte)RoleRoomState.Wait;
		}
		
		MainLogic.SendMsg(chg);
	}

	/// <summary>
	/// 请求邀请
	/// </summary>
	public void RequestInvite(object[] arr)
	{
		// arr must hold a List<uint> of role IDs at index 0 and a boxed byte at index 1. Unboxing
		// to byte throws InvalidCastException if the box holds any other type, such as an int.
		List<uint>	idList = (List<uint>)arr[0];
		byte		nWay = (byte)arr[1];
		
		GameMsg_C2S_InvitePlayer	inv = new GameMsg_C2S_InvitePlayer();
		
		inv.mInviteType = nWay;
		
		// IDs are appended in order to the message's own list. An empty list still sends a request
		// with no invitees.
		for (int i = 0; i < idList.Count; i ++)
		{
			inv.mInviteList.Add(idList[i]);
		}
		
		MainLogic.SendMsg(inv);
	}

	/// <summary>
	/// 看玩家信息面板
	/// </summary>
	public void RequestShowCard(uint roleID)
	{
		MainLogic.RequestViewInfocard(roleID);
	}

	/// <summary>
	/// 添加好友
	/// </summary>
	public void RequestAddFriend(uint roleID, string roleName, byte roleSex, bool bIsVIP, ushort nVIPLevel)
	{
		// 发送添加好友请求
		FriendInfo info = new FriendInfo();
		info.m_nRoleID = roleID;
		info.m_strRoleName = roleName;
		info.m_nSex = roleSex;
		info.m_bIsVIP = bIsVIP;
		info.m_nVIPLevel = nVIPLevel;

		MainLogic.RequestAddFriend(info);
	}
	
	/// <summary>
	/// 添加黑名单
	/// </summary>
	public void RequestAddBlack(uint roleID, string roleName)
	{
		// Only the ID and the name are filled in for the forbid request; the other FriendInfo
		// fields keep their defaults.
		FriendInfo	info = new FriendInfo();
		
		info.m_nRoleID = roleID;
		info.m_strRoleName = roleName;

		// 禁止好友
		MainLogic.RequestForbidFriend(info);
	}

	/// <summary>
	/// 请求私聊
	/// </summary>
	public void RequestChat(uint roleID, string roleName)
	{
		// 打开聊天窗口
        ChatWndParam chatWndParam = new ChatWndParam();
        chatWndParam.m_RoleId = roleID;
        chatWndParam.m_Name = roleName;
        chatWndParam.m_Channel = ChatChannel.Private;

        // Opens the chat window directly on the private channel to this role; no server message is
        // sent here.
        UIMgr.ShowUISync(UIFlag.UI_Chat, chatWndParam);
	}

	/// <summary>
	/// 请求请离房间
	/// </summary>
	public void RequestKickPlayer(RoleRoomType roleRoomType, int roleRoomPos)
	{
		GameMsg_C2S_KickPlayer	kick = new GameMsg_C2S_KickPlayer();
		
		// Seat type and position are narrowed to bytes, so the position must fit in 0–255.
		kick.m_nRoleRoomType = (byte)roleRoomType;
		kick.m_nRoleRoomPos = (byte)roleRoomPos;
		
		MainLogic.SendMsg(kick);
	}

	/// <summary>
	/// 请求更换房主
	/// </summary>
	public void RequestSetHost(byte roleType, byte rolePos)
	{
		GameMsg_C2S_PromoteRoomHost	host = new GameMsg_C2S_PromoteRoomHost();
		
		host.m_nNewHostType = roleType;
		host.m_nNewHostPos = rolePos;
		
		MainLogic.SendMsg(host);
		
		// Like the invite list request, host transfer shows a wait until its success reply or
		// failure reply arrives.
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_PromoteRoomHostSuc, GameMsgType.MSG_S2C_PromoteRoomHostFail);
	}

	/// <summary>
	/// 玩家位置点击事件
	/// </summary>
	void OnPlayerClick(GameObject obj)
	{
		// Clicks on objects that have no RoomUI_PlayerPosition are ignored.
		RoomUI_PlayerPosition	pp = obj.GetComponent<RoomUI_PlayerPosition>();
		
		if (pp != null)
		{
			RoomPlayer	play = RoomData.GetPlayerInfoByPos(pp.PlayerType, pp.PlayerPos);
			
			// Clicking another player's seat opens the action menu over that seat. ClickPlayer
			// receives the host flag to decide which actions apply.
			if (play != null && play != RoomData.Me)
			{
				// 存在玩家并且点击的人不是自己
				int	nPos = pp.PlayerPos;
				
				// m_PlayerPos holds the dancer anchors first, so an audience position is shifted
				// by 4. For example, audience seat 1 uses anchor 5.
				if (pp.PlayerType == RoleRoomType.Audience)
				{
					nPos += 4;
				}
				
				m_ActUI.transform.position = m_PlayerPos[nPos].transform.position;
				
				// The menu is first placed at the anchor's world position, then shifted in local
				// space by the seat's HeadOffset.
				m_ActUI.transform.localPosition += pp.HeadOffset;
				
				m_ActUI.gameObject.SetActive(true);
				m_ActUI.ClickPlayer(play, RoomData.IsHost);
			}
			else
			{
				// A click on an empty seat or on one's own seat first closes an open action menu.
				// Only when no menu is open can the host toggle the seat.
				if (m_ActUI.gameObject.activeSelf == true)
				{
					// 关闭菜单
					DisablePlayerSubMenu();
				}
				else
				{
					// 假如是房主，考虑开/关位置
					if (RoomData.IsHost == true)
					{
						// In this branch play is either null or the local player, so the toggle is
						// sent only for an empty seat, never for the player's own seat.
						if (play == null || play != RoomData.Me)
						{
							GameMsg_C2S_ChangeRoomPosState	chg = new GameMsg_C2S_ChangeRoomPosState();
							
							chg.m_nRoleRoomType = (byte)pp.PlayerType;
							chg.m_nRoleRoomPos = (byte)pp.PlayerPos;
							
							RoomPosState	state = RoomData.GetRoomPosState(pp.PlayerType, pp.PlayerPos);
							
							// Close flips to Open and Open flips to Close; the result comes back
							// through OnChangeRoomPosStateSuc.
							if (state == RoomPosState.Close)
							{
								chg.m_nRoomPosState = (byte)RoomPosState.Open;
							}
							else if (state == RoomPosState.Open)
							{
								chg.m_nRoomPosState = (byte)RoomPosState.Close;
							}
							
							MainLogic.SendMsg(chg);
						}
					}	
				}
			}
		}
	}
	
	/// <summary>
	/// 点击空白处
	/// </summary>
	void OnClickBlock()
	{
		DisablePlayerSubMenu();
	}
	
	/// <summary>
	/// 关闭玩家子菜单
	/// </summary>
	public void DisablePlayerSubMenu()
	{
		// DisableAct runs before the menu object is deactivated.
		m_ActUI.DisableAct();
		
		m_ActUI.gameObject.SetActive(false);
	}

	#endregion

	#region 消息响应

	/// <summary>
	/// 离开房间失败
	/// </summary>
	void OnQuitRoomFail(GameMsgBase msg)
	{
		// Failure replies carry a tip key, not display text. GetTipsContent turns the key into the
		// message shown in the OK box, and the other string-error failure handlers follow the same
		// pattern.
		GameMsg_S2C_QuitRoomFail	fail = (GameMsg_S2C_QuitRoomFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
	}

	/// <summary>
	/// 开始游戏失败
	/// </summary>
	void OnStartRoomFail(GameMsgBase msg)
	{
		GameMsg_S2C_StartRoomFail	fail = (GameMsg_S2C_StartRoomFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
	}

	/// <summary>
	/// 玩家进入房间
	/// </summary>
	void OnPlayerEnterRoom(GameMsgBase msg)
	{
		GameMsg_S2C_EnterPlayer	enter = (GameMsg_S2C_EnterPlayer)msg;

		// The dancer seat states are redrawn first. Then only the seat named in the message gets
		// its visual, its team curtain and the VIP effects.
		UpdatePlayerState();
		
		RoomScene	roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
		
		if (roomScene != null)
		{
			bool	bKick = false;
			
			// The seat type arrives as a byte and is cast back to RoleRoomType for the seat
			// lookup.
			RoomPlayer	oper = RoomData.GetPlayerInfoByPos(
				(RoleRoomType)enter.m_PlayerInfo.m_nRoleType, enter.m_PlayerInfo.m_nRolePos);
			
			if (oper != null)
			{
				bKick = true;
			}
			
			roomScene.ChangePosState((RoleRoomType)enter.m_PlayerInfo.m_nRoleType, enter.m_PlayerInfo.m_nRolePos,
				RoomData.GetRoomPosState((RoleRoomType)enter.m_PlayerInfo.m_nRoleType, enter.m_PlayerInfo.m_nRolePos),
				bKick);

            //尝试设置一下队伍
            roomScene.SetLightCurtainState(enter.m_PlayerInfo.m_nRolePos, (RoomTeamColor)enter.m_PlayerInfo.m_nRoleTeamColor);
			
			// The sound plays only for a VIP whose level grants the enter-room sound. The entering
			// player's model, when found by role ID, loads its own VIP entry effect.
			PlayVIPSound(enter.m_PlayerInfo.m_bIsVIP, enter.m_PlayerInfo.m_nVIPLevel);
			
			NewPlayer	player = RoomData.GetRoomPlayerByID(enter.m_PlayerInfo.m_nRoleID);
			
			if(player != null)
			{
				player.LoadVIPEnterRoomEffect();
			}
		}
		
		// The room settings panel is closed whenever someone enters.
		m_RoomInfoSet.gameObject.SetActive(false);
	}

	/// <summary>
	/// 玩家离开房间
	/// </summary>
	void OnPlayerQuitRoom(GameMsgBase msg)
	{
		GameMsg_S2C_QuitPlayer	quit = (GameMsg_S2C_QuitPlayer)msg;
		
		// The message names the host seat after the departure. If that seat matches the local
		// player's type and position, this player has become host and the full host refresh runs,
		// which includes the seat update of the else branch.
		if (quit.m_nHostRoomType == (byte)RoomData.Me.RoleType && quit.m_nHostRoomPos == RoomData.Me.RolePos)
		{
			// 房主切换了
			UpdateRoomHostInfo();
		}
		else
		{
			UpdatePlayerState();
		}
		
		RoomScene	roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
		
		if (roomScene != null)
		{
			bool	bKick = false;
			
			// The vacated seat is redrawn from RoomData, and its team curtain is reset to NONE.
			RoomPlayer	oper = RoomData.GetPlayerInfoByPos(
				(RoleRoomType)quit.m_nRoleRoomType, quit.m_nRoleRoomPos);
			
			if (oper != null)
			{
				bKick = true;
			}
			
			roomScene.ChangePosState((RoleRoomType)quit.m_nRoleRoomType, quit.m_nRoleRoomPos,
				RoomData.GetRoomPosState((RoleRoomType)quit.m_nRoleRoomType, quit.m_nRoleRoomPos),
				bKick);

            // 更新一下队伍界面
            roomScene.SetLightCurtainState(quit.m_nRoleRoomPos, RoomTeamColor.NONE);
		}
	}

	/// <summary>
	/// 修改房间信息成功
	/// </summary>
	void OnChangeRoomInfoSuc(GameMsgBase msg)
	{
		// ID, name and lock state are reread from RoomData; the room color has its own success
		// message, handled by OnChangeRoomColor.
		m_RoomInfo.UpdateRoomInfo(RoomData.RoomID, RoomData.RoomName);
		m_RoomInfo.UpdateRoomLock(RoomData.HasPwd);
	}
	
	/// <summary>
	/// 修改房间颜色成功
	/// </summary>
	void OnChangeRoomColor(GameMsgBase msg)
	{
		m_RoomInfo.ChangeRoomColor(RoomData.RoomColor);
	}

	/// <summary>
	/// 修改房间信息失败
	/// </summary>
	void OnChangeRoomInfoFail(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoomInfoFail	fail = (GameMsg_S2C_ChangeRoomInfoFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
	}

	/// <summary>
	/// 修改舞台信息成功
	/// </summary>
	void OnChangeStageInfoSuc(GameMsgBase msg)
	{
		// A song change also switches the stage scene and rechecks the team UI, which is hidden in
		// HeartBeat mode.
		m_StageInfo.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
		
		RoomScene	roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
		
		if (roomScene != null)
		{
			roomScene.ChangeScene(RoomData.ChoosedScene);
		}

        UpdateTeamUI();
	}

	/// <summary>
	/// 修改舞台信息失败
	/// </summary>
	void OnChangeStageInfoFail(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeMusicInfoFail	fail = (GameMsg_S2C_ChangeMusicInfoFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
	}

	/// <summary>
	/// 玩家变身份成功
	/// </summary>
	void OnChangePlayerTypeSuc(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoleRoomTypeSuc	suc = (GameMsg_S2C_ChangeRoleRoomTypeSuc)msg;
		
		// The start area changes only when the reply's target seat is the local player's seat.
		if (suc.m_nDesRoleRoomType == (byte)RoomData.Me.RoleType
			&& suc.m_nDesRoleRoomPos == RoomData.Me.RolePos)
		{
			// 是自己，更新开始区域
			m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
		}
		
		RoomScene	roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
		
		if (roomScene != null)
		{
			// Both the vacated source seat and the taken target seat are redrawn, each with its
			// own occupied flag.
			bool	bKickSrc = false;
			
			RoomPlayer	oper = RoomData.GetPlayerInfoByPos(
				(RoleRoomType)suc.m_nSrcRoleRoomType, suc.m_nSrcRoleRoomPos);

			if (oper != null)
			{
				bKickSrc = true;
			}
			
			roomScene.ChangePosState((RoleRoomType)suc.m_nSrcRoleRoomType, suc.m_nSrcRoleRoomPos,
				RoomData.GetRoomPosState((RoleRoomType)suc.m_nSrcRoleRoomType, suc.m_nSrcRoleRoomPos),
				bKickSrc);
			
			bool	bKickDes = false;
			
			RoomPlayer	oper2 = RoomData.GetPlayerInfoByPos(
				(RoleRoomType)suc.m_nDesRoleRoomType, suc.m_nDesRoleRoomPos);
			
			if (oper2 != null)
			{
				bKickDes = true;
			}
			
			roomScene.ChangePosState((RoleRoomType)suc.m_nDesRoleRoomType, suc.m_nDesRoleRoomPos,
				RoomData.GetRoomPosState((RoleRoomType)suc.m_nDesRoleRoomType, suc.m_nDesRoleRoomPos),
				bKickDes);

            //设置队伍状态            
            if (suc.m_nSrcRoleRoomType == (int)RoleRoomType.Dancer)
            {
                // A dancer moving away clears the curtain at its old dancer position.
                roomScene.SetLightCurtainState(suc.m_nSrcRoleRoomPos, RoomTeamColor.NONE);
            }
            else if (suc.m_nSrcRoleRoomType == (int)RoleRoomType.Audience)
            {
                // A player coming from the audience gets the reply's team color at the new
                // position.
                roomScene.SetLightCurtainState(suc.m_nDesRoleRoomPos, (RoomTeamColor)suc.m_nRoleTeamColor);
            }
		}

        UpdateTeamUI();
	}

	/// <summary>
	/// 玩家变身份失败
	/// </summary>
	void OnChangePlayerTypeFail(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoleRoomTypeFail	fail = (GameMsg_S2C_ChangeRoleRoomTypeFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
	}

	/// <summary>
	/// 玩家变状态成功
	/// </summary>
	void OnChangePlayerStateSuc(GameMsgBase msg)
	{
		// A state change updates the start area for the local player, then redraws the dancer seat
		// states.
		m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
		
		UpdatePlayerState();
	}

	/// <summary>
	/// 玩家变状态失败
	/// </summary>
	void OnChangePlayerStateFail(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoleRoomStateFail	fail = (GameMsg_S2C_ChangeRoleRoomStateFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
	}

	/// <summary>
	/// 改变房间位置状态成功
	/// </summary>
	void OnChangeRoomPosStateSuc(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoomPosStateSuc	suc = (GameMsg_S2C_ChangeRoomPosStateSuc)msg;
		
		RoomScene	roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
		
		if (roomScene != null)
		{
			bool	bKick = false;
			
			RoomPlayer	oper = RoomData.GetPlayerInfoByPos(
				(RoleRoomType)suc.m_nRoleRoomType, suc.m_nRoleRoomPos);
			
			if (oper != null)
			{
				bKick = true;
			}
			
			// The seat state comes from the reply itself, not from RoomData.
			roomScene.ChangePosState((RoleRoomType)suc.m_nRoleRoomType, suc.m_nRoleRoomPos,
				(RoomPosState)suc.m_nRoomPosState,
				bKick);
		}
	}

	/// <summary>
	/// 改变房间位置状态失败
	/// </summary>
	void OnChangeRoomPosStateFail(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoomPosStateFail	fail = (GameMsg_S2C_ChangeRoomPosStateFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
	}

	/// <summary>
	/// 获取邀请列表成功
	/// </summary>
	void OnGetInviteListSuc(GameMsgBase msg)
	{
		GameMsg_S2C_GetInviteeListSuc	suc = (GameMsg_S2C_GetInviteeListSuc)msg;

		// Both lists are filled before the panel is activated and InitInvite runs.
		m_Invite.ResetInviteRandomList(suc.m_InviteeInfoList);

		m_Invite.ResetInviteFriendList(FriendData.m_FriendList, InviteeType.Room);
		
		m_Invite.gameObject.SetActive(true);

		m_Invite.InitInvite();
	}

	/// <summary>
	/// 获取邀请列表失败
	/// </summary>
	void OnGetInviteListFail(GameMsgBase msg)
	{
		GameMsg_S2C_GetInviteeListFail	fail = (GameMsg_S2C_GetInviteeListFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
	}

	/// <summary>
	/// 邀请玩家成功
	/// </summary>
	void OnInvitePlayerSuc(GameMsgBase msg)
	{
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteSuc"), null);
		
		// Success hides the invite panel; the failure handler below shows it again.
		m_Invite.gameObject.SetActive(false);
	}

	/// <summary>
	/// 邀请玩家失败
	/// </summary>
	void OnInvitePlayerFail(GameMsgBase msg)
	{
		GameMsg_S2C_InvitePlayerFail	fail = (GameMsg_S2C_InvitePlayerFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
		
		m_Invite.gameObject.SetActive(true);
	}

	/// <summary>
	/// 房主转移成功
	/// </summary>
	void OnSetHostSuc(GameMsgBase msg)
	{
		// Host transfer reuses the full host refresh; the become-host tip shows only if the local
		// player is the new host.
		UpdateRoomHostInfo();
	}

	/// <summary>
	/// 房主转移失败
	/// </summary>
	void OnSetHostFail(GameMsgBase msg)
	{
		GameMsg_S2C_PromoteRoomOwnerFail	fail = (GameMsg_S2C_PromoteRoomOwnerFail)msg;
		
		string	strMsg = SystemTips.GetTipsContent(fail.m_strError);
		
		TipsBoxControl.ShowOKTipsBox(strMsg, null);
	}
	
	/// <summary>
	/// 编队模式切换成功
	/// </summary>
	void OnSwitchRoomTeamModeSuc(GameMsgBase msg)
	{
        UpdateTeamUI();
	}
	
	/// <summary>
	/// 编队模式切换失败
	/// </summary>
	void OnSwitchRoomTeamModeFail(GameMsgBase msg)
	{
		GameMsg_S2C_SwitchRoomTeamModeFail errMsg = msg as GameMsg_S2C_SwitchRoomTeamModeFail;
		// The tip key is the prefix followed by the member name of the ESwitchDanceRoomTeamModeRes
		// value in m_ErrorType. The join-team failure handler builds its key the same way with its
		// own prefix.
		string errorTag = "Room_SwitchTeamMode_" + ((ESwitchDanceRoomTeamModeRes)errMsg.m_ErrorType).ToString();
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(errorTag), null);
	}
	
	/// <summary>
	/// 加入队伍成功
	/// </summary>
	void OnJoinRoomTeamSuc(GameMsgBase msg)
	{
		// Only the local player's current team is redrawn; wider changes arrive through the two
		// update messages.
		m_TeamSelectUI.SetCurretnTeam(RoomData.Me.RoleType, (RoomTeamColor)RoomData.Me.TeamColor, RoomData.Me.IsHost);
	}
	
	/// <summary>
	/// 加入队伍失败
	/// </summary>
	void OnJoinRoomTeamFail(GameMsgBase msg)
	{
		GameMsg_S2C_JoinRoomTeamFail errMsg = msg as GameMsg_S2C_JoinRoomTeamFail;
		string errorTag = "Room_JoinTeam_" + ((EJoinDanceRoomTeamRes)errMsg.m_ErrorType).ToString();
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(errorTag), null);
	}
	
	/// <summary>
	/// 更新角色队伍信息
	/// </summary>
	void OnUpdateRoleRoomTeamInfo(GameMsgBase msg)
	{
        // Both update messages trigger the same full team UI redraw from RoomData.
        UpdateTeamUI();
	}
	
	/// <summary>
	/// 更新整个房间队伍信息
	/// </summary>
	void OnUpdateWholeRoomTeamInfo(GameMsgBase msg)
	{
        UpdateTeamUI();
	}
	
	/// <summary>
	/// 请离房间失败
	/// </summary>
	void OnKickPlayerFail(GameMsgBase msg)
	{
		GameMsg_S2C_KickPlayerFail kickFailMsg  = (GameMsg_S2C_KickPlayerFail)msg;

		string failMsg = SystemTips.GetTipsContent(kickFailMsg.m_strError);

		TipsBoxControl.ShowOKTipsBox(failMsg, null);
	}

    /// <summary>
    /// 更新队伍模式状态
    /// </summary>
    void UpdateTeamUI()
    {
        // Outside HeartBeat mode, the panel is shown with the room's dance mode and the player's
        // team. In HeartBeat mode a host calls the panel's OnSelectFree through SendMessage, which
        // does nothing when no component defines it, and the panel is hidden for everyone.
        if (RoomData.ChoosedSongMode != SongMode.HeartBeat)
        {
            m_TeamSelectUI.gameObject.SetActive(true);
            m_TeamSelectUI.SetTeamMode(RoomData.Me.RoleType, RoomData.DanceMode, RoomData.Me.IsHost);
            m_TeamSelectUI.SetCurretnTeam(RoomData.Me.RoleType, (RoomTeamColor)RoomData.Me.TeamColor, RoomData.Me.IsHost);
        }
        else
        {
            if (true == RoomData.IsHost)
            {
                m_TeamSelectUI.SendMessage("OnSelectFree", SendMessageOptions.DontRequireReceiver);
            }
            m_TeamSelectUI.gameObject.SetActive(false);
        }
    }
    #endregion

	#region UI响应


	/// <summary>
	/// 点击设置
	/// </summary>
	void OnClickSetBtn()
	{
		// 消除选歌引导气泡
		if (PlayerSetting.MusicGuide == true)
		{
			// The choose-music guide shows only once: the first click clears the setting and
			// removes its bubble.
			PlayerSetting.MusicGuide = false;
			
			BubbleTipsControl.DettachBubble();
		}
		
		UIMgr.ShowUISync(UIFlag.UI_MusicChoose, null);
	}

	/// <summary>
	/// 点击返回
	/// </summary>
	void OnClickBackBtn()
	{
		// 准备状态的非房主不提示
		if (RoomData.Me.RoleState == RoleRoomState.Ready && RoomData.Me.IsHost == false)
		{
			// A ready player who is not host leaves without confirming. Hosts and waiting players
			// must confirm first, with DoLeaveRoom as the yes callback.
			DoLeaveRoom();
		}
		else
		{
			// 其它情况提示
			string	strMsg = SystemTips.GetTipsContent("Room_LeaveRoom");
			
			TipsBoxControl.ShowYesNoTipsBox(strMsg, DoLeaveRoom, null);
		}
	}
	
	/// <summary>
	/// 确认离开房间
	/// </summary>
	void DoLeaveRoom()
	{
		GameMsg_C2S_QuitRoom	qui = new GameMsg_C2S_QuitRoom();
		
		// Sends the lobby destination, the same request that ClickLobbyBtn sends; ClickWorldBtn
		// differs only in the destination.
		qui.m_nQuitTo = (byte)RoomQuitTo.Lobby;
		
		MainLogic.SendMsg(qui);
	}

	/// <summary>
	/// 点击世界
	/// </summary>
	void ClickWorldBtn()
	{
		GameMsg_C2S_QuitRoom	qui = new GameMsg_C2S_QuitRoom();
		
		qui.m_nQuitTo = (byte)RoomQuitTo.World;
		
		MainLogic.SendMsg(qui);
	}

	/// <summary>
	/// 点击大厅
	/// </summary>
	void ClickLobbyBtn()
	{
		GameMsg_C2S_QuitRoom	qui = new GameMsg_C2S_QuitRoom();
		
		qui.m_nQuitTo = (byte)RoomQuitTo.Lobby;
		
		MainLogic.SendMsg(qui);
	}

	/// <summary>
	/// 点击商城
	/// </summary>
	void ClickMallBtn()
	{
		// Clicking the mall during the enter-mall tutorial step advances the guide to the next
		// step and reports it before the mall opens.
		if (MainLogic.ProcGuideStep == ProcGuide.Room_ToEnterMall)
		{
			MainLogic.ProcGuideStep = ProcGuide.Mall_ToUseFilter;
			
			MainLogic.ReportProcGuideStep();
		}
		
		UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
	}
	
	/// <summary>
	/// VIP相关
	/// </summary>
	public void PlayVIPSound(bool bIsVIP, ushort nVIPLevel)
	{
		// No sound plays for a non-VIP, for a level without privilege info, or for a level whose
		// info lacks the enter-room sound flag.
		if (bIsVIP == true)
		{
			CVIPPrivilegeInfo privilegeInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
			if (privilegeInfo != null)
			{
				if (privilegeInfo.m_bEnterRoomSoundEffe == true)
				{
					m_audioSourceRoom.PlayOneShot(m_audioVIPEnterRoom);
				}
			}
		}
	}
	
	/// <summary>
	/// 请求设置房间队伍模式
	/// </summary>
	public void RequestSwitchRoomTeamMode(RoomDanceMode mode, RoomTeamColor teamType)
	{
		// Only a host can switch the dance mode. A host choosing a different mode sends a switch
		// carrying the mode and the team. A host keeping the current mode, or any non-host, just
		// asks to join the chosen team.
		if (true == RoomData.Me.IsHost)
		{
			RoomDanceMode nowMode = RoomData.DanceMode;
			if (nowMode != mode)
			{
				GameMsg_C2S_SwitchRoomTeamMode switchMsg = new GameMsg_C2S_SwitchRoomTeamMode();
				switchMsg.m_TeamMode = (byte)mode;
                switchMsg.m_TeamType = (byte)teamType;
				MainLogic.SendMsg(switchMsg);
			}
            else
            {
                GameMsg_C2S_JoinRoomTeam joinMsg = new GameMsg_C2S_JoinRoomTeam();
                joinMsg.m_TeamType = (byte)teamType;
                MainLogic.SendMsg(joinMsg);
            }
		}
		else
		{
			GameMsg_C2S_JoinRoomTeam joinMsg = new GameMsg_C2S_JoinRoomTeam();
			joinMsg.m_TeamType = (byte)teamType;
			MainLogic.SendMsg(joinMsg);
		}
	}
	#endregion
}
