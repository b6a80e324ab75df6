/*
 * Drives the social window's list tabs: the friend list, blacklist, play mates, chat mates, player
 * search and nearby players, each drawn into a reused pool of row objects. Clicking a tab sets
 * m_curFriendType and usually sends a server request; replies arrive through the handlers
 * registered in Start, and InitList or InitNearbyPlayerList redraws only when the reply still
 * matches the current tab, so late replies for a tab the user has left are dropped. Friend rows
 * and nearby rows each have their own pool and occupy counter, reset to zero and refilled on every
 * redraw. Nearby players are also filtered client side by the four show/hide toggles, whose active
 * state doubles as the filter value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendUI_Ctrl : UIWnd
{
	[SerializeField] private GameObject itemPrefab;
	[SerializeField] private UISimpleGrid recordGrid;

	[SerializeField] private UICheckboxExtern myFriendCheckBox;
	[SerializeField] private UICheckboxExtern blackFriendCheckBox;
	[SerializeField] private UICheckboxExtern playMateCheckBox;
	[SerializeField] private UICheckboxExtern chatFriendCheckBox;

	[SerializeField] private FriendUI_OptionList friendUI_OptionList;
	[SerializeField] private UIDraggablePanel m_FriendListDragPanel;

	[SerializeField] private GameObject m_FindPlayerControl;
	[SerializeField] private UIInput m_FindPlayerText;
	[SerializeField] private UILabel m_MyRoleID;
	[SerializeField] private GameObject m_OtherTitle;
	[SerializeField] private FriendUI_Notes ReworkNotes;

	[SerializeField] private PlayerUI_Ctrl resultUI_Ctrl;
	public List<PlayMakerFSM> m_FSMs = new List<PlayMakerFSM>();
	[SerializeField] private GameObject m_1_4chooseItems;

	//附近玩家
	[SerializeField] private GameObject nearbyPlayerPrefab;
	[SerializeField] private GameObject m_NearbyPlayers;
	[SerializeField] private UISimpleGrid recordNearPlayerGrid;
	[SerializeField] private UIDraggablePanel m_NearPlayerListDragPanel;

	[SerializeField] private UICheckboxExtern nearbyPlayerCheckBox;
	[SerializeField] private UISprite showFriendBG;
	[SerializeField] private UISprite showStrangerBG;
	[SerializeField] private UISprite showMenBG;
	[SerializeField] private UISprite showWomenBG;

	private List<NearbyPlayerUI_Item> m_nearbyPlayerItems = new List<NearbyPlayerUI_Item>();
	private int m_NearbyPlayerOccupyCount = 0;

	private List<FriendUI_Item> m_Items = new List<FriendUI_Item>();
	private FriendType m_curFriendType;
	/// <summary>
	/// Number of friend rows pre-created in Start; InitList grows the pool past this when a list is
	/// longer.
	/// </summary>
	private int m_InitCount = 20;
	/// <summary>
	/// Index of the next unused pooled friend row; DisableAll resets it to 0 and InitList advances
	/// it once per drawn entry.
	/// </summary>
	private int m_OccupyCount = 0;
	private bool isInitFindPlayer = false;
	
	private int nearbyPlayer_m_InitCount = 20;	//初始化附近玩家格子数
    /// <summary>
    /// True when a nearby-player request may be sent; cleared on sending and set again by CoolDown
    /// after 4 seconds or by OnShowWnd.
    /// </summary>
    private bool isCoolDown = true;				//获取附近玩家协程开关

	/// <summary>
	/// Both pools are built hidden so later redraws only toggle and rebind rows; handlers are
	/// registered here once, not per show.
	/// </summary>
	void Start()
	{
		for(int i = 0; i < m_InitCount; i++)
		{
			GameObject go = Instantiate(itemPrefab) as GameObject;
			recordGrid.AddItemToGrid(go);
			go.SetActive(false);
			FriendUI_Item item = go.GetComponent<FriendUI_Item>();
			m_Items.Add(item);
		}

		m_FindPlayerText.text = string.Empty;

		for (int i = 0; i < nearbyPlayer_m_InitCount; ++i)
		{
			GameObject go = Instantiate(nearbyPlayerPrefab) as GameObject;
			recordNearPlayerGrid.AddItemToGrid(go);
			go.SetActive(false);
			NearbyPlayerUI_Item nearbyPlayerItem = go.GetComponent<NearbyPlayerUI_Item>();
			m_nearbyPlayerItems.Add(nearbyPlayerItem);
		}

		RegisterNetMsg();
	}

	public override void OnShowWnd(WndData wndData)
	{
		// The nearby tab's visibility comes from the server function switch, so it is resolved
		// before any tab is checked below.
		HideFunction();
		isCoolDown = true;
		friendUI_OptionList.HideObject();
		resultUI_Ctrl.gameObject.SetActive(false);
		if (wndData.ExData != null)
		{
			FriendType rFriendType = (FriendType)wndData.ExData;
			// The tab state must be set before drawing, because InitList and InitNearbyPlayerList
			// both refuse to draw a type other than m_curFriendType.
			SetCurFriendTypeState(rFriendType);
			if (rFriendType == FriendType.NearPlayerList)
			{
				InitNearbyPlayerList();
			}
			else
			{
				InitList(rFriendType);
			}
		}
		else
		{
			Debug.LogError("need import friendType before show UIFlag.UI_Friend");
		}
		InitNearbyPlayerCheckBox();

		base.OnShowWnd(wndData);
	}

    /// <summary>
    /// 根据GM功能设置，判断显不显示附近玩家功能
    /// </summary>
    private void HideFunction()
    {
        // Function switch 1 gates the nearby-player tab; a missing entry hides it just as a false
        // one does.
        if (StaticData.SysMgr.m_functionSwitchDic.ContainsKey(1))
        {
            bool rState = StaticData.SysMgr.m_functionSwitchDic[1];
            nearbyPlayerCheckBox.gameObject.SetActive(rState);
        }
        else
            nearbyPlayerCheckBox.gameObject.SetActive(false);
    }

	private void RegisterNetMsg()
	{
        #region 接受网络消息
        // Every friend or blacklist change notice funnels into one handler that simply redraws the
        // current tab from FriendData.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ADDBLACKLISTSUCCESS, OnUpdateCurFriendResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_FriendRemoveSucRes, OnUpdateCurFriendResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_BlackListRemoveSucRes, OnUpdateCurFriendResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ACCEPTAPPLICATIONSUCCESS, OnUpdateCurFriendResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc, OnUpdateCurFriendResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail, OnUpdateCurFriendResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotityHasBeenAcceptedMsg, OnUpdateCurFriendResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyUpdateFriendInfo, OnUpdateCurFriendResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyFriendRemove, OnUpdateCurFriendResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyBlackRemove, OnUpdateCurFriendResult);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, OnTempPlayerSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoFail, OnTempPlayerFail);

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FindPlayerResult, OnFindPlayerResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FindPlayerFail, OnFindPlayerFail);

		//获取附近玩家结果
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);
        #endregion
    }

	#region 找人功能事件
	private void OnFindPlayerFail(GameMsgBase pMsg)
	{
		GameMsg_S2C_FindPlayerFail rMsg = pMsg as GameMsg_S2C_FindPlayerFail;
		string tipsContent = string.Empty;
		if(rMsg.m_strError == "FindPlayer_CoolDown")
		{
			// The server's cooldown seconds are split for the tip, e.g. 125 gives min 2 and seco
			// 5, shown as "02" and "05".
			int min = rMsg.m_coolTime / 60;
			int seco = rMsg.m_coolTime % 60;
			tipsContent = SystemTips.GetTipsContent(rMsg.m_strError, string.Empty, min.ToString("D2"), seco.ToString("D2"));
		}
		else
		{
			tipsContent = SystemTips.GetTipsContent(rMsg.m_strError);
		}
		TipsBoxControl.ShowOKTipsBox(tipsContent, null);
	}

	private void OnFindPlayerResult(GameMsgBase pMsg)
	{
		GameMsg_S2C_FindPlayerResult rMsg = (GameMsg_S2C_FindPlayerResult)pMsg;
		resultUI_Ctrl.gameObject.SetActive(true);
		// The typed search text is passed along with the result list to the result panel.
		resultUI_Ctrl.InitPlayerList(rMsg.list, m_FindPlayerText.text);
	}
	#endregion

	// 更新朋友列表
	private void OnUpdateCurFriendResult(GameMsgBase pMsg)
	{
		// The search tab has no FriendData list, so change notices are ignored there.
		if (m_curFriendType == FriendType.FindPlayer)
			return;
		InitList(m_curFriendType);
	}

	// 临时玩家列表结果
	private void OnTempPlayerSuc(GameMsgBase pMsg)
	{
		GameMsg_S2C_GetTempListPlayerOnlineInfoSuc rMsg = (GameMsg_S2C_GetTempListPlayerOnlineInfoSuc)pMsg;
		// The reply names which temporary list it refers to; it is mapped back to a tab type, and
		// InitList redraws only if that tab is still the current one.
		FriendType refreshType = GetRefreshType((FriendTempType)rMsg.m_nListType);
		InitList(refreshType);
	}

	private void OnTempPlayerFail(GameMsgBase pMsg)
	{
		// A failed fetch still redraws, from whatever FriendData already holds for that list.
		GameMsg_S2C_GetTempListPlayerOnlineInfoFail rMsg = (GameMsg_S2C_GetTempListPlayerOnlineInfoFail)pMsg;
		FriendType refreshType = GetRefreshType((FriendTempType)rMsg.m_nListType);
		InitList(refreshType);
	}

	/// <summary>
	/// Anything other than ChatMate or PlayMate falls back to FriendList.
	/// </summary>
	private FriendType GetRefreshType(FriendTempType fType)
	{
		switch (fType)
		{
			case FriendTempType.ChatMate: return FriendType.ChatFriend;
			case FriendTempType.PlayMate: return FriendType.PlayerMate;
			default:return FriendType.FriendList;
		}
	}

	// 初始化朋友列表
	public void InitList(FriendType nType)
	{
		// Guards against redrawing a tab the user has already left, since replies can arrive after
		// switching.
		if (nType != m_curFriendType) return;
		DisableAll();
		// GetList returns null for search and nearby types, so those stop here after logging.
		List<FriendInfo> infoList = GetList(nType);
		if(infoList == null)
		{
			Debug.LogError("Can not get friend list.");
			return;
		}
		for (int i = 0; i < infoList.Count; ++i)
		{
			FriendInfo friendInfo = infoList[i];
			if (null == itemPrefab || friendInfo == null) { Debug.LogError("FriendItem prefab or friendInfo can not be null."); continue; }
			FriendUI_Item itemCtrl = null;
			// Reuses the next pooled row when one is free; otherwise a new row is instantiated and
			// added to the pool, e.g. 23 entries with 20 pooled rows creates 3 new ones.
			if (m_Items.Count > 0 && m_OccupyCount < m_Items.Count)
			{
				itemCtrl = m_Items[m_OccupyCount++];
				itemCtrl.gameObject.SetActive(true);
			}
			else
			{
				GameObject go = Instantiate(itemPrefab) as GameObject;
				itemCtrl = go.GetComponent<FriendUI_Item>();
				recordGrid.AddItemToGrid(go);
				m_Items.Add(itemCtrl);
				m_OccupyCount++;
			}

			itemCtrl.m_FriendInfo = friendInfo;
			// m_curType is assigned before SetName because SetName reads it to decide whether the
			// VIP name colour applies.
			itemCtrl.m_curType = nType;
			itemCtrl.m_OptionList = friendUI_OptionList;

			bool isOnLine = friendInfo.IsOnLine;

			itemCtrl.SetName(friendInfo);

			// Only sex value 1 counts as male; every other value is drawn as female.
			if (friendInfo.m_nSex == 1)
			{
				itemCtrl.SetSex(Sex_Type.Male, isOnLine);
			}
			else
			{
				itemCtrl.SetSex(Sex_Type.Female, isOnLine);
			}

			string renderedStr = string.Empty;
			string renderedStr2 = string.Empty;
			if (isOnLine)
			{
				string strMapName = string.Empty;
				string strRoomID = string.Empty;

				strMapName = friendInfo.m_strLineName;
				strRoomID = SystemTips.GetTipsContent("All_Room");

				if (friendInfo.m_State == (int)FriendState.Gaming)
				{
					// Location text joins the line name, room number and room suffix; while in a
					// game the room is always shown, while waiting only when the room number is
					// non-zero.
					renderedStr = strMapName + friendInfo.m_nRoomID + strRoomID;
					renderedStr2 = SystemTips.GetTipsContent("All_Gaming");
				}
				else
				{
					if (friendInfo.m_nRoomID != 0)
					{
						renderedStr = strMapName + friendInfo.m_nRoomID + strRoomID;
					}
					else
					{
						renderedStr = strMapName;
					}
					renderedStr2 = SystemTips.GetTipsContent("All_Waiting");
				}
			}
			itemCtrl.SetOnlineState(isOnLine);
			bool showInfo = isOnLine;
			// Blacklisted players never show relationship, level, location or state, even when
			// online; those fields fall back to the row's default text.
			if (nType == FriendType.BlackList) { showInfo = false; }

			//关系
			if (friendInfo.m_bSenderCallTo == 0)
			{
				// A zero relationship value always shows the placeholder, regardless of online
				// state.
				itemCtrl.SetRelationship("**", false);
			}
			else
			{
				itemCtrl.SetRelationship(FriendData.GetRelNameTipString((FriendRelationName)friendInfo.m_bSenderCallTo), showInfo);
			}
			//等级
			string levelText = "Lv" + friendInfo.m_nLev.ToString();
			itemCtrl.SetLevel(levelText, showInfo);
			//区服
			itemCtrl.SetLocation(renderedStr, showInfo);
			//在线状态
			itemCtrl.SetState(renderedStr2, showInfo);
		}
		// Scrolls the list back to the top after a redraw.
		m_FriendListDragPanel.ResetPosition();
	}

	/// <summary>
	/// Hides every pooled row and rewinds the occupy counter so the next draw starts from the first
	/// row.
	/// </summary>
	private void DisableAll()
	{
		foreach (FriendUI_Item itemCtrl in m_Items)
		{
			itemCtrl.gameObject.SetActive(false);
		}
		m_OccupyCount = 0;
	}

	/// <summary>
	/// Friend and blacklist results are new lists ordered online first and then offline, each group
	/// keeping FriendData's order; play mate and chat lists are returned as FriendData's own lists
	/// without reordering.
	/// </summary>
	private List<FriendInfo> GetList(FriendType nType)
	{
		switch (nType)
		{
			case FriendType.FriendList:
				List<FriendInfo> onLineList = new List<FriendInfo>();
				List<FriendInfo> offLineList = new List<FriendInfo>();
				foreach (FriendInfo friendInfo in FriendData.m_FriendList)
				{
					if (friendInfo.IsOnLine)
					{
						onLineList.Add(friendInfo);
					}
					else
					{
						offLineList.Add(friendInfo);
					}
				}

				foreach (FriendInfo friendInfo in offLineList)
				{
					onLineList.Add(friendInfo);
				}
				return onLineList;
			case FriendType.BlackList:
				List<FriendInfo> onLineBlockList = new List<FriendInfo>();
				List<FriendInfo> offLineBlockList = new List<FriendInfo>();
				foreach (FriendInfo friendInfo in FriendData.m_BlackList)
				{
					if (friendInfo.IsOnLine)
					{
						onLineBlockList.Add(friendInfo);
					}
					else
					{
						offLineBlockList.Add(friendInfo);
					}
				}

				onLineBlockList.AddRange(offLineBlockList);
				return onLineBlockList;
			case FriendType.PlayerMate: return FriendData.m_PlayMateList;
			case FriendType.ChatFriend: return FriendData.m_ChatMateList;
			default: return null;
		}
	}

	// 回退挤压页面
	private void OnSubmitBackBtn()
	{
		m_FindPlayerText.text = string.Empty;
		UIMgr.HideUI(UIID);
	}
	/// <summary>
	/// Ticking the checkbox instantly selects the matching tab visually; the type is stored
	/// afterwards so any click handler fired by the checkbox does not lose it.
	/// </summary>
	private void SetCurFriendTypeState(FriendType fType)
	{
		switch (fType)
		{
			case FriendType.FriendList: myFriendCheckBox.CheckedInstantly = true; break;
			case FriendType.BlackList: blackFriendCheckBox.CheckedInstantly = true; break;
			case FriendType.PlayerMate: playMateCheckBox.CheckedInstantly = true; break;
			case FriendType.ChatFriend: chatFriendCheckBox.CheckedInstantly = true; break;
			case FriendType.NearPlayerList: nearbyPlayerCheckBox.CheckedInstantly = true; break;
		}
		m_curFriendType = fType;
	}

	#region 朋友面板开关事件
	/// <summary>
	/// Friend data is already held locally, so this tab redraws at once without a server request.
	/// </summary>
	private void OnMyFriendClickEvent(bool isChecked)
	{
		m_OtherTitle.SetActive(isChecked);
		m_FriendListDragPanel.gameObject.SetActive(isChecked);
		if (isChecked)
		{
			m_curFriendType = FriendType.FriendList;
			InitList(FriendType.FriendList);
		}
	}

	private void OnBlackFriendClickEvent(bool isChecked)
	{
		m_OtherTitle.SetActive(isChecked);
		m_FriendListDragPanel.gameObject.SetActive(isChecked);
		if (isChecked)
		{
			m_curFriendType = FriendType.BlackList;

			// 请求服务器
			GameMsg_C2S_GetBlackListOnlineInfo rMsg = new GameMsg_C2S_GetBlackListOnlineInfo();
			MainLogic.SendMsg(rMsg);
			MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc, GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail });
		}
	}

	private void OnChatFriendClickEvent(bool isChecked)
	{
		m_OtherTitle.SetActive(isChecked);
		m_FriendListDragPanel.gameObject.SetActive(isChecked);
		if (isChecked)
		{
			m_curFriendType = FriendType.ChatFriend;
			// 请求服务器
			GameMsg_C2S_GetTempListPlayerOnlineInfo rMsg = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
			// List type 1 asks for chat mates and 0 for play mates; the reply's type is mapped
			// back by GetRefreshType.
			rMsg.m_nListType = 1;
			MainLogic.SendMsg(rMsg);
			MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, GameMsgType.MSG_S2C_GetTempListPlayerInfoFail });
		}
	}

	private void OnPlayMateClickEvent(bool isChecked)
	{
		m_OtherTitle.SetActive(isChecked);
		m_FriendListDragPanel.gameObject.SetActive(isChecked);
		if (isChecked)
		{
			m_curFriendType = FriendType.PlayerMate;
			// 请求服务器
			GameMsg_C2S_GetTempListPlayerOnlineInfo rMsg = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
			rMsg.m_nListType = 0;
			MainLogic.SendMsg(rMsg);
			MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, GameMsgType.MSG_S2C_GetTempListPlayerInfoFail });
		}
	}

	private void OnFindPlayer(bool isChecked)
	{
		// On leaving the search tab after it has been opened once, each state machine whose "bool"
		// variable is not true receives an "OnClick" event.
		if(!isChecked && isInitFindPlayer)
		{
			foreach (PlayMakerFSM fsm in m_FSMs)
			{
				if (!(fsm.FsmVariables.FindFsmBool("bool").Value == true))
				{
					fsm.SendEvent("OnClick");
				}
			}
		}

		m_FindPlayerControl.SetActive(isChecked);
		if(isChecked)
		{
			if (!isInitFindPlayer)
			{
				isInitFindPlayer = true;
			}
			m_curFriendType = FriendType.FindPlayer;
			// Shows the player's own role ID on the search panel.
			m_MyRoleID.text = NewPlayer.MainPlayer.RoleAttr.RoleID.ToString();
			Messenger.Broadcast("Show_FriendSearchUI");
		}
	}

	private void OnClickFindPlayer()
	{
		if(string.IsNullOrEmpty(m_FindPlayerText.text))
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindTextEmpty"), null);
			return;
		}

		GameMsg_C2S_FindPlayer rMsg = new GameMsg_C2S_FindPlayer();

		if (FriendData.m_searchCurrentType == FindFriendType.RoleID)
		{
			uint rFindRoleID = 0;
			// Role ID search needs text that parses as an unsigned integer, so negative numbers,
			// non-digits and values beyond the uint range all show the input error and clear the
			// box.
			if (uint.TryParse(m_FindPlayerText.text, out rFindRoleID))
			{
				// Searching for one's own role ID is refused and the box cleared.
				if (rFindRoleID == NewPlayer.MainPlayer.RoleAttr.RoleID)
				{
					TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindNotOneSelf"), null);
					m_FindPlayerText.text = string.Empty;
				}
				else
				{
					rMsg.m_nFindFriendTypeIndex = (byte)FriendData.m_searchCurrentType;
					rMsg.m_nFindRoleID = rFindRoleID;
					MainLogic.SendMsg(rMsg);
					MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_FindPlayerFail, GameMsgType.MSG_S2C_FindPlayerResult });
				}
			}
			else
			{
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindInputErr"), null);
				m_FindPlayerText.text = string.Empty;
			}
		}
		else
		{
			// Name search sends the typed name together with the level, sex, age and constellation
			// choices stored in FriendData.m_searchCurrentItems.
			rMsg.m_nFindFriendTypeIndex = (byte)FriendData.m_searchCurrentType;
			rMsg.m_strFindRoleName = m_FindPlayerText.text;
			rMsg.m_nFindLevelIndex = FriendData.m_searchCurrentItems[(int)FindFriendNameType.Level];
			rMsg.m_nFindSexIndex = FriendData.m_searchCurrentItems[(int)FindFriendNameType.Sex];
			rMsg.m_nFindAgeIndex = FriendData.m_searchCurrentItems[(int)FindFriendNameType.Age];
			rMsg.m_nFindConstellationIndex = FriendData.m_searchCurrentItems[(int)FindFriendNameType.Constellation];
			MainLogic.SendMsg(rMsg);
			MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_FindPlayerFail, GameMsgType.MSG_S2C_FindPlayerResult });
		}
	}

	// UI中的四个框用了四个GameObject，根据点击不同的object，执行不同的判断
	public void SetSearchItem(FindFriendNameType nameType, byte index)
	{
		// Stores the chosen option index for one of the four search filters; it is read when the
		// next name search is sent.
		FriendData.m_searchCurrentItems[(int)nameType] = index;
	}

	public void SetSearchType(FindFriendType type)
	{
		// Only a real change of search mode clears the text and toggles the filter choices, which
		// are shown only for name search.
		if (FriendData.m_searchCurrentType != type)
		{
			m_FindPlayerText.text = string.Empty;
			FriendData.m_searchCurrentType = type;
			m_1_4chooseItems.SetActive(type == FindFriendType.Name);
		}
	}
	#endregion

	#region 附近玩家列表事件

	private void InitNearbyPlayerList()
	{
		// Redraws only while the nearby tab is current, so replies or toggle clicks elsewhere
		// leave the pool untouched.
		if (m_curFriendType == FriendType.NearPlayerList)
		{
			HideAllNearbyPlayers();
			if (nearbyPlayerPrefab != null)
			{
				List<NearbyPlayer> list = GetNearbyPlayerList();
				if (list != null)
				{
					for (int i = 0; i < list.Count; ++i)
					{
						NearbyPlayer nearbyPlayer = list[i];
						if (nearbyPlayer == null)
						{
							Debug.LogError("FriendUI_Ctrl FriendItem friendInfo can not be null.");
							continue;
						}
						NearbyPlayerUI_Item nearbyPlayerItem = OccupyNearbyPlayer();
						// A null row means a created row lacked its component and was destroyed,
						// so that player is skipped.
						if (nearbyPlayerItem != null)
						{
							nearbyPlayerItem.Init(nearbyPlayer, friendUI_OptionList, FriendType.NearPlayerList);
						}
					}
					m_NearPlayerListDragPanel.ResetPosition();
				}
			}
			else
			{
				Debug.LogError("FriendUI_Ctrl nearbyPlayer can not be null.");
			}
		}
	}

	private void HideAllNearbyPlayers()
	{
		foreach (NearbyPlayerUI_Item itemCtrl in m_nearbyPlayerItems)
		{
			if (itemCtrl != null)
				itemCtrl.gameObject.SetActive(false);
		}
		m_NearbyPlayerOccupyCount = 0;
	}

	/// <summary>
	/// Hands out the next pooled nearby row, or creates, fonts and pools a new one when all are in
	/// use; returns null if the prefab has no NearbyPlayerUI_Item.
	/// </summary>
	private NearbyPlayerUI_Item OccupyNearbyPlayer()
	{
		NearbyPlayerUI_Item item = null;
		if (m_nearbyPlayerItems.Count > 0 && m_NearbyPlayerOccupyCount < m_nearbyPlayerItems.Count)
		{
			item = m_nearbyPlayerItems[m_NearbyPlayerOccupyCount];
			item.gameObject.SetActive(true);
			m_NearbyPlayerOccupyCount++;
		}
		else
		{
			GameObject go = Instantiate(nearbyPlayerPrefab) as GameObject;
			if (go)
			{
				item = go.GetComponent<NearbyPlayerUI_Item>();
				if (item != null)
				{
					recordNearPlayerGrid.AddItemToGrid(go);
					GlobalFunc.SetFont(go);
					m_nearbyPlayerItems.Add(item);
					m_NearbyPlayerOccupyCount++;
				}
				else
				{
					Debug.LogWarning("FriendUI_Ctrl NearbyPlayerUI_Item can not be null.");
					GameObject.Destroy(go);
				}
			}
		}
		return item;
	}

	private List<NearbyPlayer> GetNearbyPlayerList()
	{
		// Filters a copy so FriendData.m_nearbyPlayerList itself is never changed.
		List<NearbyPlayer> rAll = new List<NearbyPlayer>(FriendData.m_nearbyPlayerList);
		foreach (NearbyPlayer rPlayer in FriendData.m_nearbyPlayerList)
		{
			if (null != rPlayer)
			{
				// A player is dropped when their group (friend or stranger) or their sex (1 or 2)
				// has its toggle hidden; other sex values are only filtered by the friend and
				// stranger toggles.
				if ((!showFriendBG.gameObject.activeSelf && !rPlayer.isStranger) ||
				(!showStrangerBG.gameObject.activeSelf && rPlayer.isStranger) ||
				(!showMenBG.gameObject.activeSelf && rPlayer.m_nSex == 1) ||
				(!showWomenBG.gameObject.activeSelf && rPlayer.m_nSex == 2))
				{
					rAll.Remove(rPlayer);
				}
			}
		}
		return rAll;
	}

	#region 附近玩家开关事件
	private void OnNearPlayerClickEvent(bool isChecked)
	{
		m_NearbyPlayers.SetActive(isChecked);
		if (isChecked)
		{
			friendUI_OptionList.HideObject();
			m_curFriendType = FriendType.NearPlayerList;
			//如果设置为显示附近的玩家就请求服务器获取附近玩家的信息
			if (PlayerSetting.m_SomePlayerSetting.ContainsKey(2))
			{
				if (PlayerSetting.m_SomePlayerSetting[2] != (byte)0)
				{
					// Within 4 seconds of the last request the cached list is redrawn instead of
					// asking the server again.
					if (isCoolDown)
					{
						isCoolDown = false;
						StartCoroutine(CoolDown(4f));
						GameMsg_C2S_GetNearbyPlayers rMsg = new GameMsg_C2S_GetNearbyPlayers();
						// Request type 1 is the type OnGetNearbyPlayers accepts for redrawing.
						rMsg.m_LBSGetInfoType = 1;
						MainLogic.SendMsg(rMsg);
						MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_NearbyPlayers });
					}
					else
					{
						InitNearbyPlayerList();
					}
				}
				else
				{
					string tipsContent = SystemTips.GetTipsContent("LBS_Disabled");
					TipsBoxControl.ShowOKTipsBox(tipsContent, null);
				}
			}
		}
	}

	IEnumerator CoolDown(float time)
	{
		yield return new WaitForSeconds(time);
		isCoolDown = true;
	}
	#endregion

	#region 附近玩家界面通过设置显隐、男女过滤玩家

	/// <summary>
	/// If both toggles of a pair were saved as off, both are turned back on, so each pair always
	/// keeps at least one group visible.
	/// </summary>
	private void InitNearbyPlayerCheckBox()
	{
		if (!PlayerSetting.ShowFriends && !PlayerSetting.ShowStrangers)
        {
			PlayerSetting.ShowFriends   = true;
			PlayerSetting.ShowStrangers = true;
        }
		if (!PlayerSetting.ShowMen && !PlayerSetting.ShowWomen)
        {
			PlayerSetting.ShowMen   = true;
			PlayerSetting.ShowWomen = true;
        }
		showFriendBG.gameObject.SetActive(PlayerSetting.ShowFriends);
		showStrangerBG.gameObject.SetActive(PlayerSetting.ShowStrangers);
		showMenBG.gameObject.SetActive(PlayerSetting.ShowMen);
		showWomenBG.gameObject.SetActive(PlayerSetting.ShowWomen);
	}

    /// <summary>
    /// 请求附近玩家列表结果
    /// </summary>
    private void OnGetNearbyPlayers(GameMsgBase pMsg)
	{
		GameMsg_S2C_NearbyPlayers rMsg = pMsg as GameMsg_S2C_NearbyPlayers;
		// Only replies of request type 1 redraw this window.
		if (rMsg.m_LBSGetInfoType == 1)
		{
			InitNearbyPlayerList();
		}
	}

	private void OnShowFriends()
	{
		// Friends can be toggled only while strangers are shown, so the pair can never both be
		// hidden; the other three handlers keep the same rule for their pair.
		if (showStrangerBG.gameObject.activeSelf)
		{
			bool rState = !showFriendBG.gameObject.activeSelf;
			PlayerSetting.ShowFriends = rState;
			showFriendBG.gameObject.SetActive(rState);
			InitNearbyPlayerList();
		}
	}

	private void OnShowStrangers()
	{
		if (showFriendBG.gameObject.activeSelf)
		{
			bool rState = !showStrangerBG.gameObject.activeSelf;
			PlayerSetting.ShowStrangers = rState;
			showStrangerBG.gameObject.SetActive(rState);
			InitNearbyPlayerList();
		}
	}

	private void OnShowWomen()
	{
		if (showMenBG.gameObject.activeSelf)
		{
			bool rState = !showWomenBG.gameObject.activeSelf;
			PlayerSetting.ShowWomen = rState;
			showWomenBG.gameObject.SetActive(rState);
			InitNearbyPlayerList();
		}
	}

	private void OnShowMen()
	{
		if (showWomenBG.gameObject.activeSelf)
		{
			bool rState = !showMenBG.gameObject.activeSelf;
			PlayerSetting.ShowMen = rState;
			showMenBG.gameObject.SetActive(rState);
			InitNearbyPlayerList();
		}
	}
	#endregion

	#endregion
}
