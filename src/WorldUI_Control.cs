/*
 * World-scene HUD window that configures its buttons when shown and keeps them in sync with server
 * notifications. OnShowWnd docks the shared media player and message box, sends an enter-zone
 * request, and runs the Set methods. Each Set method turns a button on or off from static config,
 * activity data, platform type or item counts. HideBtn and HideForIOSReview run after the Set
 * methods so their SetActive(false) calls win, and the InitToShow coroutine then runs the
 * first-entry guide and flags the window ready. Start registers processors that re-run the
 * matching Set method when the server reports a change, and Update ticks the online-reward
 * countdown and shows the lobby guide bubble once.
 */
using System;
using System.Collections;
using UnityEngine;

public class WorldUI_Control : UIWnd
{
	[SerializeField]
	private UILabel m_CurrentLine;

	[SerializeField]
	private UILabel m_RemainTime;

	[SerializeField]
	private UIImageButton m_ThirdBtn;

	[SerializeField]
	private UIImageButton m_OnLineNotYet;

	[SerializeField]
	private UIImageButton m_OnLineTimeUp;

	[SerializeField]
	private UISprite m_DoubleExpIcon;

	[SerializeField]
	private UIImageButton m_RechargeBtn;

	[SerializeField]
	private UIImageButton m_PuzzleBtn;

	[SerializeField]
	private ParticleSystem m_PuzzlePar;

	[SerializeField]
	private UIImageButton m_DownloadBtn;

	[SerializeField]
	private Transform m_MediaPlayerDock;

	[SerializeField]
	private Transform m_BoardBubbleDock;

	[SerializeField]
	private ChatUI_HSCtrl chatUI_HSCtrl;

	[SerializeField]
	private Transform m_MsgBoxDock;

	[SerializeField]
	private UIGameSetting_Control m_UIGameSetting;

	[SerializeField]
	private UIImageButton m_InvitationCode;

	[SerializeField]
	private UIImageButton m_BtnLuckDraw;

	[SerializeField]
	private UIImageButton m_BtnVIP;

	[SerializeField]
	private GameObject m_FresherReward;

	[SerializeField]
	private GameObject m_AdultBtn;

	[SerializeField]
	private UIImageButton m_UCVIPRewardBtn;

	[SerializeField]
	private Camera m_MainCamera;

	/// <summary>
	/// Board corner transforms are projected through m_MainCamera into screen points that frame the
	/// guide highlight on the board; the quest button corners below are used the same way.
	/// </summary>
	[SerializeField]
	private Transform m_BoardTL;

	[SerializeField]
	private Transform m_BoardBR;

	[SerializeField]
	private Transform m_QuestBtnTL;

	[SerializeField]
	private Transform m_QuestBtnBR;

	[SerializeField]
	private GameObject m_FresherQuest;

	[SerializeField]
	private GameObject m_Recompenstate;

	[SerializeField]
	private TimeEggBtn_Ctrl m_TimeEggCtrl;

	[SerializeField]
	private GameObject m_FresherRewarEffect;

	[SerializeField]
	private UIImageButton m_BtnEnterLBS;

	[SerializeField]
	private GameObject m_FresherQuestEffect;

	[SerializeField]
	private UIViewGuide_Ctrl m_ViewGuide;

	[SerializeField]
	private GameObject m_SwitchPlayer;

	[SerializeField]
	private GameObject m_BtnMallShare;

	/// <summary>
	/// True when the online-reward activity has a current index above zero; Update only refreshes
	/// the countdown while this is set.
	/// </summary>
	private bool m_HasOnlineReward;

	/// <summary>
	/// Set by SetOnlineState and SetRemaindTime. Once it is true, Update stops refreshing the
	/// countdown until a server message re-runs SetOnlineState.
	/// </summary>
	private bool m_TimeUp;

	/// <summary>
	/// Latch for the lobby guide bubble in Update. Nothing here resets it, so the bubble shows at
	/// most once for this component.
	/// </summary>
	private bool m_ShowHallBubble;

	private bool m_coolDown;

