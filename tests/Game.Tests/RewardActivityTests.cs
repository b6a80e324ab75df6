/*
 * Drives the reward and activity windows end to end. Each test feeds the client scripted server
 * replies through the shared GameFixture, clicks window objects with SendMessage, reads private
 * widgets through Field, and checks only the requests sent after a saved request count. The
 * helpers write reply bodies in the order the client reads them: ReplyActivities and PutFresher
 * for the all-activities message, and ReplyInviter for the invitation info. Every test in the
 * "Game" collection shares one client. Tests that change shared data (the fresher block, festival
 * flags, share state, the Xmas time) therefore reset it before use or put it back in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class RewardActivityTests
{
	/// <summary>
	/// The one client shared by every test of the "Game" collection, so windows and data left by
	/// one test are seen by the next.
	/// </summary>
	private readonly GameFixture m_Game;

	public RewardActivityTests(GameFixture game)
	{
		m_Game = game;
	}

	#region helpers

	/// <summary>
	/// Builds tip text the way the client does, so asserts compare against the same formatted
	/// string; strParam fills the tip's parameter, as "2" for SevenDay_Day.
	/// </summary>
	private static string Tip(string strKey, string strParam = null)
	{
		return SystemTips.GetTipsContent(strKey, string.Empty, strParam);
	}

	/// <summary>
	/// Number of requests the fake server has received so far; tests save it before an action and
	/// pass it to WaitRequest so only requests sent after that action are matched.
	/// </summary>
	private int Count
	{
		get { return m_Game.Server.Requests.Count; }
	}

	private static GameObject World
	{
		get { return UIMgr.GetUIWnd(UIFlag.UI_World).gameObject; }
	}

	/// <summary>
	/// The all-activities reply with the seven common blocks closed, then the fresher block and the
	/// mall share block as the test writes them.
	/// </summary>
	private void ReplyActivities(Action<NetWriteBuffer> fresher, bool bMallShare = false)
	{
		// Writes the body in wire order: seven zero bytes, the fresher block from the caller, then
		// one byte that is 12 when the mall share block is open and 0 when it is closed. Only the
		// open form is followed by a false flag, the int 1 and seven strings, the first of which
		// the mall share test expects as the page title.
		m_Game.Reply(new GameMsg_S2C_GetAllActivitiesInfoSuc().getMsgType(), w =>
		{
			for (int i = 0; i < 7; i++)
			{
				w.PutByte(0);
			}
			fresher(w);
			w.PutByte(bMallShare ? (byte)12 : (byte)0);
			if (bMallShare)
			{
				w.PutBool(false); w.PutInt(1);
				foreach (string str in new[] { "Share your outfit", "Share a mall photo", "", "", "pose", "He shares", "She shares" })
				{
					w.PutString(str);
				}
			}
		});
	}

	/// <summary>
	/// An open fresher block: day 2 is today, each day (0 is the all-sign bonus) a re-sign card and
	/// 100 money.
	/// </summary>
	private static void PutFresher(NetWriteBuffer w, int nAgainMoney, params FresherRewardState[] states)
	{
		// Open flag, today's day (2), title, intro text and the re-sign price nAgainMoney, then a
		// row count one larger than states to make room for the all-sign row. With two states the
		// rows are days 1, 2 and then 0.
		w.PutBool(true); w.PutByte(2); w.PutString("Seven days"); w.PutString("Sign in every day"); w.PutInt(nAgainMoney);
		w.PutUShort((ushort)(states.Length + 1));
		for (int i = 0; i <= states.Length; i++)
		{
			// Each row holds its day, then the ushort 1, item 30001, ushort 1 and int 0 that the
			// window shows as "Re-sign Card", the money 100 shown as "X100", and then its state.
			// The extra last row is day 0 with state 0.
			w.PutByte((byte)(i == states.Length ? 0 : i + 1)); w.PutUShort(1); w.PutUShort(30001); w.PutUShort(1); w.PutInt(0); w.PutInt(100); w.PutByte(i == states.Length ? (byte)0 : (byte)states[i]);
		}
	}

	private List<FresherRewardItem> OpenFresherRows()
	{
		// Opens the window from the world and gives it five frames to fill its rows before the
		// private list inside m_ItemList is read. Only active rows are returned, so rows the list
		// keeps hidden are not counted.
		World.SendMessage("OnClickFresherReward");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_FresherReward)));
		m_Game.Frames(5);
		UIFresherRewardCtrl wnd = (UIFresherRewardCtrl)UIMgr.GetUIWnd(UIFlag.UI_FresherReward);
		return Field<List<FresherRewardItem>>(Field<FresherRewardItemList>(wnd, "m_ItemList"), "m_ItemList").Where(r => r.gameObject.activeSelf).ToList();
	}

	private void CloseFresher()
	{
		// Hides both windows a claim may open, then sends a closed fresher block so the shared
		// activity data offers no fresher rewards to later tests.
		UIMgr.HideUI(UIFlag.UI_FresherReward);
		UIMgr.HideUI(UIFlag.UI_Reward);
		ReplyActivities(w => w.PutBool(false));
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	private static void ResetFestival()
	{
		// Fresh festival infos and a cleared extra-activity flag make the Xuliang click fetch from
		// the server again, even if another test marked them loaded.
		AllActivityData.m_FreeGiftInfo = new FestivalFreeGiftInfo();
		AllActivityData.m_WishInfo = new FestivalWishInfo();
		AllActivityData.m_BlessInfo = new FestivalBlessInfo();
		ActivityExtraData.m_HasSerialize = false;
	}

	private void ReplyInviter(params byte[] flags)
	{
		m_Game.Reply(new GameMsg_S2C_GetInvitationInviterInfoSuc().getMsgType(), w =>
		{
			// Body: invited count 3 (shown as the people label), title and code, then one row per
			// flag with its index i + 1, the value (i + 1) * 3, 50 and a zero ushort, then an
			// empty string. Flags (UnReward, UnRecivied) give rows 1 and 2 carrying 3 and 6.
			w.PutInt(3); w.PutString("Invite friends"); w.PutString("TESS77");
			w.PutUShort((ushort)flags.Length);
			for (int i = 0; i < flags.Length; i++)
			{
				w.PutByte(flags[i]); w.PutByte((byte)(i + 1)); w.PutInt((i + 1) * 3); w.PutInt(50); w.PutUShort(0);
			}
			w.PutString("");
		});
	}

	#endregion

	#region Fresher rewards

	[Fact]
	public void FresherRewardButtonListsTheDaysAndClaimingMarksTheDay()
	{
		// Day 1 is already received and day 2 (today) is waiting, so only the second row can be
		// claimed.
		ReplyActivities(w => PutFresher(w, 100, FresherRewardState.Received, FresherRewardState.UnReceived));
		try
		{
			List<FresherRewardItem> rows = OpenFresherRows();
			UIFresherRewardCtrl wnd = (UIFresherRewardCtrl)UIMgr.GetUIWnd(UIFlag.UI_FresherReward);
			Assert.Equal("Sign in every day", Field<UILabel>(wnd, "m_LabelIntro").text);
			// The bonus row reads day 0 and uses the all-sign tip, so the labels come out as day
			// 1, day 2, then all-sign.
			Assert.Equal(new[] { Tip("SevenDay_Day", "1"), Tip("SevenDay_Day", "2"), Tip("SevenDay_AllSign", "0") }, rows.Select(r => Field<UILabel>(r, "m_LabelDay").text));
			GlobUI_GoodsItem[] slots = Field<GlobUI_GoodsItem[]>(rows[0], "mGlobItems");
			Assert.Equal("Re-sign Card", Field<UILabel>(slots[0], "m_NameLabel").text);
			Assert.Equal("X100", Field<UILabel>(slots[1], "m_OtherLabel").text);

			int nFrom = Count;
			// Clicking day 2's row must send that day number. The success reply for day 2 leaves
			// no unreceived day and turns the row's label to the claimed tip.
			rows[1].gameObject.SendMessage("OnClickGetReward");
			Assert.Equal(2, m_Game.WaitRequest(new GameMsg_C2S_GetFresherReward().getMsgType(), nFrom).Reader().GetByte());
			m_Game.Reply(new GameMsg_S2C_GetFresherRewardSuc().getMsgType(), w => w.PutByte(2));
			Assert.False(AllActivityData.m_FresherRewardDataInfo.HasUnReceivedFresherReward());
			Assert.Equal(Tip("SevenDay_HasGetReward"), Field<UILabel>(rows[1], "m_LabelGetReward").text);

			// The empty all-sign message closes the fresher window and opens the reward window,
			// which CloseFresher hides again.
			m_Game.Reply(new GameMsg_S2C_GetFresherAllSignReward().getMsgType(), w => { });
			Assert.False(UIMgr.IsUIShowing(UIFlag.UI_FresherReward));
			Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Reward));
		}
		finally
		{
			CloseFresher();
		}
	}

	[Fact]
	public void ClaimingAgainCostsMoneyAndARefusedClaimShowsItsTip()
	{
		// A price of 9000 is more than the fixture's player can pay, so the click only shows the
		// low-money tip.
		ReplyActivities(w => PutFresher(w, 9000, FresherRewardState.ReceiveAgain));
		try
		{
			FresherRewardItem row = OpenFresherRows()[0];
			int nFrom = Count;
			row.gameObject.SendMessage("OnClickGetReward");
			Assert.Equal(Tip("SevenDay_LessMoney"), TipsBoxControl.LastTips);

			// With the price lowered to 100, the same row's click asks for confirmation first. The
			// check from nFrom covers both clicks and finds no claim request until PressYes; the
			// claim then carries day 1.
			ReplyActivities(w => PutFresher(w, 100, FresherRewardState.ReceiveAgain));
			row.gameObject.SendMessage("OnClickGetReward");
			m_Game.Frames(3);
			Assert.DoesNotContain(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_GetFresherReward().getMsgType());
			PressYes();
			Assert.Equal(1, m_Game.WaitRequest(new GameMsg_C2S_GetFresherReward().getMsgType(), nFrom).Reader().GetByte());
			// A refused claim shows the tip named by the reply's key and leaves the day in
			// ReceiveAgain.
			m_Game.Reply(new GameMsg_S2C_GetFresherRewardFail().getMsgType(), w => w.PutString("SevenDay_NoChance"));
			Assert.Equal(Tip("SevenDay_NoChance"), TipsBoxControl.LastTips);
			Assert.Equal(FresherRewardState.ReceiveAgain, AllActivityData.m_FresherRewardDataInfo.mFresherRewardInfo[0].m_bState);
		}
		finally
		{
			CloseFresher();
		}
	}

	#endregion

	#region Opened boxes

	[Fact]
	public void AnOpenedBoxShowsItsRewardInTheBoxAnimation()
	{
		// The reply carries the same item entry as a fresher row. The reward window shows at once,
		// but its first animation icon gets its item later, so the test runs frames until
		// CurItemInfo is set before reading the name. Field follows the slash path through
		// m_AnimationCon.
		m_Game.Reply(new GameMSG_S2C_OpenBoxResult().getMsgType(), w => { w.PutUShort(1); w.PutUShort(30001); w.PutUShort(1); w.PutInt(0); });
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Reward));
		GlobUI_GoodsItem icon = Field<GlobUI_GoodsItem[]>(UIMgr.GetUIWnd(UIFlag.UI_Reward), "m_AnimationCon/m_RewardIcons")[0];
		Assert.True(m_Game.RunUntil(() => icon.CurItemInfo != null));
		Assert.True(icon.gameObject.activeSelf);
		Assert.Equal("Re-sign Card", Field<UILabel>(icon, "m_NameLabel").text);
		UIMgr.HideUI(UIFlag.UI_Reward);
	}

	#endregion

	#region Xuliang

	[Fact]
	public void XuliangBuildingFetchesItsDataAndAWishUpdatesTheCount()
	{
		// Resetting first makes the click fetch: it must send the extra-activity and wish-info
		// requests, and the window opens only after the four replies arrive.
		ResetFestival();
		int nFrom = Count;
		CSceneBehaviour.Current.gameObject.SendMessage("OnXuliangClick");
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetExtraActivityInfo().getMsgType(), nFrom));
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetFestivalWishInfo().getMsgType(), nFrom));
		m_Game.Reply(new GameMsg_S2C_GetFestivalFreeGiftInfoSuc().getMsgType(), w => { w.PutByte(6); w.PutUShort(2); w.PutByte(1); w.PutByte(1); w.PutByte(2); w.PutByte(0); });
		// The 3 in this reply is the wish count the label is expected to show.
		m_Game.Reply(new GameMsg_S2C_GetFestivalWishInfoSuc().getMsgType(), w => { w.PutByte(7); w.PutUShort(3); w.PutUShort(2); w.PutUShort(0); w.PutInt(0); w.PutBool(false); });
		m_Game.Reply(new GameMsg_S2C_GetFestivalBlessInfoSuc().getMsgType(), w => w.PutByte(0));
		m_Game.Reply(new GameMsg_S2C_GetExtraActivityInfoSuc().getMsgType(), w => w.PutByte(5));
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_ActivityXuliang)));
		ActivityXuliangUI_Control wnd = (ActivityXuliangUI_Control)UIMgr.GetUIWnd(UIFlag.UI_ActivityXuliang);
		Assert.Equal(SystemTips.GetTipsContent("Festival_WishCount", string.Empty, "3"), Field<UILabel>(wnd, "m_WishCountLabel").text);
		FestivalUI_FreeGiftType[] gifts = Field<FestivalUI_FreeGiftType[]>(wnd, "m_GiftGroup");
		Assert.True(gifts[0].gameObject.activeSelf);
		// The second gift slot is active, and claiming it sends 2, one more than its index.
		FestivalUI_FreeGiftType gift = gifts[1];
		Assert.True(gift.gameObject.activeSelf);
		nFrom = Count;
		gift.gameObject.SendMessage("OnClick");
		Assert.Equal(2, m_Game.WaitRequest(new GameMsg_C2S_GetFestivalGift().getMsgType(), nFrom).Reader().GetByte());

		// The wish click opens a confirmation. nFrom is saved after the click, so the wish request
		// must come from PressYes. The success reply drops the label from 3 to 2 and opens the
		// reward window.
		wnd.gameObject.SendMessage("OnWishClickEvent");
		nFrom = Count;
		PressYes();
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_FestivalWish().getMsgType(), nFrom));
		m_Game.Reply(new GameMsg_S2C_FestivalWishSuc().getMsgType(), w => { w.PutInt(100); w.PutUShort(0); w.PutInt(0); w.PutUShort(0); w.PutBool(false); w.PutUShort(2); w.PutUShort(1); });
		Assert.Equal(SystemTips.GetTipsContent("Festival_WishCount", string.Empty, "2"), Field<UILabel>(wnd, "m_WishCountLabel").text);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Reward));
		UIMgr.HideUI(UIFlag.UI_Reward);

		nFrom = Count;
		// Find-him sends a match request: true, a string the test skips, then 1 and 5, the same 5
		// the extra-activity reply carried. Closing must return to the world.
		wnd.gameObject.SendMessage("OnFindHimClickEvent");
		NetReadBuffer match = m_Game.WaitRequest(new GameMsg_C2S_AmuseApplyMatch().getMsgType(), nFrom).Reader();
		Assert.True(match.GetBool());
		match.GetPerfixString();
		Assert.Equal(1, match.GetInt());
		Assert.Equal(5, match.GetInt());
		wnd.gameObject.SendMessage("OnCloseClickEvent");
		Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_ActivityXuliang) && UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	[Fact]
	public void XuliangOutsideItsTimeShowsWhenItStartsOrThatItEnded()
	{
		// The shared Xmas time is saved and restored in finally. A positive time shows the
		// not-started tip with that time formatted by GetTimeStr, and a negative one shows the
		// finished tip. After three frames the window must still be closed.
		float fTime = FestivalData.m_XmasActivityTime;
		try
		{
			FestivalData.m_XmasActivityTime = 3600;
			CSceneBehaviour.Current.gameObject.SendMessage("OnXuliangClick");
			Assert.Equal(SystemTips.GetTipsContent("Festival_NotStart", string.Empty, FestivalData.GetTimeStr(3600)), TipsBoxControl.LastTips);
			FestivalData.m_XmasActivityTime = -1;
			CSceneBehaviour.Current.gameObject.SendMessage("OnXuliangClick");
			Assert.Equal(Tip("Festival_AlreadyFin"), TipsBoxControl.LastTips);
			m_Game.Frames(3);
			Assert.False(UIMgr.IsUIShowing(UIFlag.UI_ActivityXuliang));
		}
		finally
		{
			FestivalData.m_XmasActivityTime = fTime;
		}
	}

	[Fact]
	public void XuliangWishWithoutCardsOffersThemInTheMall()
	{
		// Marking every festival block and the extra data as loaded lets Show open the window
		// without fetching. Error 3 offers a buy button labelled All_Buy; after declining it,
		// error 1 reuses the same tip box without that label.
		AllActivityData.m_FreeGiftInfo.m_HasSerialize = AllActivityData.m_WishInfo.m_HasSerialize = AllActivityData.m_BlessInfo.m_HasSerialize = true;
		ActivityExtraData.m_HasSerialize = true;
		m_Game.Show<ActivityXuliangUI_Control>(UIFlag.UI_ActivityXuliang);
		m_Game.Reply(new GameMsg_S2C_FestivalWishFail().getMsgType(), w => w.PutByte(3));
		TipsBoxControl box = UnityEngine.Object.FindObjectOfType<TipsBoxControl>();
		Assert.Equal(Tip("Festival_Wish_Error_3"), TipsBoxControl.LastTips);
		Assert.Equal(Tip("All_Buy"), Field<UILabel>(box, "m_YesLabel").text);
		box.gameObject.SendMessage("OnClickNo");
		m_Game.Reply(new GameMsg_S2C_FestivalWishFail().getMsgType(), w => w.PutByte(1));
		Assert.Equal(Tip("Festival_Wish_Error_1"), TipsBoxControl.LastTips);
		Assert.NotEqual(Tip("All_Buy"), Field<UILabel>(box, "m_YesLabel").text);
		UIMgr.HideUI(UIFlag.UI_ActivityXuliang);
	}

	#endregion

	#region Recruit

	[Fact]
	public void InvitationButtonShowsTheCodeAndClaimingARewardMarksIt()
	{
		// The button only asks for inviter info; the window opens once ReplyInviter answers,
		// showing the code and invited count from that reply.
		int nFrom = Count;
		World.SendMessage("OnClickInvitationCodeBtn");
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetInvitationInviterInfo().getMsgType(), nFrom));
		ReplyInviter((byte)RecruitRewardFlag.UnReward, (byte)RecruitRewardFlag.UnRecivied);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Recruit)));
		RecruitUI_Ctrl wnd = (RecruitUI_Ctrl)UIMgr.GetUIWnd(UIFlag.UI_Recruit);
		Assert.Equal("TESS77", Field<UILabel>(wnd, "m_InvitationCodeLabel").text);
		Assert.Equal("3", Field<UILabel>(wnd, "m_InvitationPeopleLabel").text);

		// The accumulate tab lists one row per reply flag: UnReward enables the first button, and
		// UnRecivied leaves the second disabled.
		wnd.gameObject.SendMessage("OnAccumulateClickEvent");
		RecruitUI_RewardCtrl rewards = Field<RecruitUI_RewardCtrl>(wnd, "m_RewardCtrl");
		List<RecruitUI_RewardItem> rows = Field<List<RecruitUI_RewardItem>>(Field<RecruitUI_RewardItemList>(rewards, "m_RewardItemList"), "m_RewardList");
		Assert.Equal(2, rows.Count(r => r.gameObject.activeSelf));
		Assert.True(Field<UIImageButton>(rows[0], "m_RewardBtn").isEnabled);
		Assert.False(Field<UIImageButton>(rows[1], "m_RewardBtn").isEnabled);

		nFrom = Count;
		// Claiming row 1 sends the accumulate type and index 1. The success reply (0, 1, 3) marks
		// entry 1 as HaveReward, relabels and disables the button, and shows the accumulate tip
		// with 3 as its parameter.
		rows[0].gameObject.SendMessage("OnRewardClickEvent");
		NetReadBuffer claim = m_Game.WaitRequest(new GameMsg_C2S_GetInvitationInviterReward().getMsgType(), nFrom).Reader();
		Assert.Equal((byte)RecruitRewardType.Acclumulate, claim.GetByte());
		Assert.Equal(1, claim.GetByte());
		m_Game.Reply(new GameMsg_S2C_GetInvitationInviterRewardSuc().getMsgType(), w => { w.PutByte(0); w.PutByte(1); w.PutInt(3); });
		Assert.Equal((byte)RecruitRewardFlag.HaveReward, RecruitData.m_AcculumateRewardDic[1].m_nReceivedFlag);
		Assert.Equal(Tip("Recruit_Reward_Button_HaveReward"), Field<UILabel>(rows[0], "m_RewardBtnLabel").text);
		Assert.False(Field<UIImageButton>(rows[0], "m_RewardBtn").isEnabled);
		Assert.Equal(Tip("Recruit_InviteRewardContent_Accumulate", "3"), TipsBoxControl.LastTips);
		wnd.gameObject.SendMessage("OnCloseClickEvent");
		Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_Recruit) && UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	[Fact]
	public void RefusedInvitationInfoAndRewardShowTheirTips()
	{
		// Failure replies need no request or open window: each shows the tip named by its key, and
		// the info failure leaves the recruit window closed.
		m_Game.Reply(new GameMsg_S2C_GetInvitationInviterInfoFail().getMsgType(), w => w.PutString("Recruit_NotOpen"));
		Assert.Equal(Tip("Recruit_NotOpen"), TipsBoxControl.LastTips);
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_Recruit));
		m_Game.Reply(new GameMsg_S2C_GetInvitationInviterRewardFail().getMsgType(), w => w.PutString("Recruit_RewardError"));
		Assert.Equal(Tip("Recruit_RewardError"), TipsBoxControl.LastTips);
	}

	#endregion

	#region Sharing

	[Fact]
	public void SharingWindowSavesThePhotoAndASharedPhotoIsRewarded()
	{
		// A new temp folder for each run; it ends with a separator so that strDir + "photo.png"
		// names the file inside it.
		string strDir = Path.Combine(Path.GetTempPath(), "share-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
		byte[] png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 1, 2, 3 };
		CaptureDataBase data = new CaptureDataBase { m_Texture = new Texture2D(4, 4), m_AbsoluteParentPath = strDir, m_FileName = "photo.png" };
		data.m_Texture.LoadImage(png);
		// The Qzone click must write the loaded bytes unchanged to the parent path and file name
		// from the capture data, then close back to the world.
		m_Game.Show<CommunitySharingUI_Ctrl>(UIFlag.UI_CommunitySharing, data).gameObject.SendMessage("OnQzoneClick");
		Assert.Equal(png, File.ReadAllBytes(strDir + "photo.png"));
		Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_CommunitySharing) && UIMgr.IsUIShowing(UIFlag.UI_World)));

		// The platform reports the share done; a plain share (flag 0) is told to the server.
		int nFrom = Count;
		MainLogic.ShareSuc("0");
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_SocialShare().getMsgType(), nFrom));
		m_Game.Reply(new GameMsg_S2C_SocialShare().getMsgType(), w => w.PutString("Shared: +20"));
		Assert.Equal("Shared: +20", TipsBoxControl.LastTips);
		Directory.Delete(strDir, true);
	}

	[Fact]
	public void MallShareButtonOpensItsPageAndAMallShareIsReported()
	{
		try
		{
			// The first reply opens the mall share block in the shared data. The button then asks
			// for all activities again, and after the second reply the activity centre shows the
			// mall share page titled by the block's first string.
			ReplyActivities(w => w.PutBool(false), true);
			int nFrom = Count;
			World.SendMessage("OnClickMallShare");
			Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetAllActivitiesInfo().getMsgType(), nFrom));
			ReplyActivities(w => w.PutBool(false), true);
			ActivityCenterUI_Control centre = (ActivityCenterUI_Control)UIMgr.GetUIWnd(UIFlag.UI_ActivityCenter);
			ActivityUI_MallShare page = Field<ActivityUI_MallShare>(centre, "m_MallShare");
			Assert.True(page.gameObject.activeSelf);
			Assert.Equal("Share your outfit", Field<UILabel>(page, "m_ActiveTitle").text);
			centre.gameObject.SendMessage("OnClickReturn");
			Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_ActivityCenter) && UIMgr.IsUIShowing(UIFlag.UI_World)));

			// The server turns on only the Mall share state. With the mall open, a share reported
			// with the Mall flag must go out as an activity share (the flag, then ushort 0) and
			// not as the plain share.
			m_Game.Reply(new GameMsg_S2C_CanSocialShareFirst().getMsgType(), w => { w.PutByte((byte)ShareUIFlag.Mall); w.PutBool(true); });
			Assert.True(ShareData.GetShareState(ShareUIFlag.Mall));
			Assert.False(ShareData.GetShareState(ShareUIFlag.None));
			CSceneBehaviour.Current.gameObject.SendMessage("OnShopClick");
			Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Mall)));
			UIMallControl mall = (UIMallControl)UIMgr.GetUIWnd(UIFlag.UI_Mall);
			// The mall's goods reply is sent only when they are not loaded yet, since an earlier
			// test may already have loaded them.
			if (!MallGoodsData.IsGoodsLoaded)
			{
				m_Game.Reply(4875, w => { w.PutByte(0); w.PutUShort(0); });
			}
			nFrom = Count;
			MainLogic.ShareSuc(((int)ShareUIFlag.Mall).ToString());
			NetReadBuffer share = m_Game.WaitRequest(new GameMsg_C2S_ActivitySocialShare().getMsgType(), nFrom).Reader();
			Assert.Equal((byte)ShareUIFlag.Mall, share.GetByte());
			Assert.Equal(0, share.GetUShort());
			Assert.DoesNotContain(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_SocialShare().getMsgType());
			m_Game.Reply(new GameMsg_S2C_ActivitySocialShare().getMsgType(), w => { w.PutByte(1); w.PutString("Mall share: +50"); });
			Assert.Equal("Mall share: +50", TipsBoxControl.LastTips);
			mall.gameObject.SendMessage("OnClick_Return");
			Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_Mall) && UIMgr.IsUIShowing(UIFlag.UI_World)));
		}
		finally
		{
			// Share state and the mall share block are cleared even when an assert fails, so later
			// tests start without them.
			ShareData.DestroyData();
			ReplyActivities(w => w.PutBool(false));
		}
	}

	#endregion
}
