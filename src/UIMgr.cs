/*
 * Keeps one window per UIFlag in s_Wnds and drives each window's show and hide steps. CreateWnd
 * clones the prefab that UIWndLoader has already loaded, puts the clone under UIWndLoader.UIRoot,
 * finds its window component by the type listed in s_WndTypes and caches it. ShowWnd clears
 * ReadyShow, activates the window and calls OnShowWnd. HideUI calls OnHideWnd and then deactivates
 * the window. The async show first prepares the window, so it is loaded and built hidden, then
 * hides hideFlag, shows the window and waits for ReadyShow. The sync show needs the prefab loaded
 * beforehand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens, hides and destroys the windows by their UIFlag. A window is built from its prefab (the
/// file named after its flag) on first use and kept, hidden when closed, until DestoryAllUI. The
/// optional last argument of the show calls names a window to hide first, usually the caller.
/// </summary>
public class UIMgr
{
	/// <summary>
	/// The window component each flag's prefab carries. A flag without an entry gets a plain UIWnd.
	/// </summary>
	private static Dictionary<UIFlag, Type> s_WndTypes = new Dictionary<UIFlag, Type>()
	{
		{ UIFlag.UI_OwnLogin, typeof(OwnLoginControl) },
		{ UIFlag.UI_CreateRole, typeof(CreateRoleControl) },
		{ UIFlag.UI_World, typeof(WorldUI_Control) },
		{ UIFlag.UI_Lobby, typeof(LobbyUI_Ctrl) },
		{ UIFlag.UI_Room, typeof(RoomUI_Control) },
		{ UIFlag.UI_MusicChoose, typeof(MusicChooseUI_Control) },
		{ UIFlag.UI_InfoCard, typeof(InfocardUI_Control) },
		{ UIFlag.UI_Chat, typeof(ChatUI_Ctrl) },
		{ UIFlag.UI_Friend, typeof(FriendUI_Ctrl) },
		{ UIFlag.UI_Friend_Apply, typeof(FriendUI_ApplyCtrl) },
		{ UIFlag.UI_Friend_Accept, typeof(FriendUI_AcceptCtrl) },
		{ UIFlag.UI_Signin, typeof(SigninUI_Control) },
		{ UIFlag.UI_ItemBag, typeof(ItemBagControl) },
		{ UIFlag.UI_Mall, typeof(UIMallControl) },
		{ UIFlag.UI_MallCart, typeof(CartControl) },
		{ UIFlag.UI_Activity, typeof(ActivityControl) },
		{ UIFlag.UI_Desire, typeof(DesireControl) },
		{ UIFlag.UI_Mail, typeof(MailUI_Ctrl) },
		{ UIFlag.UI_MailWriter, typeof(WriteMail) },
		{ UIFlag.UI_AskForBy, typeof(GoodsAskForBy) },
		{ UIFlag.UI_Invitee, typeof(LobbyUI_DRoomInvitee) },
		{ UIFlag.UI_Quest, typeof(QuestUI_Ctrl) },
		{ UIFlag.UI_MyWish, typeof(MyWishUI_Control) },
		{ UIFlag.UI_SwitchLine, typeof(SwitchLineUI_Controle) },
		{ UIFlag.UI_Score, typeof(MatchResultUI_Control) },
		{ UIFlag.UI_TaiGu, typeof(TaiguControl) },
		{ UIFlag.UI_Tranditional, typeof(TranditionalControl) },
		{ UIFlag.UI_Osu, typeof(COsuControl) },
		{ UIFlag.UI_Rhythm, typeof(RhythmControl) },
		{ UIFlag.UI_Reward, typeof(RewardUI_Control) },
		{ UIFlag.UI_RewardLevUp, typeof(RewardUI_ControlForLevUp) },
		{ UIFlag.UI_FirstRecharge, typeof(FirstReChargeUI_Control) },
		{ UIFlag.UI_ReCharge, typeof(ReChargeUI_Ctrl) },
		{ UIFlag.UI_MsgBox, typeof(MsgBoxUI_Ctrl) },
		{ UIFlag.UI_CommunitySharing, typeof(CommunitySharingUI_Ctrl) },
		{ UIFlag.UI_MyDanceGroup, typeof(MyDanceGroupUI_Control) },
		{ UIFlag.UI_DanceGroupInfo, typeof(DanceGroupHallUI_Infomation) },
		{ UIFlag.UI_DanceGroupHall, typeof(DanceGroupHallUI_Control) },
		{ UIFlag.UI_Couple_Apply, typeof(CoupleUI_ApplyControl) },
		{ UIFlag.UI_Couple_Accept, typeof(CoupleUI_AcceptControl) },
		{ UIFlag.UI_Couple_AppRes, typeof(CoupleUI_AppResControl) },
		{ UIFlag.UI_Couple_Separate, typeof(CoupleUI_SeparateControl) },
		{ UIFlag.UI_Couple_Info, typeof(CoupleUI_InfoControl) },
		{ UIFlag.UI_Couple_Remind, typeof(PersonalBoard_CoupleRemind) },
		{ UIFlag.UI_WeddingHall, typeof(WeddingHallUI_Control) },
		{ UIFlag.UI_WeddingRoom, typeof(WeddingRoomUI_Control) },
		{ UIFlag.UI_WeddingStart, typeof(WeddingRoomUI_Wedding) },
		{ UIFlag.UI_RoomKick, typeof(RoomUI_RoomKick) },
		{ UIFlag.UI_VIP, typeof(VIPUI_Control) },
		{ UIFlag.UI_PhotoUpload, typeof(PhotoUploadUI_Ctrl) },
		{ UIFlag.UI_PhotoScan, typeof(PhotoScanUI_Ctrl) },
		{ UIFlag.UI_Festival, typeof(FestivalUI_Control) },
		{ UIFlag.UI_ActivityCenter, typeof(ActivityCenterUI_Control) },
		{ UIFlag.UI_LuckDraw, typeof(LuckDrawUI_Control) },
		{ UIFlag.UI_Studio_Create, typeof(StudioUI_CreateCtrl) },
		{ UIFlag.UI_Studio_Interior, typeof(StudioUI_InteriorCtrl) },
		{ UIFlag.UI_Studio_Invitee, typeof(StudioUI_Invitee) },
		{ UIFlag.UI_Puzzle, typeof(PuzzleUI_Control) },
		{ UIFlag.UI_AmusementRoom, typeof(AmusementUI_Control) },
		{ UIFlag.UI_AmusementHall, typeof(AmusementHall_Control) },
		{ UIFlag.UI_AmusementInvite, typeof(AmusementInvite_Control) },
		{ UIFlag.UI_AmusementInviteDevice, typeof(AmusementUI_GetRequest) },
		{ UIFlag.UI_Recruit, typeof(RecruitUI_Ctrl) },
		{ UIFlag.UI_HeartBeat, typeof(HeartBeatUI_Control) },
		{ UIFlag.UI_HeartBeatMakeFriend, typeof(HeartBeatUI_MakeFriendControl) },
		{ UIFlag.UI_FresherReward, typeof(UIFresherRewardCtrl) },
		{ UIFlag.UI_ActivityXuliang, typeof(ActivityXuliangUI_Control) },
		{ UIFlag.UI_LiveLobby, typeof(LiveLobbyUI_Ctrl) },
		{ UIFlag.UI_LiveRoom, typeof(LiveRoomUI_Ctrl) },
		{ UIFlag.UI_LiveRoomScore, typeof(LiveRoomScoreUI_Ctrl) },
		{ UIFlag.UI_LiveRoomCountDown, typeof(LiveRoomCountDownUI_Ctrl) },
		{ UIFlag.UI_LiveRoomDancerHot, typeof(LiveRoomDancerHot_Ctrl) },
		{ UIFlag.UI_LiveRoomAuditionScore, typeof(LiveRoomAuditionScore_Ctrl) },
		{ UIFlag.UI_UCVIPReward, typeof(UI_UCVIPControl) },
		{ UIFlag.UI_FresherQuest, typeof(UIFresherQuest_Ctrl) },
		{ UIFlag.UI_ConstellationLobby, typeof(ConstellationUI_Control) },
		{ UIFlag.UI_TimeEggState, typeof(TimeEggState_Ctrl) },
		{ UIFlag.UI_TimeEggReward, typeof(TimeEggRewardUI_Ctrl) },
		{ UIFlag.UI_TimeEggSetting, typeof(TimeEggSetting_Ctrl) },
		{ UIFlag.UI_TimeEggMessage, typeof(TimeEggUI_Message) },
		{ UIFlag.UI_EncounterReward, typeof(UI_EncounterReward_Ctrl) },
		{ UIFlag.UI_EncounterStart, typeof(UI_EncounterStart_Ctrl) },
		{ UIFlag.UI_NoviceTeaching, typeof(NoviceTeachContr) },
		{ UIFlag.UI_Guide, typeof(GuideUI_Control) },
		{ UIFlag.UI_GuideRhythm, typeof(GuideUI_Control) },
		{ UIFlag.UI_LanternWorld, typeof(LanternWorldUI_Control) },
		{ UIFlag.UI_LanternCrystalTrade, typeof(LanternCrystalUI_Control) },
		{ UIFlag.UI_LanternZone, typeof(LanternZoneUI_Control) },
		{ UIFlag.UI_LanternHelpProp, typeof(LanternPropUI_Control) },
		{ UIFlag.UI_LanternStageScore, typeof(LanternStageScoreUI_Control) },
		{ UIFlag.UI_LanternLeaderboard, typeof(LanternBoardUI_Control) },
		{ UIFlag.UI_LanternStory, typeof(LanternStroyUI_Control) },
		{ UIFlag.UI_LanternInvite, typeof(LanternInviteUI_Control) },
		{ UIFlag.UI_PlayerBuff, typeof(PlayerBuffUI_Ctrl) },
	};

	/// <summary>
	/// CreateWnd adds the entries and only DestoryAllUI's Clear removes them. A destroyed window
	/// still has its entry, but Unity's overloaded null check makes GetUIWnd's result compare equal
	/// to null.
	/// </summary>
	private static Dictionary<UIFlag, UIWnd> s_Wnds = new Dictionary<UIFlag, UIWnd>();

	/// <summary>
	/// The prefab must have been loaded already (UIWndLoader.PrepareUI loads them all).
	/// </summary>
	public static void ShowUISync(UIFlag uiFlag, object exData = null, UIFlag hideFlag = UIFlag.None)
	{
		// If hideFlag is uiFlag itself, a showing window gets OnHideWnd and then OnShowWnd again.
		if (hideFlag != UIFlag.None)
		{
			HideUI(hideFlag);
		}
		// CreateWnd returns null when the prefab is not loaded or lacks its component, and ShowWnd
		// then does nothing.
		ShowWnd(CreateWnd(uiFlag), exData);
	}

	/// <summary>
	/// Ends when the window reports ReadyShow.
	/// </summary>
	public static IEnumerator ShowUIAsync(UIFlag uiFlag, object exData = null, UIFlag hideFlag = UIFlag.None)
	{
		// The inner enumerator is stepped by hand, yielding one frame per step, rather than handed
		// to Unity.
		IEnumerator itor = PrepareUIAsync(uiFlag);
		while (itor.MoveNext())
		{
			yield return null;
		}

		if (hideFlag != UIFlag.None)
		{
			HideUI(hideFlag);
		}

		// Null here if loading or building failed; the show is then skipped and the wait below
		// ends at once.
		UIWnd wnd = GetUIWnd(uiFlag);
		ShowWnd(wnd, exData);
		// ShowWnd sets ReadyShow false and the base OnShowWnd sets it true again, so a window
		// keeping the base behaviour needs no extra frame. A window that sets ReadyShow later
		// keeps this coroutine waiting until it does.
		while (wnd != null && !wnd.ReadyShow)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Loads and builds the window without showing it, so it has run OnAwake when this ends.
	/// </summary>
	public static IEnumerator PrepareUIAsync(UIFlag uiFlag)
	{
		// A live cached window, shown or hidden, is left as it is; only a missing or destroyed one
		// is loaded and built.
		if (GetUIWnd(uiFlag) == null)
		{
			IEnumerator itor = UIWndLoader.LoadWndAsync(uiFlag.ToString());
			while (itor.MoveNext())
			{
				yield return null;
			}

			UIWnd wnd = CreateWnd(uiFlag);
			if (wnd != null)
			{
				// Inactive means IsShowing reports false and the window stays unseen until ShowWnd
				// activates it.
				wnd.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides every other showing window, then shows this one.
	/// </summary>
	public static IEnumerator SwitchUIAsync(UIFlag uiFlag, object exData = null)
	{
		// The keys are copied first, so a window callback that builds another window does not
		// change the dictionary while it is being walked.
		foreach (UIFlag flag in new List<UIFlag>(s_Wnds.Keys))
		{
			if (flag != uiFlag)
			{
				HideUI(flag);
			}
		}

		IEnumerator itor = ShowUIAsync(uiFlag, exData);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	/// <summary>
	/// Does nothing for an unknown, destroyed or already hidden window, so OnHideWnd runs once for
	/// each time a window is shown.
	/// </summary>
	public static void HideUI(UIFlag uiFlag)
	{
		UIWnd wnd = GetUIWnd(uiFlag);
		if (IsShowing(wnd))
		{
			wnd.OnHideWnd();
			wnd.gameObject.SetActive(false);
		}
	}

	public static bool IsUIShowing(UIFlag uiFlag)
	{
		return IsShowing(GetUIWnd(uiFlag));
	}

	/// <summary>
	/// Whether the window is kept, even if its object is gone.
	/// </summary>
	public static bool IsUICaching(UIFlag uiFlag)
	{
		return s_Wnds.ContainsKey(uiFlag);
	}

	public static UIWnd GetUIWnd(UIFlag uiFlag)
	{
		UIWnd wnd = null;
		s_Wnds.TryGetValue(uiFlag, out wnd);
		return wnd;
	}

	/// <summary>
	/// Showing windows are hidden first, so every window closes as it does by HideUI.
	/// </summary>
	public static void DestoryAllUI()
	{
		// All windows are hidden in a first pass, and only then is any destroyed, so every
		// OnHideWnd runs before any OnDestroyWnd.
		List<UIFlag> flags = new List<UIFlag>(s_Wnds.Keys);
		foreach (UIFlag flag in flags)
		{
			HideUI(flag);
		}
		foreach (UIFlag flag in flags)
		{
			// The indexer cannot throw here because the flags were copied from the keys. A window
			// already destroyed elsewhere reads as null and is skipped.
			UIWnd wnd = s_Wnds[flag];
			if (wnd != null)
			{
				wnd.OnDestroyWnd();
				// Unity destroys the object at the end of the frame, so the window's OnDestroy,
				// and with it OnDestroyEx, runs after OnDestroyWnd.
				UnityEngine.Object.Destroy(wnd.gameObject);
			}
		}
		s_Wnds.Clear();
	}

	/// <summary>
	/// Opens the match window of the room's song mode; it gets the stage data as its extra data.
	/// </summary>
	public static IEnumerator LoadMatch(byte[] stageInfo)
	{
		// Any mode not listed below, SongMode.Rhythm for one, uses the UI_Rhythm window.
		UIFlag matchFlag = UIFlag.UI_Rhythm;
		switch (RoomData.PlaySongMode)
		{
			case SongMode.Taiko:
				matchFlag = UIFlag.UI_TaiGu;
				break;
			case SongMode.Tradition:
				matchFlag = UIFlag.UI_Tranditional;
				break;
			case SongMode.Osu:
				matchFlag = UIFlag.UI_Osu;
				break;
			case SongMode.HeartBeat:
				matchFlag = UIFlag.UI_HeartBeat;
				break;
		}

		// A room's match is danced on its scene, whose stage puts the dancers in their stage style.
		StageScene stage = CSceneBehaviour.Current.GetComponent<StageScene>();
		if (stage != null)
		{
			stage.PlayerEnterScene(true);
		}

		// stageInfo reaches the window's OnShowWnd as the extra data of its WndData.
		IEnumerator itor = ShowUIAsync(matchFlag, stageInfo);
		while (itor.MoveNext())
		{
			yield return null;
		}

		// The match component sits on its window.
		UIWnd wnd = GetUIWnd(matchFlag);
		// This switch must pick the same mode as the first one. For example, Taiko opened
		// UI_TaiGu, so CTaiguMatch is looked for on that window.
		CMatchBase match = null;
		switch (RoomData.PlaySongMode)
		{
			case SongMode.Tradition:
				match = wnd.GetComponent<CTranditionalMatch>();
				break;
			case SongMode.Osu:
				match = wnd.GetComponent<COsuMatch>();
				break;
			case SongMode.HeartBeat:
				match = wnd.GetComponent<CHeartBeatMatch>();
				break;
			case SongMode.Taiko:
				match = wnd.GetComponent<CTaiguMatch>();
				break;
			default:
				match = wnd.GetComponent<CRhythmMatch>();
				break;
		}
		// A window without the mode's match component is still shown, but no match is prepared.
		if (match != null)
		{
			match.PrepareMatch(stageInfo);
		}
	}

	/// <summary>
	/// The rhythm teaching has its own window; every other mode is taught in UI_Guide.
	/// </summary>
	public static IEnumerator LoadGuide(SongMode mode)
	{
		// For example, SongMode.Taiko opens UI_Guide. Both flags map to GuideUI_Control in
		// s_WndTypes but load different prefabs, and the mode is passed as the extra data.
		UIFlag guideFlag = (mode == SongMode.Rhythm) ? UIFlag.UI_GuideRhythm : UIFlag.UI_Guide;
		IEnumerator itor = ShowUIAsync(guideFlag, mode);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	private static bool IsShowing(UIWnd wnd)
	{
		// activeSelf looks only at the window's own active flag, so a window counts as showing
		// even when one of its parents is inactive.
		return wnd != null && wnd.gameObject.activeSelf;
	}

	private static UIWnd CreateWnd(UIFlag uiFlag)
	{
		// A cached window that is still alive is reused. A destroyed one reads as null, is rebuilt
		// and takes over its flag's entry.
		UIWnd wnd = GetUIWnd(uiFlag);
		if (wnd != null)
		{
			return wnd;
		}

		GameObject prefab = UIWndLoader.GetWnd(uiFlag.ToString());
		if (prefab == null)
		{
			Debug.LogError("UI prefab not loaded: " + uiFlag);
			return null;
		}

		Type wndType = null;
		// GetComponent(Type) also finds subclasses, so an unmapped flag still gets whatever window
		// component derived from UIWnd its prefab carries.
		if (!s_WndTypes.TryGetValue(uiFlag, out wndType))
		{
			wndType = typeof(UIWnd);
		}

		// UIRoot exists only after UIWndLoader.LoadMainWndAsync has run.
		GameObject go = NGUITools.AddChild(UIWndLoader.UIRoot, prefab);
		wnd = go.GetComponent(wndType) as UIWnd;
		if (wnd == null)
		{
			// The clone is destroyed and not cached, so the next call for this flag tries to build
			// it again.
			Debug.LogError("UI prefab " + uiFlag + " has no " + wndType.Name);
			UnityEngine.Object.Destroy(go);
			return null;
		}

		// UIID is set before caching, and ShowWnd later puts it into the window's WndData.
		wnd.UIID = uiFlag;
		s_Wnds[uiFlag] = wnd;
		return wnd;
	}

	private static void ShowWnd(UIWnd wnd, object exData)
	{
		if (wnd != null)
		{
			// Cleared before activation and OnShowWnd, so a window that fills itself over several
			// frames keeps ShowUIAsync waiting until it sets ReadyShow.
			wnd.ReadyShow = false;
			wnd.gameObject.SetActive(true);
			wnd.OnShowWnd(new WndData(wnd.UIID, exData));
		}
	}
}