	public override void OnShowWnd(WndData wndData)
	{
		m_coolDown = true;
		MediaPlayerControl.AttachMedia(m_MediaPlayerDock);
		MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
		ShowScreenChatWindow();
		SetThirdBtn();
		SetRechargeBtn();
		EnterZone();
		SetOnlineState();
		SetDoubleExpState();
		SetPuzzleBtn();
		SetInvitationCodeBtn();
		SetDownLoadBtn();
		SetFresherReward();
		SetFreshQuest();
		SetUCVIPRewardBtn();
		SetRecompenstate();
		SetAdultBtn();
		SetTimeEgg();
		SetMallShareBtn();
		// These two run after the Set calls on purpose: a button they hide stays hidden even if a
		// Set method above turned it on.
		HideBtn();
		HideForIOSReview();
		// Each show subscribes once and OnHideWnd unsubscribes once. Without the removal, every
		// later show would add another copy and SetAdultBtn would run several times per callback.
		ThirdData.m_AdultCallBk += SetAdultBtn;
		// The coroutine is hosted on MainGame.maingame rather than on this window. InitToShow may
		// hide this window and keep iterating, and Unity stops coroutines whose own GameObject is
		// deactivated.
		MainGame.maingame.StartCoroutine(InitToShow());
	}

	public override void OnHideWnd()
	{
		MediaPlayerControl.DettachMedia();
		MsgBoxUI_BoxCtrl.DettachMsgBox();
		// If a guide step is in progress, the guide overlay is hidden; otherwise only the bubble
		// tip is detached.
		if (MainLogic.ProcGuideStep != 0)
		{
			ProcGuideControl.HideGuide();
		}
		else
		{
			BubbleTipsControl.DettachBubble();
		}
		if (GlobalValue.s_Platform != Platform_Type.WL91)
		{
			GlobalFunc.SendPlatformUnityMsg(9);
		}
		ThirdData.m_AdultCallBk -= SetAdultBtn;
		base.OnHideWnd();
	}

	private void Start()
	{
		// Registered once in Start rather than in OnShowWnd, so repeated shows add no duplicate
		// processors. Most handlers simply re-run the Set method for the affected button.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnGetRewardSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.GM_UPDATE_ONLINE_REWARD_INFO, OnUpdateOnlineTimeInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.GM_UPDATE_EXTRA_EXP_ACTIVITY_STATE, OnUpdateExtraExpIcon);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyFinFirstChargeGift, OnGetFirstReChargeGift);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SyncPuzzleData, ShowPuzzleBtn);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetFresherQuestRes, OnSendFresherQuest);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_Dispatch_returnAwardInfo, ShowRecompenState);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_Get_returnAwardInfo_Response, ShowRecompenState);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_Access_returnAward_ResponseFail, OnGetRecompenstateFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_CSNotifySumRoomLuckyPkgInfor, OnSyncRoleTimeEggInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherRewardSuc, OnGetFresherRewardSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyChangeFirstRechargeGiftDisplayState, OnFirstPaymentStateChange);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, OnGetFresherQuestRewardSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyUnRewardFresherQuest, OnUnRewardFresherQuest);
	}

	private void Update()
	{
		// Refreshes the countdown each frame from shared activity data. When SetRemaindTime sees
		// zero or less, it sets m_TimeUp, and refreshing stops.
		if (m_HasOnlineReward && !m_TimeUp)
		{
			SetRemaindTime(AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain);
		}
		// Fires once, when the guide reaches the enter-lobby step. The two stand positions of slot
		// 1 are projected through the scene camera to get the highlight corners.
		if (!m_ShowHallBubble && MainLogic.ProcGuideStep == ProcGuide.World_ToEnterLobby)
		{
			m_ShowHallBubble = true;
			Vector3 position = CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition[0].position;
			Vector3 position2 = CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition[1].position;
			Vector3 screenTL = CSceneBehaviour.Current.CameraControl.TargetCamera.WorldToScreenPoint(position);
			Vector3 screenBR = CSceneBehaviour.Current.CameraControl.TargetCamera.WorldToScreenPoint(position2);
			string bubbleTips = SystemTips.GetTipsContent("ProcGuide_ToEnterLobby");
			ProcGuideControl.ShowGuide(screenTL, screenBR, BubblePos.TL, bubbleTips);
		}
	}

