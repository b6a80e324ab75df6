/*
 * Runs the chat window: it picks the channel that outgoing messages go to and the channel filter
 * for the history list, sends text, emoji codes and recorded voice links to the server, and shows
 * a friend or temporary player list beside the chat. Server notifications registered in Start only
 * set flags or request lists, and Update redraws the history on a throttled frame. The send
 * channel, the current private target and the voice state are shared fields that the button
 * handlers change. ChangeSendInput and SetSendInputState are called as a pair whenever the send
 * channel changes. Voice playback pauses the scene music and resumes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ChatUI_Ctrl : UIWnd
{
	[SerializeField]
	private ChatUI_MotionCtrl chatUI_MotionCtrl;

	[SerializeField]
	private UIInput m_TxtInput;

	[SerializeField]
	private UILabel m_PrivateNameLabel;

	/// <summary>
	/// Widest allowed private name prefix, in scaled font units, before ErgodicNameLength shortens
	/// the name.
	/// </summary>
	[SerializeField]
	private int m_PrivateNameLength = 110;

	[SerializeField]
	private ChatUI_ScreenList bigWindowRecord;

	[SerializeField]
	private UILabel channelLabel;

	[SerializeField]
	private PlayMakerFSM pFSMChannelBtn;

	[SerializeField]
	private UICheckboxExtern complexCheckBox;

	[SerializeField]
	private UICheckboxExtern m_PrivateCheckBox;

	[SerializeField]
	private UICheckboxExtern myFriendCheckBox;

	[SerializeField]
	private UICheckboxExtern m_PlayMateCheckBox;

	[SerializeField]
	private UICheckboxExtern m_ChatPlayerCheckBox;

	[SerializeField]
	private FriendUI_OptionList optionSocial;

	[SerializeField]
	private FriendUI_OptionList optionChat;

	[SerializeField]
	private ChatUI_PlayerList chatUI_PlayerList;

	[SerializeField]
	private UIDraggablePanel m_PlayerListDragPanel;

	[SerializeField]
	private ChatUI_VoiceCtrl m_VoiceRecord;

	[SerializeField]
	private ChatUI_HornTypeCtrl m_HornTypeCtrl;

	[SerializeField]
	private UISprite m_InputBackground;

	[SerializeField]
	private UILabel m_InputLabel;

	/// <summary>
	/// The next four values size the input background and label: the first pair is used for the
	/// normal layout and the second pair for the horn layout, as chosen in SencInputState.
	/// </summary>
	[SerializeField]
	private float m_OrgBackLength;

	[SerializeField]
	private int m_OrgLabelLength;

	[SerializeField]
	private float m_HornBackLength;

	[SerializeField]
	private int m_HornLabelLength;

	/// <summary>
	/// The current chat target. Only its role id and name are used when sending private messages,
	/// and it stays null until the window is shown with data or SetInputText runs.
	/// </summary>
	private ChatWndParam m_CurChatData;

	private List<ChatUI_Ctrl.RecentChatInfo> m_RecentChatList = new List<ChatUI_Ctrl.RecentChatInfo>();

	/// <summary>
	/// Position in m_RecentChatList that the recall button shows next, or -1 while the list is
	/// empty.
	/// </summary>
	private int m_RecentChatIndex = -1;

	private ChatChannel m_CurSendChannel;

	private ChatChannel m_CurScreenChannel;

	private FriendType m_curFriendType;

	private ushort m_SmallHornId = 32001;

	private ushort m_BigHornId = 32002;

	private static ChatUI_Ctrl m_Singletion;

	private int m_txtOrgLineWidth;

	private float m_TxtOrgPoxX;

	private bool m_NeedRefresh;

	private bool m_IsOpenVoice;

	private ChatUI_ContentItem m_CurContentItem;

	private string m_VoiceSec = string.Empty;

	/// <summary>
	/// Set in OnAwake and cleared in OnDestroyWnd, so callers must check it for null.
	/// </summary>
	public static ChatUI_Ctrl Singletion
	{
		get
		{
			return ChatUI_Ctrl.m_Singletion;
		}
	}

	public override void OnAwake()
	{
		base.OnAwake();
		ChatUI_Ctrl.m_Singletion = this;
	}

	public override void OnDestroyWnd()
	{
		ChatUI_Ctrl.m_Singletion = null;
	}

	/// <summary>
	/// Handlers are registered once, here. The original input line width and the gap between the
	/// name label and the input are captured before any private-name layout changes them;
	/// ChangeSendInput relies on these to restore and offset the input.
	/// </summary>
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyChat, new NetMsgProcessor(this.OnRecvChat));
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyWhisperChat, new NetMsgProcessor(this.OnRecvWhisper));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ADDBLACKLISTSUCCESS, new NetMsgProcessor(this.OnUpdateFriendResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_FriendRemoveSucRes, new NetMsgProcessor(this.OnUpdateFriendResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ACCEPTAPPLICATIONSUCCESS, new NetMsgProcessor(this.OnUpdateFriendResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotityHasBeenAcceptedMsg, new NetMsgProcessor(this.OnUpdateFriendResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyUpdateFriendInfo, new NetMsgProcessor(this.OnUpdateFriendResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyFriendRemove, new NetMsgProcessor(this.OnUpdateFriendResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyBlackRemove, new NetMsgProcessor(this.OnUpdateFriendResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, new NetMsgProcessor(this.OnTempPlayerSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoFail, new NetMsgProcessor(this.OnTempPlayerFail));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_DISCONNECT, new NetMsgProcessor(this.OnDisconnect));
		this.m_txtOrgLineWidth = this.m_TxtInput.label.lineWidth;
		this.m_TxtOrgPoxX = this.m_PrivateNameLabel.transform.localPosition.x - this.m_TxtInput.transform.localPosition.x;
	}

	private void Update()
	{
		// Runs at most every sixth frame, so a burst of incoming messages causes one redraw. At 60
		// fps that is no more than 10 redraws a second.
		if (Time.frameCount % 6 == 0 && this.m_NeedRefresh)
		{
			this.bigWindowRecord.RefreshBigWindowList(this.m_CurScreenChannel);
			this.m_NeedRefresh = false;
		}
	}

	/// <summary>
	/// Voice mode and both popup lists are reset before the channel from the window data is
	/// applied. A null parameter only logs an error, and the previous send channel stays in use.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		this.SwitchToVoiceState(false);
		if (this.chatUI_MotionCtrl != null)
		{
			this.chatUI_MotionCtrl.IsShow = false;
		}
		if (this.optionSocial != null)
		{
			this.optionSocial.HideObject();
		}
		if (this.optionChat != null)
		{
			this.optionChat.HideObject();
		}
		if (wndData != null && wndData.ExData != null)
		{
			this.m_CurChatData = (ChatWndParam)wndData.ExData;
			if (this.m_CurChatData.m_Channel != ChatChannel.Private)
			{
				this.ChangeSendInput(this.m_CurChatData.m_Channel, null);
				this.SetSendInputState(this.m_CurChatData.m_Channel);
				// When the filter box is not checked, checking it gradually switches the filter.
				// When it is already checked, the screen handler is called directly so the filter
				// is applied in both cases.
				if (!this.complexCheckBox.isChecked)
				{
					this.complexCheckBox.CheckedGradually = true;
				}
				else
				{
					this.OnScreenComplexChannel(true);
				}
			}
			else
			{
				this.channelLabel.text = SystemTips.GetTipsContent("Chat_SiLiao");
				// The private target's display name is sent to the input so it can show as a
				// prefix before the typed text.
				this.ChangeSendInput(ChatChannel.Private, FriendData.GetFriendDisplayName(this.m_CurChatData.m_RoleId, this.m_CurChatData.m_Name));
				this.SetSendInputState(ChatChannel.Private);
				if (!this.m_PrivateCheckBox.isChecked)
				{
					this.m_PrivateCheckBox.CheckedGradually = true;
				}
				else
				{
					this.OnScreenPrivateChannel(true);
				}
			}
		}
		else
		{
			Debug.LogError("ChatWndParam can not be null.");
		}
		// The friend tab is always selected on show, so the side list opens on friends.
		if (!this.myFriendCheckBox.isChecked)
		{
			this.myFriendCheckBox.CheckedInstantly = true;
		}
		else
		{
			this.OnFriendCheckEvent(true);
		}
		if (this.m_VoiceRecord != null)
		{
			this.m_VoiceRecord.Init(this.m_CurSendChannel);
		}
		// Runs after the channel has been applied, so the horn selector starts from the send
		// channel chosen above.
		this.m_HornTypeCtrl.Init(this.m_CurSendChannel);
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		this.m_TxtInput.text = string.Empty;
		if (this.m_VoiceRecord != null)
		{
			this.m_VoiceRecord.OnHideUI();
		}
		this.ResetVoice();
		base.OnHideWnd();
	}

	private void OnRecvChat(GameMsgBase pMsgBase)
	{
		// Marks the history for the next throttled redraw instead of redrawing for each message.
		this.m_NeedRefresh = true;
		GameMsg_S2C_Chat gameMsg_S2C_Chat = (GameMsg_S2C_Chat)pMsgBase;
		// A message whose channel field is 1, and every whisper, also requests the chat-mate list
		// again so new senders appear in it.
		if (gameMsg_S2C_Chat.m_nChannel == 1)
		{
			this.RequesGetTempPlayers(FriendTempType.ChatMate);
		}
	}

	private void OnRecvWhisper(GameMsgBase pMsgBase)
	{
		this.m_NeedRefresh = true;
		this.RequesGetTempPlayers(FriendTempType.ChatMate);
	}

	private void OnUpdateFriendResult(GameMsgBase pGameMsg)
	{
		this.UpdateRecordList(FriendType.FriendList);
	}

	/// <summary>
	/// Success and failure replies both rebuild the matching list. UpdateRecordList drops the reply
	/// unless that tab is the one now shown.
	/// </summary>
	private void OnTempPlayerSuc(GameMsgBase pMsg)
	{
		switch ((FriendTempType)((GameMsg_S2C_GetTempListPlayerOnlineInfoSuc)pMsg).m_nListType)
		{
		case FriendTempType.ChatMate:
			this.UpdateRecordList(FriendType.ChatFriend);
			break;
		case FriendTempType.PlayMate:
			this.UpdateRecordList(FriendType.PlayerMate);
			break;
		}
	}

	private void OnTempPlayerFail(GameMsgBase pMsg)
	{
		switch ((FriendTempType)((GameMsg_S2C_GetTempListPlayerOnlineInfoFail)pMsg).m_nListType)
		{
		case FriendTempType.ChatMate:
			this.UpdateRecordList(FriendType.ChatFriend);
			break;
		case FriendTempType.PlayMate:
			this.UpdateRecordList(FriendType.PlayerMate);
			break;
		}
	}

	public void UpdateRecordList(FriendType fType)
	{
		// Replies for a tab the user has left do nothing.
		if (this.m_curFriendType == fType && this.chatUI_PlayerList != null)
		{
			this.chatUI_PlayerList.InitList(this.m_curFriendType);
		}
	}

	private void OnSubBackBtn()
	{
		UIMgr.HideUI(this.UIID);
	}

	private void OnSubmitEmotionButton()
	{
		if (this.m_IsOpenVoice)
		{
			return;
		}
		if (this.chatUI_MotionCtrl != null)
		{
			if (this.chatUI_MotionCtrl.IsShow)
			{
				this.chatUI_MotionCtrl.IsShow = false;
			}
			else
			{
				this.chatUI_MotionCtrl.IsShow = true;
			}
		}
		else
		{
			Debug.LogError("Can not find ChatUI_MotionCtrl script!");
		}
	}

	private void OnCleanChatClickEvent()
	{
		// The confirmation text includes the name of the channel being filtered, and the cache is
		// cleared only after the user confirms.
		string param = SystemTips.GetTipsContent("Chat_CleanupTip", new string[]
		{
			string.Empty,
			this.GetScreenChannelTips(this.m_CurScreenChannel)
		});
		TipsBoxControl.ShowYesNoTipsBox(param, new TipsBoxControl.CallBKNoData(this.CleanChatContent), null);
	}

	public void SetEmotionCode(int code)
	{
		// Adds the emoji as a code between hash signs, for example code 12 becomes "#12#".
		// SendMessage does not fail when no component handles "Append".
		this.m_TxtInput.gameObject.SendMessage("Append", "#" + code + "#", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Recalls sent texts from newest to oldest and wraps around. With 3 entries and the index at
	/// 2, presses show entries 2, 1 and 0, and then the index returns to 2.
	/// </summary>
	private void OnSubmitLastChatButton()
	{
		if (this.m_IsOpenVoice)
		{
			return;
		}
		if (this.m_RecentChatIndex >= this.m_RecentChatList.Count)
		{
			return;
		}
		if (this.m_RecentChatIndex < 0)
		{
			return;
		}
		this.m_TxtInput.text = this.m_RecentChatList[this.m_RecentChatIndex].m_Text;
		this.m_RecentChatIndex--;
		if (this.m_RecentChatIndex <= -1)
		{
			this.m_RecentChatIndex = this.m_RecentChatList.Count - 1;
		}
	}

	/// <summary>
	/// Checks that the player owns the horn item the channel needs before it checks the text, so on
	/// a horn channel the buy prompt can appear even when the input is empty.
	/// </summary>
	private void SendChatMsg(string sendText, bool isVoice)
	{
		if (this.m_CurSendChannel == ChatChannel.Global)
		{
			if (!this.ItemExistChecking(this.m_SmallHornId))
			{
				TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Chat_HasNoSmallSpeaker"), SystemTips.GetTipsContent("All_Buy"), new TipsBoxControl.CallBKWithData(this.OnGotoMallCart), this.m_SmallHornId, null, null);
				return;
			}
		}
		else if (this.m_CurSendChannel == ChatChannel.World)
		{
			// World chat checks the item for the selected horn type. If the item's data cannot be
			// found, no prompt is shown and the message is still sent. The fixed big horn id is
			// checked only when the type has no horn info.
			ChatHornInfo chatHornInfoByType = StaticData.EffectInfoMgr.GetChatHornInfoByType(this.m_HornTypeCtrl.CurrentType);
			if (chatHornInfoByType != null)
			{
				if (!this.ItemExistChecking(chatHornInfoByType.m_HornItemID))
				{
					CItemInfo byID = StaticData.ItemDataMgr.GetByID(chatHornInfoByType.m_HornItemID);
					if (byID != null)
					{
						TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Chat_HasNoBigSpeaker_Effect", new string[]
						{
							string.Empty,
							byID.m_strName
						}), SystemTips.GetTipsContent("All_Buy"), new TipsBoxControl.CallBKWithData(this.OnGotoMallCart), chatHornInfoByType.m_HornItemID, null, null);
						return;
					}
				}
			}
			else if (!this.ItemExistChecking(this.m_BigHornId))
			{
				TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Chat_HasNoBigSpeaker"), SystemTips.GetTipsContent("All_Buy"), new TipsBoxControl.CallBKWithData(this.OnGotoMallCart), this.m_BigHornId, null, null);
				return;
			}
		}
		uint nRecvID = 0u;
		string recvRoleName = string.Empty;
		if (string.IsNullOrEmpty(sendText))
		{
			MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Chat_EmptyChat"));
			return;
		}
		// Only private chat sends a receiver id. Every other channel sends 0. The else branch
		// reads m_CurChatData only when it is set.
		if (this.m_CurChatData != null && this.m_CurSendChannel == ChatChannel.Private)
		{
			nRecvID = this.m_CurChatData.m_RoleId;
			recvRoleName = this.m_CurChatData.m_Name;
		}
		else
		{
			nRecvID = 0u;
			recvRoleName = (this.m_CurChatData != null) ? this.m_CurChatData.m_Name : string.Empty;
		}
		this.SendChatMsg(sendText, NewPlayer.MainPlayer.RoleAttr.RoleID, nRecvID, recvRoleName, 0, this.m_CurSendChannel, isVoice);
	}

	private void OnSendBtnSubmit()
	{
		// Ignored in voice mode. The input is cleared after the send attempt, even when the send
		// was refused.
		if (!this.m_IsOpenVoice)
		{
			this.SendChatMsg(this.m_TxtInput.text, false);
			this.m_TxtInput.text = string.Empty;
			this.m_TxtInput.gameObject.SendMessage("RestoreLabel", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Returns true only when the player's item container exists and contains an item of this type.
	/// </summary>
	private bool ItemExistChecking(ushort id)
	{
		bool result = false;
		PlayerItem roleItem = NewPlayer.MainPlayer.RoleItem;
		if (roleItem != null)
		{
			CItemBase itemByType = roleItem.GetItemByType(id);
			if (itemByType != null)
			{
				result = true;
			}
		}
		return result;
	}

	private void OnGotoMallCart(object idObj)
	{
		// Unboxing requires the object to be a boxed ushort, which is what the buy prompts pass
		// back.
		ushort item = (ushort)idObj;
		CartControl.CartType type = CartControl.CartType.HornMallCart;
		List<ushort> list = new List<ushort>();
		list.Add(item);
		CartControl.CallMallCart(type, list);
	}

	/// <summary>
	/// Rejects empty text, a zero sender id and any channel whose numeric value is outside 1 to 7.
	/// </summary>
	private void SendChatMsg(string str, uint nSenderID, uint nRecvID, string RecvRoleName, byte nColor, ChatChannel nChannel, bool isVoice)
	{
		if (string.IsNullOrEmpty(str))
		{
			return;
		}
		if (nSenderID == 0u)
		{
			return;
		}
		if ((int)nChannel <= 0)
		{
			return;
		}
		if ((int)nChannel >= 8)
		{
			return;
		}
		GameMsg_C2S_Chat gameMsg_C2S_Chat = new GameMsg_C2S_Chat();
		gameMsg_C2S_Chat.SetInfo(ref gameMsg_C2S_Chat, nSenderID, nRecvID, nColor, (byte)nChannel, str, isVoice, this.m_HornTypeCtrl.CurrentType);
		// Voice messages are left out of the recall list, so only typed text can be recalled.
		if (!isVoice)
		{
			this.AddRecentChatList(str, nChannel, nRecvID, RecvRoleName);
		}
		MainLogic.SendMsg(gameMsg_C2S_Chat);
		// After every send, the shared current chat parameter is replaced with the current target
		// plus the channel and horn type just used.
		ChatData.m_CurrentChatParam = new ChatWndParam();
		if (this.m_CurChatData != null)
		{
			ChatData.m_CurrentChatParam.m_Name = this.m_CurChatData.m_Name;
			ChatData.m_CurrentChatParam.m_RoleId = this.m_CurChatData.m_RoleId;
			ChatData.m_CurrentChatParam.m_Text = this.m_CurChatData.m_Text;
		}
		ChatData.m_CurrentChatParam.m_Channel = nChannel;
		ChatData.m_CurrentChatParam.m_HornType = this.m_HornTypeCtrl.CurrentType;
	}

	private void AddRecentChatList(string str, ChatChannel nChannelID, uint nRecvID, string recvRoleName)
	{
		// The list holds at most five entries. Once there are five, a new send drops the oldest,
		// the count stays at 5 and the index points at entry 4.
		if (this.m_RecentChatList.Count >= 5)
		{
			this.m_RecentChatList.RemoveAt(0);
		}
		ChatUI_Ctrl.RecentChatInfo recentChatInfo = new ChatUI_Ctrl.RecentChatInfo();
		recentChatInfo.m_Text = str;
		recentChatInfo.m_PrivateName = recvRoleName;
		if (nChannelID == ChatChannel.Private)
		{
			recentChatInfo.m_PrivateName = recvRoleName;
		}
		this.m_RecentChatList.Add(recentChatInfo);
		this.m_RecentChatIndex = this.m_RecentChatList.Count - 1;
	}

	/// <summary>
	/// Redraws at once, without waiting for the throttled refresh in Update, and also redraws the
	/// small chat window when it exists.
	/// </summary>
	public void ShowChatContent()
	{
		if (this.bigWindowRecord != null)
		{
			this.bigWindowRecord.RefreshBigWindowList(this.m_CurScreenChannel);
		}
		if (ChatUI_HSCtrl.m_Singletion != null)
		{
			ChatUI_HSCtrl.m_Singletion.smallChatRecord.RefreshSmallWindowList();
		}
	}

	private void CleanChatContent()
	{
		ChatData.ClearChatCache(this.m_CurScreenChannel);
		if (this.bigWindowRecord != null)
		{
			this.ResetVoice();
			this.bigWindowRecord.RefreshBigWindowList(this.m_CurScreenChannel);
		}
		if (ChatUI_HSCtrl.m_Singletion != null)
		{
			ChatUI_HSCtrl.m_Singletion.smallChatRecord.RefreshSmallWindowList();
			ChatUI_HSCtrl.m_Singletion.hornChatRecord.RefreshHornWindowList();
		}
	}

	/// <summary>
	/// The four channel buttons close the channel dropdown and then apply layout and state, in the
	/// same order that OnShowWnd uses.
	/// </summary>
	private void OnSendBigHornChannel()
	{
		this.CloseChannelList();
		this.ChangeSendInput(ChatChannel.World, null);
		this.SetSendInputState(ChatChannel.World);
	}

	private void OnSendSmallHornChannel()
	{
		this.CloseChannelList();
		this.ChangeSendInput(ChatChannel.Global, null);
		this.SetSendInputState(ChatChannel.Global);
	}

	private void OnSendCurrentChannel()
	{
		this.CloseChannelList();
		this.ChangeSendInput(ChatChannel.Current, null);
		this.SetSendInputState(ChatChannel.Current);
	}

	private void OnSendDanceChannel()
	{
		this.CloseChannelList();
		this.ChangeSendInput(ChatChannel.DanceGroup, null);
		this.SetSendInputState(ChatChannel.DanceGroup);
	}

	private void CloseChannelList()
	{
		// Sends the "OnClick" event to the dropdown's state machine, which is how the list is
		// closed.
		this.pFSMChannelBtn.Fsm.Event("OnClick");
	}

	private void OnScreenComplexChannel(bool isChecked)
	{
		if (isChecked)
		{
			// None is used as the filter that shows all channels together.
			this.AssembleChannelText(ChatChannel.None);
		}
	}

	private void OnScreenCurrentChannel(bool isChecked)
	{
		if (isChecked)
		{
			this.AssembleChannelText(ChatChannel.Current);
		}
	}

	private void OnScreenHornChannel(bool isChecked)
	{
		if (isChecked)
		{
			this.AssembleChannelText(ChatChannel.World);
		}
	}

	private void OnScreenPrivateChannel(bool isChecked)
	{
		if (isChecked)
		{
			this.AssembleChannelText(ChatChannel.Private);
		}
	}

	private void OnScreenDanceChannel(bool isChecked)
	{
		if (isChecked)
		{
			this.AssembleChannelText(ChatChannel.DanceGroup);
		}
	}

	/// <summary>
	/// Any voice that is playing is stopped before the list is rebuilt, because the items playing
	/// it are replaced.
	/// </summary>
	private void AssembleChannelText(ChatChannel chatChannel)
	{
		this.m_CurScreenChannel = chatChannel;
		if (this.bigWindowRecord != null)
		{
			this.ResetVoice();
			this.bigWindowRecord.RefreshBigWindowList(chatChannel);
		}
	}

	/// <summary>
	/// Switches to private chat with the given player. Only the role id and name are copied into
	/// the current target. The input is selected and the voice control is set up for private chat.
	/// </summary>
	public void SetInputText(ChatWndParam param)
	{
		if (this.m_CurChatData == null)
		{
			this.m_CurChatData = new ChatWndParam();
		}
		this.m_CurChatData.m_RoleId = param.m_RoleId;
		this.m_CurChatData.m_Name = param.m_Name;
		this.m_CurChatData.m_Channel = ChatChannel.Private;
		this.ChangeSendInput(ChatChannel.Private, FriendData.GetFriendDisplayName(this.m_CurChatData.m_RoleId, this.m_CurChatData.m_Name));
		this.SetSendInputState(ChatChannel.Private);
		this.m_TxtInput.selected = true;
		if (this.m_VoiceRecord != null)
		{
			this.m_VoiceRecord.Init(ChatChannel.Private);
		}
		bool isEnabled = StaticData.SysMgr.m_bEnableVoice;
		this.SencInputState(!isEnabled);
	}

	private void OnFriendCheckEvent(bool isChecked)
	{
		if (isChecked && this.chatUI_PlayerList != null)
		{
			// The friend list is built straight away. The two mate tabs below ask the server
			// instead and wait for the success or failure reply.
			this.m_PlayerListDragPanel.ResetPosition();
			this.chatUI_PlayerList.InitList(FriendType.FriendList);
			this.m_curFriendType = FriendType.FriendList;
		}
	}

	private void OnPlayerMateCheckEvent(bool isChecked)
	{
		if (isChecked && this.chatUI_PlayerList != null)
		{
			this.m_PlayerListDragPanel.ResetPosition();
			this.m_curFriendType = FriendType.PlayerMate;
			GameMsg_C2S_GetTempListPlayerOnlineInfo gameMsg_C2S_GetTempListPlayerOnlineInfo = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
			gameMsg_C2S_GetTempListPlayerOnlineInfo.m_nListType = 0;
			MainLogic.SendMsg(gameMsg_C2S_GetTempListPlayerOnlineInfo);
			MsgWaitControl.StartWaiting(new GameMsgType[]
			{
				GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc,
				GameMsgType.MSG_S2C_GetTempListPlayerInfoFail
			});
		}
	}

	private void OnChatMateCheckEvent(bool isChecked)
	{
		if (isChecked && this.chatUI_PlayerList != null)
		{
			this.m_PlayerListDragPanel.ResetPosition();
			this.m_curFriendType = FriendType.ChatFriend;
			GameMsg_C2S_GetTempListPlayerOnlineInfo gameMsg_C2S_GetTempListPlayerOnlineInfo = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
			gameMsg_C2S_GetTempListPlayerOnlineInfo.m_nListType = 1;
			MainLogic.SendMsg(gameMsg_C2S_GetTempListPlayerOnlineInfo);
			MsgWaitControl.StartWaiting(new GameMsgType[]
			{
				GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc,
				GameMsgType.MSG_S2C_GetTempListPlayerInfoFail
			});
		}
	}

	/// <summary>
	/// A background request with no wait indicator. The reply reaches OnTempPlayerSuc or
	/// OnTempPlayerFail.
	/// </summary>
	private void RequesGetTempPlayers(FriendTempType sType)
	{
		MainLogic.SendMsg(new GameMsg_C2S_GetTempListPlayerOnlineInfo
		{
			m_nListType = (byte)sType
		});
	}

	private void SetSendInputState(ChatChannel nChannel)
	{
		string getTips = "Chat_DangQian";
		switch (nChannel)
		{
		case ChatChannel.World:
			getTips = "Chat_DaLaba";
			break;
		case ChatChannel.Global:
			getTips = "Chat_XiaoLaba";
			break;
		case ChatChannel.Current:
			getTips = "Chat_DangQian";
			break;
		case ChatChannel.Private:
			getTips = "Chat_SiLiao";
			this.m_HornTypeCtrl.SetHornChooseUI(false);
			break;
		case ChatChannel.DanceGroup:
			getTips = "Chat_Dance";
			break;
		}
		this.channelLabel.text = SystemTips.GetTipsContent(getTips);
		this.m_CurSendChannel = nChannel;
		// Changing channel moves the recall position to the newest entry.
		this.m_RecentChatIndex = this.m_RecentChatList.Count - 1;
	}

	/// <summary>
	/// Lays out the input row for the channel. In private chat the measured width of the name
	/// prefix shrinks the input and moves the input label right by the same amount. For example, an
	/// original width of 400 and a prefix 90 wide give a line width of 310, and the label moves to
	/// the original offset plus 90.
	/// </summary>
	private void ChangeSendInput(ChatChannel nChannel, string privateName)
	{
		this.SwitchToVoiceState(false);
		if (nChannel == ChatChannel.Private)
		{
			if (!this.m_PrivateNameLabel.gameObject.activeSelf)
			{
				this.m_PrivateNameLabel.gameObject.SetActive(true);
			}
			Transform transform = this.m_PrivateNameLabel.transform;
			Transform transform2 = this.m_TxtInput.label.transform;
			string text = privateName + SystemTips.GetTipsContent("All_Colon");
			int num = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(text, false, UIFont.SymbolStyle.None).x * transform.localScale.x);
			// Shortens the name until the prefix fits m_PrivateNameLength, starting with a cut at
			// 8 bytes.
			this.ErgodicNameLength(ref num, ref text, 8);
			this.m_PrivateNameLabel.text = text;
			this.m_TxtInput.label.lineWidth = this.m_txtOrgLineWidth - num;
			this.m_TxtInput.ResetLabelPosX(this.m_TxtOrgPoxX + (float)num);
			Vector3 localPosition = transform2.localPosition;
			transform2.localPosition = new Vector3(this.m_TxtOrgPoxX + (float)num, localPosition.y, localPosition.z);
		}
		else
		{
			Transform transform3 = this.m_TxtInput.label.transform;
			Vector3 localPosition2 = transform3.localPosition;
			this.m_TxtInput.label.lineWidth = this.m_txtOrgLineWidth;
			this.m_TxtInput.ResetLabelPosX(this.m_TxtOrgPoxX);
			transform3.localPosition = new Vector3(this.m_TxtOrgPoxX, localPosition2.y, localPosition2.z);
			if (this.m_PrivateNameLabel.gameObject.activeSelf)
			{
				this.m_PrivateNameLabel.gameObject.SetActive(false);
			}
		}
		// Small horn and current chat use the normal lengths, and world chat uses the horn
		// lengths. The other channels use the horn lengths only when voice is enabled in the
		// system settings.
		if (nChannel == ChatChannel.Global || nChannel == ChatChannel.Current)
		{
			this.SencInputState(true);
		}
		else if (nChannel == ChatChannel.World)
		{
			this.SencInputState(false);
		}
		else
		{
			bool isEnabled = StaticData.SysMgr.m_bEnableVoice;
			this.SencInputState(!isEnabled);
		}
	}

	/// <summary>
	/// Global has no case here and gets the default key.
	/// </summary>
	private string GetScreenChannelTips(ChatChannel nChannel)
	{
		string getTips = "Chat_DangQian";
		switch (nChannel)
		{
		case ChatChannel.World:
			getTips = "Chat_Laba";
			break;
		case ChatChannel.Current:
			getTips = "Chat_DangQian";
			break;
		case ChatChannel.Private:
			getTips = "Chat_SiLiao";
			break;
		case ChatChannel.DanceGroup:
			getTips = "Chat_Dance";
			break;
		case ChatChannel.None:
			getTips = "Chat_Quanbu";
			break;
		}
		return SystemTips.GetTipsContent(getTips);
	}

	private void OnVoiceChatButton()
	{
		// Switching is ignored while a recording is in progress, so the mode cannot change under
		// it.
		if (this.m_VoiceRecord.IsRecording())
		{
			return;
		}
		this.SwitchToVoiceState(true);
	}

	private void OnTextChatButton()
	{
		if (this.m_VoiceRecord.IsRecording())
		{
			return;
		}
		this.SwitchToVoiceState(false);
	}

	private void SwitchToVoiceState(bool inVoice)
	{
		// The flag is set even without a voice control, and it blocks the emoji, recall and send
		// buttons. The text input is hidden only when the voice control exists.
		this.m_IsOpenVoice = inVoice;
		if (this.m_VoiceRecord != null)
		{
			this.m_VoiceRecord.SetVoiceRecord(inVoice);
			this.m_TxtInput.gameObject.SetActive(!inVoice);
		}
	}

	/// <summary>
	/// Needs the length that OnCaptureSec stored earlier. If that value does not parse or is 0 or
	/// less, a too-short toast is shown and nothing is sent. Otherwise the text is a fixed prefix,
	/// the URL, and "&amp;voiceSecond=" with the seconds, for example "&amp;voiceSecond=3".
	/// </summary>
	private void OnCaptureUrl(string voice_url)
	{
		this.ResumeMusic();
		int num = 0;
		int.TryParse(this.m_VoiceSec, out num);
		if (num <= 0)
		{
			string tipsContent = SystemTips.GetTipsContent("Chat_TooShortVoice");
			GlobalFunc.ShowToast(tipsContent);
		}
		else
		{
			string sendText = "@12345@" + voice_url + "&voiceSecond=" + this.m_VoiceSec;
			this.SendChatMsg(sendText, true);
		}
	}

	private void OnCaptureSec(string voice_sec)
	{
		this.m_VoiceSec = voice_sec;
	}

	/// <summary>
	/// Works as a toggle: pressing the item that is playing stops it and resumes music, and
	/// pressing another item makes that item current. Every item is stopped first, and the URL is
	/// passed to GlobalFunc.PlayVoice in each case.
	/// </summary>
	public void PlayVoice(ChatUI_ContentItem item)
	{
		if (this.m_VoiceRecord.IsRecording())
		{
			return;
		}
		this.bigWindowRecord.StopAllVoice();
		GlobalFunc.PlayVoice(item.VoiceUrl);
		if (this.m_CurContentItem == null)
		{
			this.m_CurContentItem = item;
			item.StartPlayVoice();
			this.PauseMusic();
		}
		else if (this.m_CurContentItem.VoiceUrl.Equals(item.VoiceUrl))
		{
			this.m_CurContentItem.StopPlayVoice();
			this.m_CurContentItem = null;
			this.ResumeMusic();
		}
		else
		{
			this.m_CurContentItem = item;
			item.StartPlayVoice();
			this.PauseMusic();
		}
	}

	/// <summary>
	/// Before the current item is cleared, its URL is passed to GlobalFunc.PlayVoice again. Music
	/// is not resumed here; ResetVoice does that.
	/// </summary>
	public void StopVoice()
	{
		this.bigWindowRecord.StopAllVoice();
		if (this.m_CurContentItem != null)
		{
			GlobalFunc.PlayVoice(this.m_CurContentItem.VoiceUrl);
		}
		this.m_CurContentItem = null;
	}

	private void OnPlayVoiceEnd()
	{
		this.bigWindowRecord.StopAllVoice();
		this.ResumeMusic();
		// The end toast appears only when the current item reports AutoStop.
		if (this.m_CurContentItem != null && this.m_CurContentItem.AutoStop)
		{
			string tipsContent = SystemTips.GetTipsContent("Chat_PlayVoiceEnd");
			GlobalFunc.ShowToast(tipsContent);
		}
		this.m_CurContentItem = null;
	}

	private void OnDisconnect(GameMsgBase msg)
	{
		this.ResetVoice();
	}

	private void OnRecordEnd(string maxRecordTime)
	{
		if (this.m_VoiceRecord != null)
		{
			this.m_VoiceRecord.OnRecordAutoEnd(maxRecordTime);
		}
	}

	/// <summary>
	/// Pauses the media player and sets the volume to 0 on every scene event item's audio source
	/// that has a clip. ResumeMusic undoes this by setting those volumes to 1.
	/// </summary>
	public void PauseMusic()
	{
		MediaPlayerControl.Pause();
		SceneEventItem[] array = UnityEngine.Object.FindSceneObjectsOfType(typeof(SceneEventItem)) as SceneEventItem[];
		for (int i = 0; i < array.Length; i++)
		{
			AudioSource audio = array[i].audio;
			if (audio != null)
			{
				if (audio.clip != null)
				{
					audio.volume = 0f;
				}
			}
		}
	}

	public void ResumeMusic()
	{
		MediaPlayerControl.Resume();
		SceneEventItem[] array = UnityEngine.Object.FindSceneObjectsOfType(typeof(SceneEventItem)) as SceneEventItem[];
		for (int i = 0; i < array.Length; i++)
		{
			AudioSource audio = array[i].audio;
			if (audio != null)
			{
				if (audio.clip != null)
				{
					audio.volume = 1f;
				}
			}
		}
	}

	/// <summary>
	/// Sizes the input for the normal layout when otherActive is true and for the horn layout when
	/// it is false. In both layouts the label width is reduced by the private name prefix width
	/// while that prefix is visible.
	/// </summary>
	private void SencInputState(bool otherActive)
	{
		int num = 0;
		if (this.m_PrivateNameLabel.gameObject.activeSelf)
		{
			num = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(this.m_PrivateNameLabel.text, false, UIFont.SymbolStyle.None).x * this.m_PrivateNameLabel.transform.localScale.x);
		}
		if (otherActive)
		{
			Vector3 localScale = this.m_InputBackground.transform.localScale;
			localScale.x = this.m_OrgBackLength;
			this.m_InputBackground.transform.localScale = localScale;
			this.m_InputLabel.lineWidth = this.m_OrgLabelLength - num;
		}
		else
		{
			Vector3 localScale2 = this.m_InputBackground.transform.localScale;
			localScale2.x = this.m_HornBackLength;
			this.m_InputBackground.transform.localScale = localScale2;
			this.m_InputLabel.lineWidth = this.m_HornLabelLength - num;
		}
	}

	private void ResetVoice()
	{
		this.StopVoice();
		this.ResumeMusic();
	}

	/// <summary>
	/// Each pass takes the first length bytes of the current text in the configured charset, adds
	/// "..." and a colon, and measures it again. While the result is still too wide, it runs again
	/// with one byte fewer.
	/// </summary>
	private void ErgodicNameLength(ref int widthX, ref string showNameTxt, int length)
	{
		Transform transform = this.m_PrivateNameLabel.transform;
		if (widthX > this.m_PrivateNameLength)
		{
			byte[] bytes = Encoding.GetEncoding(GlobalFunc.GetCharsetType()).GetBytes(showNameTxt);
			showNameTxt = Encoding.GetEncoding(GlobalFunc.GetCharsetType()).GetString(bytes, 0, length);
			showNameTxt = showNameTxt + "..." + SystemTips.GetTipsContent("All_Colon");
			widthX = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(showNameTxt, false, UIFont.SymbolStyle.None).x * transform.localScale.x);
		}
		if (widthX > this.m_PrivateNameLength)
		{
			length--;
			this.ErgodicNameLength(ref widthX, ref showNameTxt, length);
		}
	}

	/// <summary>
	/// One recall entry: the sent text and the receiver name given when it was sent.
	/// </summary>
	private struct RecentChatInfo
	{
		public string m_Text;

		public string m_PrivateName;
	}
}