	private IEnumerator InitToShow()
	{
		// With no main player, the line label and guide are skipped, but message 8 is still sent
		// and the window is still flagged ready.
		if (NewPlayer.MainPlayer != null)
		{
			SwitchLineData.SetCurrentLine(NewPlayer.MainPlayer.RoleAttr.CurLineID, NewPlayer.MainPlayer.RoleAttr.CurLineName, NewPlayer.MainPlayer.RoleAttr.EnableAudition);
			m_CurrentLine.text = NewPlayer.MainPlayer.RoleAttr.CurLineName;
			if (MainLogic.FirstEnterWorld)
			{
				// The step is reset to None and advanced to World_ToPressBoard only for a player
				// whose CompleteProcGuide is 0. Otherwise the else branch below sends them
				// straight into the building.
				MainLogic.ProcGuideStep = ProcGuide.None;
				if (NewPlayer.MainPlayer.RoleAttr.CompleteProcGuide == 0)
				{
					MainLogic.ProcGuideStep = ProcGuide.World_ToPressBoard;
					MainLogic.ReportProcGuideStep();
				}
				if (CSceneBehaviour.Current != null)
				{
					WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
					if (worldScene != null)
					{
						if (MainLogic.ProcGuideStep == ProcGuide.World_ToPressBoard)
						{
							// Highlights the board and also requests all activity info from the
							// server.
							Vector3 screenTL = m_MainCamera.WorldToScreenPoint(m_BoardTL.position);
							Vector3 screenBR = m_MainCamera.WorldToScreenPoint(m_BoardBR.position);
							string bubbleTips = SystemTips.GetTipsContent("ProcGuide_ToPressBoard");
							ProcGuideControl.ShowGuide(screenTL, screenBR, BubblePos.BR, bubbleTips);
							GameMsg_C2S_GetAllActivitiesInfo msg = new GameMsg_C2S_GetAllActivitiesInfo();
							MainLogic.SendMsg(msg);
						}
						else
						{
							// The window hides itself and steps InBuilding by hand, waiting one
							// frame per MoveNext. Values the inner iterator yields are discarded,
							// so any wait instruction it returns lasts one frame.
							UIMgr.HideUI(UIID);
							IEnumerator itor = worldScene.InBuilding(UIFlag.UI_Activity);
							while (itor.MoveNext())
							{
								yield return null;
							}
						}
					}
				}
			}
			// Cleared after the first pass so the guide logic only runs on the first show after
			// the flag is set elsewhere.
			MainLogic.FirstEnterWorld = false;
		}
		GlobalFunc.SendPlatformUnityMsg(8);
		// Set last, after the possible multi-frame building transition.
		m_bReadyShow = true;
	}

	private void SetThirdBtn()
	{
		// Only the listed platforms get a logo button; any other platform leaves flag false and
		// the button hidden. The atlas defaults to AtlasTexture1, and only MUMAYI switches it to
		// AtlasTexture3.
		bool flag = false;
		string spriteName = string.Empty;
		UIAtlas atlas = CommonUI.AtlasTexture1;
		if (GlobalValue.s_Platform == Platform_Type.PPHelp)
		{
			flag = true;
			spriteName = "pp_logo";
		}
		else if (GlobalValue.s_Platform == Platform_Type.TONGBUTUI)
		{
			flag = true;
			spriteName = "tongbutui-logo";
		}
		else if (GlobalValue.s_Platform == Platform_Type.VIVO)
		{
			flag = true;
			spriteName = "vivologo";
		}
		else if (GlobalValue.s_Platform == Platform_Type.KUAIYONG)
		{
			flag = true;
			spriteName = "kuaiyong_logo";
		}
		else if (GlobalValue.s_Platform == Platform_Type.MUMAYI)
		{
			flag = true;
			atlas = CommonUI.AtlasTexture3;
			spriteName = "mumayi";
		}
		else if (GlobalValue.s_Platform == Platform_Type.AISI)
		{
			flag = true;
			atlas = CommonUI.AtlasTexture1;
			spriteName = "aisi";
		}
		if (flag)
		{
			m_ThirdBtn.gameObject.SetActive(true);
			m_ThirdBtn.target.atlas = atlas;
			m_ThirdBtn.target.spriteName = spriteName;
			// The scale comes from the chosen sprite, so logos of different sizes keep their
			// proportions.
			m_ThirdBtn.target.transform.localScale = GlobalFunc.SpriteScale(m_ThirdBtn.target.atlas, m_ThirdBtn.target.spriteName);
			// All three states use the same sprite, so the logo does not change on hover or press.
			m_ThirdBtn.normalSprite = spriteName;
			m_ThirdBtn.hoverSprite = spriteName;
			m_ThirdBtn.pressedSprite = spriteName;
		}
		else
		{
			m_ThirdBtn.gameObject.SetActive(false);
		}
	}

	private void SetRechargeBtn()
	{
		if (StaticData.SysMgr.m_OpenCharge)
		{
			m_RechargeBtn.gameObject.SetActive(true);
			string text = string.Empty;
			// "shouchong_1" is used only when the first-recharge feature is open and the player
			// has not recharged yet; in every other case it is "chongzhi_1".
			text = ((!StaticData.SysMgr.m_FirstRechargeOpen || NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge) ? "chongzhi_1" : "shouchong_1");
			m_RechargeBtn.target.spriteName = text;
			m_RechargeBtn.normalSprite = text;
			m_RechargeBtn.hoverSprite = text;
			m_RechargeBtn.pressedSprite = text;
		}
		else
		{
			m_RechargeBtn.gameObject.SetActive(false);
		}
	}

	private void SetDoubleExpState()
	{
		m_DoubleExpIcon.gameObject.SetActive(ExtraExpData.m_ExtraExpOpen);
	}

	private void SetOnlineState()
	{
		// A current index of 0 or less means there is no pending reward, and both online buttons
		// are hidden. A remaining time of 0 or less means the reward is ready.
		m_HasOnlineReward = ((AllActivityData.m_OnLineTimeInfo.m_CurIndex <= 0) ? false : true);
		m_TimeUp = ((AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain <= 0f) ? true : false);
		if (m_HasOnlineReward)
		{
			m_OnLineNotYet.gameObject.SetActive(!m_TimeUp);
			m_OnLineTimeUp.gameObject.SetActive(m_TimeUp);
		}
		else
		{
			m_OnLineNotYet.gameObject.SetActive(false);
			m_OnLineTimeUp.gameObject.SetActive(false);
		}
	}

	private void SetRemaindTime(float times)
	{
		if (times > 0f)
		{
			m_TimeUp = false;
			m_OnLineNotYet.gameObject.SetActive(true);
			m_OnLineTimeUp.gameObject.SetActive(false);
			// Whole days are dropped and fractions are truncated. For example, 3725.5 gives 3725 %
			// 86400 / 3600 = 1, then 125 / 60 = 2, then 3725 % 60 = 5, shown as "01:02:05". An
			// input of 90000 shows "01:00:00".
			int num = (int)(times % 86400f) / 3600;
			int num2 = (int)(times % 3600f) / 60;
			int num3 = (int)times % 60;
			m_RemainTime.text = num.ToString("D2") + ":" + num2.ToString("D2") + ":" + num3.ToString("D2");
		}
		else
		{
			m_TimeUp = true;
			m_OnLineNotYet.gameObject.SetActive(false);
			m_OnLineTimeUp.gameObject.SetActive(true);
		}
	}

	private string SetRequiareTime(int times)
	{
		string text = string.Empty;
		// Uses the same split as SetRemaindTime, but zero parts are left out. For example, 3605
		// gives "1" plus the hour text followed by "5" plus the second text. An input of 0, or any
		// whole number of days, returns an empty string.
		int num = times % 86400 / 3600;
		int num2 = times % 3600 / 60;
		int num3 = times % 60;
		if (num > 0)
		{
			text = text + num + SystemTips.GetTipsContent("ItemBag_Hour");
		}
		if (num2 > 0)
		{
			text = text + num2 + SystemTips.GetTipsContent("ItemBag_Minute");
		}
		if (num3 > 0)
		{
			text = text + num3 + SystemTips.GetTipsContent("ItemBag_Second");
		}
		return text;
	}

	private void SetPuzzleBtn()
	{
		if (PuzzleData.m_PuzzleOpen)
		{
			m_PuzzleBtn.gameObject.SetActive(true);
			bool flag = false;
			// Shows the hint particle if any puzzle not yet completed can be progressed with items
			// in the bag. An empty list leaves the particle off.
			for (int i = 0; i < PuzzleData.m_PuzzleList.Count; i++)
			{
				uint itemTotalCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(PuzzleData.m_PuzzleList[i].m_NormalItem.m_nItemID);
				uint itemTotalCount2 = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nItemID);
				// Puzzles with a completion time above zero are skipped even when the player holds
				// their items.
				if (PuzzleData.m_PuzzleList[i].m_CompleteTime > 0)
				{
					continue;
				}
				// The special-item path needs a required count above zero. Without that check, a
				// zero requirement would always be met by holding none.
				if (itemTotalCount >= PuzzleData.m_PuzzleList[i].m_NormalItem.m_nCount || (itemTotalCount2 >= PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount && PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount > 0))
				{
					flag = true;
					break;
				}
			}
			m_PuzzlePar.gameObject.SetActive(flag);
		}
		else
		{
			m_PuzzleBtn.gameObject.SetActive(false);
		}
	}

	private void SetInvitationCodeBtn()
	{
		m_InvitationCode.gameObject.SetActive(StaticData.SysMgr.m_InvitationIsOpen);
	}

	private void SetDownLoadBtn()
	{
		m_DownloadBtn.gameObject.SetActive((GlobalValue.s_PackageType == Package_Type.New) ? true : false);
	}

	private void SetUCVIPRewardBtn()
	{
		// Only ever turns the button on. On other platforms it keeps whatever active state it
		// already has.
		if (GlobalValue.s_Platform == Platform_Type.UCWeb)
		{
			m_UCVIPRewardBtn.gameObject.SetActive(true);
		}
	}

	private void EnterZone()
	{
		GameMsg_C2S_EnterZone gameMsg_C2S_EnterZone = new GameMsg_C2S_EnterZone();
		gameMsg_C2S_EnterZone.m_nLocation = 0;
		MainLogic.SendMsg(gameMsg_C2S_EnterZone);
	}

	private void ShowScreenChatWindow()
	{
		if (chatUI_HSCtrl != null)
		{
			chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
			chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
		}
	}

	private void OnClickSigninBtn()
	{
		GameMsg_C2S_GetCheckInfo msg = new GameMsg_C2S_GetCheckInfo();
		MainLogic.SendMsg(msg);
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetCheckInInfoResult);
	}

	private void OnClickSwitchLineBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_SwitchLine, null);
	}

	private void OnClickOnLineRewardBtn()
	{
		// Does nothing while the online-time activity is closed. Otherwise it opens the activity
		// center on activity type 9, passing this window's UIID.
		if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen)
		{
			ActCenWndParam actCenWndParam = new ActCenWndParam();
			actCenWndParam.m_UiId = UIID;
			actCenWndParam.m_ActType = 9;
			UIMgr.ShowUISync(UIFlag.UI_ActivityCenter, actCenWndParam);
		}
	}

	private void ClickLobbyBtn()
	{
		if (CSceneBehaviour.Current != null)
		{
			WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if (worldScene != null)
			{
				worldScene.EnterBuilding(UIFlag.UI_Lobby);
			}
		}
	}

	private void ClickMallBtn()
	{
		if (CSceneBehaviour.Current != null)
		{
			WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if (worldScene != null)
			{
				worldScene.EnterBuilding(UIFlag.UI_Mall);
			}
		}
	}

	private void ClickDanceGroupHall()
	{
		if (CSceneBehaviour.Current != null)
		{
			WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if (worldScene != null)
			{
				worldScene.EnterBuilding(UIFlag.UI_DanceGroupHall);
			}
		}
	}

	private void OnClickThirdBtn()
	{
		GlobalFunc.SendPlatformUnityMsg(3);
	}

	private void OnClickRecharge()
	{
		// Gated on m_RechargeOpen, while button visibility uses m_OpenCharge, so a visible button
		// can still show the not-open tip.
		if (StaticData.SysMgr.m_RechargeOpen)
		{
			// The first-recharge window opens only while that feature is open and the player has
			// never recharged. Every other case asks the server whether recharge rewards are
			// enabled and waits for the success message.
			if (StaticData.SysMgr.m_FirstRechargeOpen)
			{
				if (NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge)
				{
					GameMsg_C2S_RechargeRewardEnable msg = new GameMsg_C2S_RechargeRewardEnable();
					MainLogic.SendMsg(msg);
					MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RechargeRewardsEnableSuc);
				}
				else
				{
					UIMgr.ShowUISync(UIFlag.UI_FirstRecharge, null);
				}
			}
			else
			{
				GameMsg_C2S_RechargeRewardEnable msg2 = new GameMsg_C2S_RechargeRewardEnable();
				MainLogic.SendMsg(msg2);
				MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RechargeRewardsEnableSuc);
			}
		}
		else
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
		}
	}

	private void OnClickLuckDrawBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_LuckDraw, null);
	}

	private void OnClickPuzzleBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_Puzzle, null);
		// The hint effect stays off after the puzzle window is opened, until the next SetPuzzleBtn
		// recomputes it.
		m_PuzzlePar.gameObject.SetActive(false);
	}

	private void OnClickGetUCVIPReward()
	{
		// Disabled until getUCVIPInfoFromUC runs and re-enables it, which blocks repeated
		// requests.
		m_UCVIPRewardBtn.isEnabled = false;
		GlobalFunc.SendPlatformUnityMsg(15);
	}

	private void getUCVIPInfoFromUC(string result)
	{
		m_UCVIPRewardBtn.isEnabled = true;
		// The "UCNetError" result string is itself used as the tips key for the message shown.
		if (result.Equals("UCNetError"))
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(result), null);
			return;
		}
		// The reply is split on the literal "&@&", and only the first field is read as the VIP
		// level. For example, "3&@&abc" reports level 3, while a non-numeric first field reports
		// nothing.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("&@&");
		string[] array = regex.Split(result);
		string s = array[0];
		int result2 = 0;
		if (int.TryParse(s, out result2))
		{
			ReportUCVipLevel(result2);
		}
	}

	private void ReportUCVipLevel(int vipLevel)
	{
		// Negative levels are ignored. Level 0 is still stored and sent to the server, but no wait
		// is started; that happens only for levels above 0.
		if (vipLevel >= 0)
		{
			UCVIPData.getInstance().UCVIPLevel = vipLevel;
			GameMsg_C2S_GetUCVIPStatue msg = new GameMsg_C2S_GetUCVIPStatue
			{
				level = vipLevel
			};
			MainLogic.SendMsg(msg);
			if (vipLevel > 0)
			{
				MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail);
			}
		}
	}

	private void OnBoardToShow()
	{
		// Acts only at the press-board step, so later board clicks do not move the guide again. It
		// advances the guide to the quest button, reports the step, and frames the quest button.
		if (MainLogic.ProcGuideStep == ProcGuide.World_ToPressBoard)
		{
			MainLogic.ProcGuideStep = ProcGuide.World_ToPressQuest;
			MainLogic.ReportProcGuideStep();
			Vector3 screenTL = m_MainCamera.WorldToScreenPoint(m_QuestBtnTL.position);
			Vector3 screenBR = m_MainCamera.WorldToScreenPoint(m_QuestBtnBR.position);
			string bubbleTips = SystemTips.GetTipsContent("ProcGuide_ToPressQuest");
			ProcGuideControl.ShowGuide(screenTL, screenBR, BubblePos.TL, bubbleTips);
		}
	}

	private void OnGetRewardSuc(GameMsgBase msg)
	{
		SetOnlineState();
	}

	private void OnUpdateOnlineTimeInfo(GameMsgBase msg)
	{
		SetOnlineState();
	}

	private void OnUpdateExtraExpIcon(GameMsgBase msg)
	{
		m_DoubleExpIcon.gameObject.SetActive(ExtraExpData.m_ExtraExpOpen);
	}

	private void OnGetFirstReChargeGift(GameMsgBase msg)
	{
		SetRechargeBtn();
	}

	private void ShowPuzzleBtn(GameMsgBase msg)
	{
		SetPuzzleBtn();
	}

	private void OnClick_GameSetting()
	{
		// The settings panel reference is optional; with none assigned, the click does nothing.
		if (null != m_UIGameSetting)
		{
			m_UIGameSetting.ShowGameSetting(true);
		}
	}

	private void OnClickVIP()
	{
		UIMgr.ShowUISync(UIFlag.UI_VIP, null);
	}

	private void OnClickInvitationCodeBtn()
	{
		GameMsg_C2S_GetInvitationInviterInfo msg = new GameMsg_C2S_GetInvitationInviterInfo();
		MainLogic.SendMsg(msg);
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc, GameMsgType.MSG_S2C_GetInvitationInviterInfoFail);
	}

	private void OnClickDownloadBtn()
	{
		TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, GlobalValue.PackageSize), OnClickYesCallBk, null);
	}

	private void OnClickYesCallBk()
	{
		GlobalFunc.ShowDownloadPackage();
	}

	private void HideForIOSReview()
	{
		// Unlike HideBtn, this touches only buttons the review flag must hide. Note that later
		// handlers such as ShowPuzzleBtn or ShowRecompenState can turn some of these back on,
		// since they call the Set methods directly.
		if (StaticData.SysMgr.m_bHideForIos)
		{
			m_ThirdBtn.gameObject.SetActive(false);
			m_PuzzleBtn.gameObject.SetActive(false);
			m_DownloadBtn.gameObject.SetActive(false);
			m_InvitationCode.gameObject.SetActive(false);
			m_BtnLuckDraw.gameObject.SetActive(false);
			m_BtnVIP.gameObject.SetActive(false);
			m_FresherReward.SetActive(false);
			m_AdultBtn.SetActive(false);
			m_FresherQuest.SetActive(false);
			m_Recompenstate.SetActive(false);
			m_FresherRewarEffect.SetActive(false);
			m_BtnEnterLBS.gameObject.SetActive(false);
			m_FresherQuestEffect.SetActive(false);
			m_SwitchPlayer.SetActive(false);
			m_BtnMallShare.SetActive(false);
		}
	}

	private void HideBtn()
	{
		// Uses the same flag as SetRechargeBtn, so the two agree on recharge visibility.
		m_RechargeBtn.gameObject.SetActive(StaticData.SysMgr.m_OpenCharge);
		m_BtnLuckDraw.gameObject.SetActive(StaticData.SysMgr.m_OpenLuckyDraw);
		// Function switch 1 controls the nearby-players button. A missing key hides it.
		if (StaticData.SysMgr.m_functionSwitchDic.ContainsKey(1))
		{
			m_BtnEnterLBS.gameObject.SetActive(StaticData.SysMgr.m_functionSwitchDic[1]);
		}
		else
		{
			m_BtnEnterLBS.gameObject.SetActive(false);
		}
		// The switch-player button is hidden on every show.
		m_SwitchPlayer.SetActive(false);
	}

	private void OnClickFresherReward()
	{
		UIMgr.ShowUISync(UIFlag.UI_FresherReward, null);
	}

	private void SetFresherReward()
	{
		m_FresherReward.SetActive(AllActivityData.m_FresherRewardDataInfo.m_bIsOpen);
		// The effect follows unreceived rewards independently of whether the activity is open.
		m_FresherRewarEffect.SetActive(AllActivityData.m_FresherRewardDataInfo.HasUnReceivedFresherReward());
	}

	private void SetAdultBtn()
	{
		// Also invoked through ThirdData.m_AdultCallBk while the window is shown. The button
		// appears only when ThirdData.Adult is 0.
		m_AdultBtn.SetActive((ThirdData.Adult == 0) ? true : false);
	}

	private void OnClickAdultBtn()
	{
		GlobalFunc.SendPlatformUnityMsg(14);
	}

	private void OnClickFresherQuest()
	{
		RequestFresherQuestData();
	}

	private void SetFreshQuest()
	{
		m_FresherQuest.SetActive(FresherQuestData.m_bIsOpen);
		// The effect is updated only while the quest is open; when it is closed, the effect keeps
		// its last state.
		if (FresherQuestData.m_bIsOpen)
		{
			m_FresherQuestEffect.SetActive(FresherQuestData.HasUnReceivedQuestReward());
		}
	}

	/// <summary>
	/// Response to RequestFresherQuestData. It refreshes the button first, then opens the quest
	/// window, or shows the server's error key as a tip when the quest is closed.
	/// </summary>
	private void OnSendFresherQuest(GameMsgBase msg)
	{
		SetFreshQuest();
		if (FresherQuestData.m_bIsOpen)
		{
			UIMgr.ShowUISync(UIFlag.UI_FresherQuest, null);
		}
		else
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(FresherQuestData.m_strError), null);
		}
	}

	private void RequestFresherQuestData()
	{
		GameMsg_C2S_SendFresherQuest msg = new GameMsg_C2S_SendFresherQuest();
		MainLogic.SendMsg(msg);
	}

	private void SetRecompenstate()
	{
		m_Recompenstate.SetActive(RecompenstateData.m_IsOpen);
	}

	private void OnClickRecompenstate()
	{
		GameMsg_C2S_GetRecompenstate msg = new GameMsg_C2S_GetRecompenstate();
		MainLogic.SendMsg(msg);
	}

	private void ShowRecompenState(GameMsgBase msg)
	{
		SetRecompenstate();
	}

	private void OnGetRecompenstateFail(GameMsgBase msg)
	{
		// The cast assumes this processor only receives the fail message type registered in Start.
		GameMsg_S2C_GetRecompenstateFail gameMsg_S2C_GetRecompenstateFail = msg as GameMsg_S2C_GetRecompenstateFail;
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(gameMsg_S2C_GetRecompenstateFail.m_strError), null);
		SetRecompenstate();
	}

	private void SetTimeEgg()
	{
		if (m_TimeEggCtrl != null)
		{
			m_TimeEggCtrl.Init();
		}
	}

	private void OnSyncRoleTimeEggInfo(GameMsgBase msg)
	{
		SetTimeEgg();
	}

	private void OnGetFresherRewardSuc(GameMsgBase msg)
	{
		SetFresherReward();
	}

	private void OnClickEnterLBS()
	{
		// Player setting 2 gates the nearby-players list. Zero shows the disabled tip; a missing
		// key makes the click do nothing.
		if (PlayerSetting.m_SomePlayerSetting.ContainsKey(2))
		{
			if (PlayerSetting.m_SomePlayerSetting[2] != 0)
			{
				UIMgr.ShowUISync(UIFlag.UI_Friend, FriendType.NearPlayerList);
			}
			else
			{
				string tipsBoxMessage = SystemTips.GetTipsContent("LBS_Disabled");
				TipsBoxControl.ShowOKTipsBox(tipsBoxMessage, null);
			}
		}
	}

	private void OnGetNearbyPlayers(GameMsgBase msg)
	{
		GameMsg_S2C_NearbyPlayers gameMsg_S2C_NearbyPlayers = msg as GameMsg_S2C_NearbyPlayers;
		// Only info type 0 opens the map; other types are ignored here.
		if (gameMsg_S2C_NearbyPlayers.m_LBSGetInfoType == 0)
		{
			OnEnterMap();
		}
	}

	private void OnEnterMap()
	{
		// Each nearby player is written as "name,sexcode,roleID,x,y#". Players whose m_nSex is 1
		// get code 0 and all others get code 1. For example, a role named A with sex 1, ID 42 at
		// (1.5, 2) adds "A,0,42,1.5,2#".
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		foreach (NearbyPlayer nearbyPlayer in FriendData.m_nearbyPlayerList)
		{
			stringBuilder.Append(nearbyPlayer.m_strRoleName + ",");
			stringBuilder.Append((nearbyPlayer.m_nSex != 1) ? "1," : "0,");
			stringBuilder.Append(nearbyPlayer.m_nRoleID + ",");
			stringBuilder.Append(nearbyPlayer.m_fX + ",");
			stringBuilder.Append(nearbyPlayer.m_fY + "#");
		}
		string text = string.Empty;
		string text2 = "default,";
		string text3 = "0,";
		string text4 = "1,";
		if (NewPlayer.MainPlayer != null && NewPlayer.MainPlayer.RoleAttr != null)
		{
			PlayerAttr roleAttr = NewPlayer.MainPlayer.RoleAttr;
			text2 = roleAttr.RoleName + ",";
			// The player's own entry uses the same layout, with sex code 0 for IsBoy.
			text3 = (roleAttr.IsBoy ? "0," : "1,");
			text4 = roleAttr.RoleID + ",";
			text = text2 + text3 + text4 + FriendData.m_OwnPlayerPostion.x + "," + FriendData.m_OwnPlayerPostion.y + "#";
			// Passes the nearby list and the player's own entry to the Java method getUserLBS on
			// the current Android activity. The using blocks dispose both Java references.
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidJavaObject.Call("getUserLBS", stringBuilder.ToString(), text);
				}
			}
		}
		else
		{
			Debug.LogError("MainPlayer reference miss, can not enter map");
		}
	}

	private void OnFirstPaymentStateChange(GameMsgBase msg)
	{
		SetRechargeBtn();
	}

	private void OnGetFresherQuestRewardSuc(GameMsgBase msg)
	{
		SetFreshQuest();
	}

	private void OnUnRewardFresherQuest(GameMsgBase msg)
	{
		SetFreshQuest();
	}

	private void OnClick_ReviewTeaching()
	{
		m_ViewGuide.ShowGameSetting(true);
	}

	private void OnClickSwtichPlayer()
	{
	}

	private void SetMallShareBtn()
	{
		m_BtnMallShare.SetActive(AllActivityData.m_MallShareActivitiInfo.m_ActivityOpen);
	}

	private void OnClickMallShare()
	{
		// Does nothing while the mall-share activity is closed. Otherwise it opens the activity
		// center on type 12, like the online-reward button does with type 9.
		if (AllActivityData.m_MallShareActivitiInfo.m_ActivityOpen)
		{
			ActCenWndParam actCenWndParam = new ActCenWndParam();
			actCenWndParam.m_UiId = UIID;
			actCenWndParam.m_ActType = 12;
			UIMgr.ShowUISync(UIFlag.UI_ActivityCenter, actCenWndParam);
		}
	}
}
