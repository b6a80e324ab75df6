/*
 * Drives the player-info windows end to end: each test triggers a window or MainLogic call, waits
 * for the request it sends, feeds a hand-built server reply through m_Game.Reply, then checks
 * labels, visibility and static data. Each test records Server.Requests.Count before acting and
 * searches only from that index, so requests sent earlier in the shared log never satisfy a wait.
 * The Write* helpers lay out reply bodies field by field, in the order the message decoders read
 * them. Label, Shown and CountActive read UI state through the fixture's path-based Field lookup.
 * All tests share one GameFixture through the xunit collection, so many end by closing their
 * window or sending an empty reply.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// Info card, personal board, wishes, buffs, titles, achievements, sign-in, VIP and UC VIP, photos
/// and time eggs, driven through their windows and MainLogic against the server stand-in.
/// </summary>
[Collection("Game")]
public class PlayerInfoTests
{
	/// <summary>
	/// Shared fixture that holds the server request log, the reply feed and frame stepping used by
	/// every test.
	/// </summary>
	private readonly GameFixture m_Game;

	public PlayerInfoTests(GameFixture game)
	{
		m_Game = game;
	}

	#region Info card

	[Fact]
	public void ViewingAPlayerAsksForHisCardAndTheReplyFillsTheCard()
	{
		// The request count taken here makes WaitRequest ignore requests sent before this call.
		int nFrom = m_Game.Server.Requests.Count;
		MainLogic.RequestViewInfocard(42);
		// The card request's body starts with the viewed role id as a uint, so 42 goes out and
		// comes back unchanged.
		Assert.Equal(42u, m_Game.WaitRequest(1307, nFrom).Reader().GetUInt());

		m_Game.Reply(1308, w => WriteCard(w, 42, "Mia", "dance all night", 1));
		InfocardUI_Control card = (InfocardUI_Control)UIMgr.GetUIWnd(UIFlag.UI_InfoCard);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_InfoCard));
		Assert.Equal("Mia", Label(card, "m_PlayerName"));
		Assert.Equal("dance all night", Label(card, "m_InfomationControl/m_PlayerSign"));
		// The 12 is the fixed ushort level that WriteCard writes for every card.
		Assert.Equal("Lv 12", Label(card, "m_InfomationControl/m_PlayerLev"));
		Assert.Equal("Taurus", Label(card, "m_InfomationControl/m_PlayerConstellation"));
		// The reply ends the wait that the request raised.
		Assert.False(Waiting());
		// A new player's card has no experience bar; the next card with experience shows it again.
		Assert.False(Shown(card, "m_InfomationControl/m_ExpBar"));
		MainLogic.RequestViewInfocard(46);
		// The card window is reused, and nExp 300 (the first card used the default 0) is what
		// brings the bar back, so each reply has to set the bar's state.
		m_Game.Reply(1308, w => WriteCard(w, 46, "Ada", string.Empty, 2, 300));
		Assert.True(Shown(card, "m_InfomationControl/m_ExpBar"));

		card.gameObject.SendMessage("OnClickCloseBtn");
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_InfoCard));
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_World));
	}

	[Fact]
	public void ACardWithoutARoleSaysThePlayerIsOffline()
	{
		MainLogic.RequestViewInfocard(43);
		// A reply whose role id is 0 opens no card and only raises the offline tip.
		m_Game.Reply(1308, w => WriteCard(w, 0, string.Empty, string.Empty, 1));
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_InfoCard));
		Assert.Equal("The player is offline.", TipsBoxControl.LastTips);
	}

	[Fact]
	public void TheAchievementsTabShowsTheCountAndPointsOfTheCard()
	{
		MainLogic.RequestViewInfocard(44);
		// nExp 0, nPoints 30 and one achievement id (2) in the trailing list; the tab shows those
		// 30 points and a completed count of 1.
		m_Game.Reply(1308, w => WriteCard(w, 44, "Lia", string.Empty, 2, 0, 30, 2));
		InfocardUI_Control card = (InfocardUI_Control)UIMgr.GetUIWnd(UIFlag.UI_InfoCard);
		// Polls frames until the window is showing before its tab buttons are read.
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_InfoCard)));
		// The info tab shows the other two tab buttons; the achievements one opens its page.
		Assert.True(Shown(card, "m_WishBtn"));
		Assert.True(Shown(card, "m_AchieveBtn"));
		// Sending OnClick to the button's object acts as a tap on the tab.
		Field<UIButtonMessage>(card, "m_AchieveBtn").gameObject.SendMessage("OnClick");
		Assert.True(Shown(card, "m_AchieveControl"));
		Assert.Equal("1[FFFFFF]/2", Label(card, "m_AchieveControl/m_CompleteCount"));
		Assert.Equal("30", Label(card, "m_AchieveControl/m_CompletePoint"));
		card.gameObject.SendMessage("OnClickCloseBtn");
	}

	#endregion

	#region Personal board

	[Fact]
	public void EditingTheSignatureOnThePersonalBoardSendsTheNewSignature()
	{
		PersonalBoard_Control board = Board();
		// Opens the board; the test sends the same message again at its end.
		board.gameObject.SendMessage("OnBoardClick");
		GameObject info = Field<Component>(board, "m_Infomation").gameObject;
		int nFrom = m_Game.Server.Requests.Count;
		// Start input, a changed text and finish input together make the change request; the
		// request count is taken first so only this edit is matched.
		info.SendMessage("OnStartInput");
		Field<UIInput>(board, "m_Infomation/m_PlayerSignature").text = "new moves";
		info.SendMessage("OnFinishInput");
		GameServerRequest req = m_Game.WaitRequest(new GameMsg_C2S_ChangeSignature().getMsgType(), nFrom);
		// The new signature goes out as a length-prefixed string, read back with GetPerfixString.
		Assert.Equal("new moves", req.Reader().GetPerfixString());

		// The reply holds a result byte then the signature; result 0 gives the success tip, while
		// result 1 (used in the next test) gives the failure tip.
		m_Game.Reply(1350, w => { w.PutByte(0); w.PutString("new moves"); });
		Assert.Equal("Signature changed.", TipsBoxControl.LastTips);
		board.gameObject.SendMessage("OnBoardClick");
	}

	[Fact]
	public void AnUnchangedSignatureSendsNothingAndAFailedChangeRestoresTheOldOne()
	{
		PersonalBoard_Control board = Board();
		board.gameObject.SendMessage("OnBoardClick");
		GameObject info = Field<Component>(board, "m_Infomation").gameObject;
		UIInput input = Field<UIInput>(board, "m_Infomation/m_PlayerSignature");
		int nFrom = m_Game.Server.Requests.Count;
		info.SendMessage("OnStartInput");
		info.SendMessage("OnFinishInput");
		// Five frames give any queued send time to go out before the log is checked for a change
		// request.
		m_Game.Frames(5);
		Assert.DoesNotContain(m_Game.Server.Requests.GetRange(nFrom, m_Game.Server.Requests.Count - nFrom), r => r.m_nMsgType == new GameMsg_C2S_ChangeSignature().getMsgType());

		// Setting a different text first makes the restore visible: after the failed reply the
		// input holds RoleAttr.Signature again.
		input.text = "rejected";
		m_Game.Reply(1350, w => { w.PutByte(1); w.PutString(string.Empty); });
		Assert.Equal(NewPlayer.MainPlayer.RoleAttr.Signature, input.text);
		Assert.Equal("The signature could not be changed.", TipsBoxControl.LastTips);
		board.gameObject.SendMessage("OnBoardClick");
	}

	#endregion

	#region Buffs

	[Fact]
	public void TheBuffWindowAsksForTheBuffsAndListsTheReply()
	{
		int nFrom = m_Game.Server.Requests.Count;
		// Showing the window is enough to send request 8191; no click is needed.
		PlayerBuffUI_Ctrl wnd = m_Game.Show<PlayerBuffUI_Ctrl>(UIFlag.UI_PlayerBuff);
		m_Game.WaitRequest(8191, nFrom);

		// The buff list reply is a ushort count followed by that many WriteBuff entries.
		m_Game.Reply(1415, w =>
		{
			w.PutUShort(2);
			WriteBuff(w, 1, 101);
			WriteBuff(w, 3, 102);
		});
		Assert.Single(PlayerBuffData.GetByType((BuffType)1));
		Assert.Equal(2, CountActive<PlayerBuffUI_Item>(wnd));
		// Types 1 and 3 fill the first and third title groups; the second stays hidden because no
		// type-2 buff arrived.
		Assert.Equal(new[] { true, false, true }, Field<GameObject[]>(wnd, "m_TitleGroups").Select(g => g.activeSelf));
		Assert.False(Shown(wnd, "m_LabelTips"));

		// An empty list removes every item and shows the tips label, so each reply replaces the
		// previous list rather than adding to it.
		m_Game.Reply(1415, w => w.PutUShort(0));
		Assert.Equal(0, CountActive<PlayerBuffUI_Item>(wnd));
		Assert.True(Shown(wnd, "m_LabelTips"));
		wnd.gameObject.SendMessage("OnClickClose");
	}

	[Fact]
	public void TheLastTabHoldsEveryBuffTypeFromThreeUp()
	{
		m_Game.Reply(1415, w =>
		{
			w.PutUShort(3);
			WriteBuff(w, 2, 201);
			WriteBuff(w, 3, 202);
			WriteBuff(w, 5, 203);
		});
		Assert.Single(PlayerBuffData.GetByType((BuffType)2));
		// The type-5 buff is filed under type 3 together with the type-3 buff, giving a count of
		// 2.
		Assert.Equal(2, PlayerBuffData.GetByType((BuffType)3).Count);
		// Clears the buff data with an empty list.
		m_Game.Reply(1415, w => w.PutUShort(0));
	}

	#endregion

	#region VIP

	[Fact]
	public void TheVIPWindowShowsTheInfoReplyAndClaimsTheDailyGrowth()
	{
		WorldUI_Control world = (WorldUI_Control)UIMgr.GetUIWnd(UIFlag.UI_World);
		world.gameObject.SendMessage("OnClickVIP");
		VIPUI_Control wnd = (VIPUI_Control)UIMgr.GetUIWnd(UIFlag.UI_VIP);
		// The three levels of the stand-in's settings came with the role data, one page each.
		VIPUI_InfoItem[] pages = null;
		// Passing true to GetComponentsInChildren also finds pages on inactive objects; frames are
		// polled until all three exist.
		Assert.True(m_Game.RunUntil(() => (pages = wnd.GetComponentsInChildren<VIPUI_InfoItem>(true)).Length == 3));
		Assert.Equal("VIP 1", Label(pages[0], "m_lblPrivilegeTitle"));
		Assert.StartsWith("1. VIP 1 badge\n", Label(pages[0], "m_lblPrivilege"));

		int nFrom = m_Game.Server.Requests.Count;
		// Valid, level 2, 300 growth and the can-claim flag set.
		m_Game.Reply(6155, w => WriteVIP(w, true, 2, 300, true));
		Assert.True(VIPData.Instance.VIPInfo.m_bValid);
		Assert.Equal(2, VIPData.Instance.VIPInfo.m_nLevel);
		Assert.Equal("vip_2", Field<UISprite>(wnd, "m_spriteVIPLevel").spriteName);
		Assert.Equal("300 / 2000", Label(wnd, "m_lblGrowthValue"));
		Assert.True(Shown(wnd, "m_progressGrowth"));
		Assert.Equal(2, NewPlayer.MainPlayer.RoleAttr.VIPLevel);
		// With the claim flag set, this info reply leads to request 6157 being sent.
		m_Game.WaitRequest(6157, nFrom);

		// The claim reply carries the growth amount as an int, which appears in the
		// GameExitControl tips label.
		m_Game.Reply(6158, w => w.PutInt(25));
		Assert.Equal("You got 25 growth.", Label(UIWndLoader.UIRoot.transform.Find("GameExitControl").GetComponent<GameExitControl>(), "m_TipsLabel"));

		// An invalid info reply leaves VIP state cleared once the test ends.
		m_Game.Reply(6155, w => WriteVIP(w, false, 0, 0, false));
		UIMgr.HideUI(UIFlag.UI_VIP);
		Assert.False(VIPData.Instance.VIPInfo.m_bValid);
	}

	#endregion

	#region Titles

	[Fact]
	public void TheMainPlayersTitleCarriesHisNameAndTheVIPBadgeFollowsHisVIPInfo()
	{
		PlayerTitle title = NewPlayer.MainPlayer.RoleTitle;
		Assert.Equal("Tess", Label(title, "m_NameLabel"));
		GameObject badge = Field<GameObject>(title, "m_goVIPIcon");

		// The badge follows each VIP info reply without the VIP window being opened.
		m_Game.Reply(6155, w => WriteVIP(w, true, 1, 10, false));
		Assert.True(badge.activeSelf);
		m_Game.Reply(6155, w => WriteVIP(w, false, 0, 0, false));
		Assert.False(badge.activeSelf);
	}

	#endregion

	#region Wishes

	[Fact]
	public void WishingForAGoodSendsItsTypeAndTheDesireColumnFillsMyWishes()
	{
		MallGood good = new MallGood();
		good.m_nType = 10101;
		// The item info is looked up with the same id as m_nType so the window has a real item to
		// show.
		good.m_ItemInfo = StaticData.ItemDataMgr.GetByID(10101);
		DesireControl desire = m_Game.Show<DesireControl>(UIFlag.UI_Desire, good);
		int nFrom = m_Game.Server.Requests.Count;
		desire.gameObject.SendMessage("OnClickDesire");
		// The wish request body starts with the good's type as a ushort.
		Assert.Equal(10101, m_Game.WaitRequest(4870, nFrom).Reader().GetUShort());
		// The reply's result byte 0 plus a tip string shows that string as the tip and closes the
		// window.
		m_Game.Reply(4880, w => { w.PutByte(0); w.PutString("Mall_DesireSuc"); });
		Assert.Equal("Mall_DesireSuc", TipsBoxControl.LastTips);
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_Desire));

		MyWishUI_Control wishes = m_Game.Show<MyWishUI_Control>(UIFlag.UI_MyWish);
		Assert.Equal(0, CountActive<MyWishUI_WishItem>(wishes));
		// WriteDesire with a real id puts one item in the desire column; with id 0 no item fields
		// follow, so the list empties.
		m_Game.Reply(1291, w => WriteDesire(w, 10101));
		Assert.Equal(1, CountActive<MyWishUI_WishItem>(wishes));
		m_Game.Reply(1291, w => WriteDesire(w, 0));
		Assert.Equal(0, CountActive<MyWishUI_WishItem>(wishes));
		wishes.gameObject.SendMessage("OnClickCloseBtn");
	}

	[Fact]
	public void APreciousGoodCannotBeWishedFor()
	{
		MallGood good = new MallGood();
		good.m_nType = 10101;
		// A precious good is refused with a tip as soon as the window is shown.
		good.m_nIsPrecious = 1;
		m_Game.Show<DesireControl>(UIFlag.UI_Desire, good);
		Assert.Equal("This item cannot be wished for.", TipsBoxControl.LastTips);
		UIMgr.HideUI(UIFlag.UI_Desire);
	}

	#endregion

	#region Achievements

	[Fact]
	public void AchievementListAndRewardRepliesDecodeInTheirFieldOrder()
	{
		NetWriteBuffer body = new NetWriteBuffer();
		new GameMsg_C2S_GetAchieveReward() { m_nAchieveID = 2 }.doEncode(body);
		// The reward request body is only the achievement id as a ushort.
		Assert.Equal(2, new NetReadBuffer(body.ToArray()).GetUShort());

		NetWriteBuffer list = new NetWriteBuffer();
		// One entry: id 2, a complete time, a uint the asserts leave unchecked, then the state
		// byte.
		list.PutUShort(1);
		list.PutUShort(2);
		list.PutUInt(1700000000);
		list.PutUInt(1);
		list.PutByte(1);
		GameMsg_S2C_GetAchieveList listMsg = (GameMsg_S2C_GetAchieveList)MsgFactory.CreateMsg(5892);
		listMsg.doDecode(new NetReadBuffer(list.ToArray()));
		Assert.Equal(2, listMsg.m_AchieveList[0].m_nID);
		Assert.Equal(1700000000u, listMsg.m_AchieveList[0].m_nCompleteTime);
		Assert.Equal(1, listMsg.m_AchieveList[0].m_nStat);

		GameMsg_S2C_GetAchieveRewardResult reward = (GameMsg_S2C_GetAchieveRewardResult)MsgFactory.CreateMsg(5894);
		// The bytes 2,0 decode as the ushort 2, so ids are read low byte first; the third byte is
		// the result.
		reward.doDecode(new NetReadBuffer(new byte[] { 2, 0, 1 }));
		Assert.Equal(2, reward.m_nAchieveID);
		Assert.Equal(1, reward.m_nRes);
	}

	#endregion

	#region Sign-in

	[Fact]
	public void SigningInTodaySendsTheDayAndTheReplyCountsIt()
	{
		SigninUI_Control wnd = OpenSignin();
		Assert.Equal("1/7", Label(wnd, "m_DayCount"));
		Transform bar = Field<UISprite>(wnd, "m_SigninBar").transform;
		// The bar grows 80 per signed day: one day gives 80 here and two days give 160 below.
		Assert.Equal(80f, bar.localScale.x);
		int nFrom = m_Game.Server.Requests.Count;
		Field<GameObject>(wnd, "m_SigninDaysGroup").transform.Find("Day1").gameObject.SendMessage("OnClickDay");
		// Tapping Day1 sends the day number 1 as an int.
		Assert.Equal(1, m_Game.WaitRequest(6402, nFrom).Reader().GetInt());

		// The sign reply ends with a result byte; 0 raises the signed count from 1 to 2, while 1
		// in the next test leaves it at 1.
		m_Game.Reply(6406, w => { w.PutInt(1); WriteReward(w, 10101); w.PutByte(0); });
		Assert.Equal(2, SigninData.m_AlreadySigned);
		Assert.Equal("2/7", Label(wnd, "m_DayCount"));
		Assert.Equal(160f, bar.localScale.x);
		Assert.Equal("Today's sign-in gift claimed.", TipsBoxControl.LastTips);
		UIButton day1 = Field<UIButton>(Field<GameObject>(wnd, "m_SigninDaysGroup").transform.Find("Day1").GetComponent<SigninUI_DayItem>(), "m_DayBtn");
		// The claimed day's button is disabled after a successful reply.
		Assert.False(day1.isEnabled);
		wnd.gameObject.SendMessage("OnClickCloseBtn");
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_World));

		// Opened again in a new week, the day can be signed again.
		wnd = OpenSignin();
		// The fresh list reply from OpenSignin enables Day1 again; frames are polled until it
		// does.
		Assert.True(m_Game.RunUntil(() => day1.isEnabled));
		wnd.gameObject.SendMessage("OnClickCloseBtn");
	}

	[Fact]
	public void AFailedSignInCountsNothingAndAMissedDayWithoutACardOffersToBuyOne()
	{
		SigninUI_Control wnd = OpenSignin();
		m_Game.Reply(6406, w => { w.PutInt(1); WriteReward(w, 0); w.PutByte(1); });
		Assert.Equal(1, SigninData.m_AlreadySigned);
		Assert.Equal("1/7", Label(wnd, "m_DayCount"));

		int nFrom = m_Game.Server.Requests.Count;
		// Without a re-sign card no request 6403 goes out; the window offers to buy one instead.
		wnd.RequestSign(0, 2);
		m_Game.Frames(3);
		Assert.DoesNotContain(m_Game.Server.Requests.GetRange(nFrom, m_Game.Server.Requests.Count - nFrom), r => r.m_nMsgType == 6403);
		Assert.Equal("You have no Re-sign Card. Buy one?", TipsBoxControl.LastTips);
		wnd.gameObject.SendMessage("OnClickCloseBtn");
	}

	#endregion

	#region UC VIP

	[Fact]
	public void TheUCVIPLevelFromThePlatformAsksForTheGiftStatesAndTheReplyListsThem()
	{
		GameObject world = UIMgr.GetUIWnd(UIFlag.UI_World).gameObject;
		world.SendMessage("OnClickGetUCVIPReward");
		int nFrom = m_Game.Server.Requests.Count;
		// The level at the front of the platform callback string (3) is sent as an int in request
		// 7937.
		world.SendMessage("getUCVIPInfoFromUC", "3&@&stand-in");
		Assert.Equal(3, m_Game.WaitRequest(7937, nFrom).Reader().GetInt());

		// Gift states: a ushort count of 2, then an int and a state byte for each gift, giving two
		// reward items.
		m_Game.Reply(7938, w =>
		{
			w.PutUShort(2);
			w.PutInt(1);
			w.PutByte(0);
			w.PutInt(3);
			w.PutByte(1);
		});
		UI_UCVIPControl wnd = (UI_UCVIPControl)UIMgr.GetUIWnd(UIFlag.UI_UCVIPReward);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_UCVIPReward));
		Assert.Equal("3", Label(wnd, "mcurrentLevel"));
		Assert.Equal(2, CountActive<UCVIPRewardItem>(wnd));
		UIMgr.HideUI(UIFlag.UI_UCVIPReward);
	}

	[Fact]
	public void APlatformNetErrorShowsItsTipAndAFailedStateReplyShowsTheError()
	{
		GameObject world = UIMgr.GetUIWnd(UIFlag.UI_World).gameObject;
		int nFrom = m_Game.Server.Requests.Count;
		// A UCNetError callback raises its tip and sends no 7937 request.
		world.SendMessage("getUCVIPInfoFromUC", "UCNetError");
		m_Game.Frames(3);
		Assert.Equal("Could not reach the UC platform. Try again.", TipsBoxControl.LastTips);
		Assert.DoesNotContain(m_Game.Server.Requests.GetRange(nFrom, m_Game.Server.Requests.Count - nFrom), r => r.m_nMsgType == 7937);

		// The failure reply carries a single string, shown as the tip.
		m_Game.Reply(7939, w => w.PutString("UCVIP_NotOpen"));
		Assert.Equal("UCVIP_NotOpen", TipsBoxControl.LastTips);
	}

	#endregion

	#region Photos

	[Fact]
	public void ACapturedPhotoIsUploadedThenDownloadedAgainAndShown()
	{
		PhotoUploadUI_Ctrl wnd = m_Game.Show<PhotoUploadUI_Ctrl>(UIFlag.UI_PhotoUpload);
		// The photo server holds no photo of the player yet: both previews stay empty.
		Assert.True(m_Game.RunUntil(() => !Shown(wnd, "m_BigLoading")));
		Assert.True(Shown(wnd, "m_SmallNoneObj"));
		Assert.False(Shown(wnd, "m_BigTexture"));

		// The native capture writes its two pictures into the temp folder, then reports.
		string strTemp = GlobalValue.s_ImageDir + "temp/";
		Directory.CreateDirectory(strTemp);
		// The capture writes "<id>_0.jpg" and "<id>_1.jpg"; the window is then told the id as a
		// string.
		File.WriteAllBytes(strTemp + "7_0.jpg", new byte[] { 1, 2, 3 });
		File.WriteAllBytes(strTemp + "7_1.jpg", new byte[] { 4, 5, 6 });
		wnd.gameObject.SendMessage("OnCaptureTextureResult", "7");
		// Waits until the big photo is stored locally and the progress label has been cleared.
		Assert.True(m_Game.RunUntil(() => PhotoLoader.JudgeHasTextureLocal(7, PhotoType.Big) && Label(wnd, "m_BigProgressLabel") == string.Empty));
		Assert.True(Shown(wnd, "m_SmallTexture"));
		wnd.gameObject.SendMessage("OnCloseBtnClickEvent");

		// Without the local copy (another phone), the window downloads the uploaded photo and shows it.
		File.Delete(GlobalValue.s_ImageDir + "7_1.lwp");
		wnd = m_Game.Show<PhotoUploadUI_Ctrl>(UIFlag.UI_PhotoUpload);
		Assert.True(m_Game.RunUntil(() => !Shown(wnd, "m_BigLoading") && Shown(wnd, "m_BigTexture")));
		Assert.Equal(new byte[] { 4, 5, 6 }, File.ReadAllBytes(GlobalValue.s_ImageDir + "7_1.lwp"));

		wnd.gameObject.SendMessage("OnCloseBtnClickEvent");
		// Removes the temp folder with its two pictures.
		Directory.Delete(strTemp, true);
	}

	[Fact]
	public void TheImageOfAPlayersCardShowsThePhotoHeUploaded()
	{
		// The other player's phone has uploaded his photo.
		IEnumerator upload = new PhotoLoader().UplaodPhoto(45, PhotoType.Big, string.Empty, new byte[] { 8, 9 });
		// Steps the upload coroutine each frame until MoveNext reports it has finished.
		Assert.True(m_Game.RunUntil(() => !upload.MoveNext()));

		MainLogic.RequestViewInfocard(45);
		m_Game.Reply(1308, w => WriteCard(w, 45, "Ava", string.Empty, 1));
		InfocardUI_Control card = (InfocardUI_Control)UIMgr.GetUIWnd(UIFlag.UI_InfoCard);
		Field<Component>(card, "m_InfomationControl").gameObject.SendMessage("OnShowImageClickEvent");
		PhotoScanUI_Ctrl scan = (PhotoScanUI_Ctrl)UIMgr.GetUIWnd(UIFlag.UI_PhotoScan);
		// The scan window's tip label becomes the failure message if the photo never shows.
		Assert.True(m_Game.RunUntil(() => !Shown(scan, "m_BigLoading") && Shown(scan, "m_PhotoTexture")), Label(scan, "m_TipLabel"));
		Assert.Equal(new byte[] { 8, 9 }, ((Texture2D)Field<UITexture>(scan, "m_PhotoTexture").mainTexture).EncodeToPNG());

		scan.gameObject.SendMessage("OnCloseClickEvent");
		card.gameObject.SendMessage("OnClickCloseBtn");
	}

	#endregion

	#region Time eggs

	[Fact]
	public void CommittingAnEggSendsTheWordsAndTheCreateReplyClosesTheSetting()
	{
		// The setting opens at an egg machine of an amusement park room, where the player is known.
		AmusementData.m_MeInfo = new AmusementPlayer() { m_RoleId = GameFixture.RoleID };
		EggParam param = new EggParam();
		// A default EggParam is enough to open the setting.
		TimeEggSetting_Ctrl wnd = m_Game.Show<TimeEggSetting_Ctrl>(UIFlag.UI_TimeEggSetting, param);
		Field<UIInput>(wnd, "m_InputMsg").text = "see you in a year";
		BoxCollider giftBtn = Field<BoxCollider[]>(wnd, "m_GiftBtns")[0];
		int nFrom = m_Game.Server.Requests.Count;
		giftBtn.gameObject.SendMessage("OnClick");
		// The gift button asks for the gift list; the first byte of request 7453 is the action
		// type.
		Assert.Equal((byte)AmuseActionType.GetTimeEggGiftList, m_Game.WaitRequest(7453, nFrom).Reader().GetByte());
		nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickConfirmBtn");
		NetReadBuffer req = m_Game.WaitRequest(7453, nFrom).Reader();
		// Confirm reuses message 7453 with action byte 9, then the words as a prefixed string,
		// then a ushort 0.
		Assert.Equal(9, req.GetByte());
		Assert.Equal("see you in a year", req.GetPerfixString());
		Assert.Equal(0, req.GetUShort());

		// Reply action 9 with the player's role id disables the confirm and gift buttons; action
		// 10 then closes the window.
		m_Game.Reply(7454, w => { w.PutByte(9); w.PutUInt(GameFixture.RoleID); });
		Assert.False(Field<UIImageButton>(wnd, "m_BtnSure").isEnabled);
		Assert.False(giftBtn.enabled);
		m_Game.Reply(7454, w => w.PutByte(10));
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_TimeEggSetting));
		// Clears the static player info this test set.
		AmusementData.m_MeInfo = null;
	}

	[Fact]
	public void TheWorldsEggButtonOpensTheEggStateWhichAsksForTheRewards()
	{
		// Egg list reply: a ushort count, the fields of each egg, then two strings that follow the
		// list even when it is empty (see the reply at the end).
		m_Game.Reply(7460, w =>
		{
			w.PutUShort(1);
			w.PutInt(5);
			w.PutInt(1);
			w.PutInt(0);
			w.PutUInt(0);
			w.PutString(string.Empty);
			w.PutString("Eggs");
			w.PutString("How eggs work");
		});
		Assert.Single(TimeEggData.GetTimeEggList());
		TimeEggBtn_Ctrl egg = Field<TimeEggBtn_Ctrl>(UIMgr.GetUIWnd(UIFlag.UI_World), "m_TimeEggCtrl");
		// With one egg listed, the world's egg control shows its timer grid.
		Assert.True(Field<GameObject>(egg, "m_TimeGrid").activeSelf);
		// The world shown again ticks the button once a second, not twice.
		UIMgr.HideUI(UIFlag.UI_World);
		m_Game.Show<UIWnd>(UIFlag.UI_World);
		Assert.Single(TimeEggData.GetTimeEggList()[0].OnFinish.GetInvocationList());
		// Clears the egg list before the rewards are requested.
		TimeEggData.DestroyData();

		int nFrom = m_Game.Server.Requests.Count;
		egg.gameObject.SendMessage("OnClickBtnTimeEgg");
		m_Game.WaitRequest(7458, nFrom);
		// Rewards reply: money 100, an int 20, a ushort count with one WriteReward entry, then a
		// trailing ushort 0.
		m_Game.Reply(7459, w =>
		{
			w.PutInt(100);
			w.PutInt(20);
			w.PutUShort(1);
			WriteReward(w, 10101);
			w.PutUShort(0);
		});
		Assert.True(TimeEggData.IsRewardLoaded);
		Assert.Equal(100, TimeEggData.Money);
		Assert.Single(TimeEggData.GetRewardList());
		// The rewards reply also hides the wait indicator the request raised.
		Assert.False(Waiting());

		UIMgr.GetUIWnd(UIFlag.UI_TimeEggState).gameObject.SendMessage("OnClickBtnClose");
		m_Game.Reply(7460, w => { w.PutUShort(0); w.PutString(string.Empty); w.PutString(string.Empty); });
	}

	#endregion

	#region Helpers

	/// <summary>
	/// The personal board is a part of the world window, found by its name.
	/// </summary>
	private PersonalBoard_Control Board()
	{
		WorldUI_Control world = (WorldUI_Control)UIMgr.GetUIWnd(UIFlag.UI_World);
		return Part<PersonalBoard_Control>(world, "PersonalBoard");
	}

	/// <summary>
	/// Opens sign-in from the world window, answers request 6401 with a list where only the first
	/// of seven days is signed, and returns the shown window.
	/// </summary>
	private SigninUI_Control OpenSignin()
	{
		int nFrom = m_Game.Server.Requests.Count;
		UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("OnClickSigninBtn");
		m_Game.WaitRequest(6401, nFrom);
		m_Game.Reply(6405, w =>
		{
			for (int i = 0; i < 7; i++)
			{
				// One flag byte per day; only day 0 is set, which gives the "1/7" count.
				w.PutByte((byte)(i == 0 ? 1 : 0));
			}
			for (int i = 0; i < 7; i++)
			{
				WriteReward(w, 10101);
			}
			// Two empty trailing lists as ushort counts of 0.
			w.PutUShort(0);
			w.PutUShort(0);
		});
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Signin));
		return (SigninUI_Control)UIMgr.GetUIWnd(UIFlag.UI_Signin);
	}

	/// <summary>
	/// Writes a reward entry of the item id, a count of 1 and an int of -1.
	/// </summary>
	private static void WriteReward(NetWriteBuffer w, ushort nItemID)
	{
		w.PutUShort(nItemID);
		w.PutUShort(1);
		w.PutInt(-1);
	}

	/// <summary>
	/// Writes the desire column header and slot; item fields follow only when nItemID is not 0.
	/// </summary>
	private static void WriteDesire(NetWriteBuffer w, ushort nItemID)
	{
		w.PutUShort((ushort)Item_Column.ItemBagColumn_Desire);
		w.PutUShort(0);
		w.PutUShort(nItemID);
		if (nItemID != 0)
		{
			w.PutUShort((ushort)Item_Column.ItemBagColumn_Desire);
			w.PutUShort(0);
			w.PutUShort(1);
			w.PutInt(-1);
		}
	}

	private static string Label(object owner, string strPath)
	{
		return Field<UILabel>(owner, strPath).text;
	}

	/// <summary>
	/// Accepts a field holding either a GameObject or a Component; activeSelf reads the object's
	/// own flag, not its parents'.
	/// </summary>
	private static bool Shown(object owner, string strPath)
	{
		object part = Field<object>(owner, strPath);
		return (part is GameObject ? (GameObject)part : ((Component)part).gameObject).activeSelf;
	}

	/// <summary>
	/// True while the message-wait overlay's show area is active.
	/// </summary>
	private static bool Waiting()
	{
		return Shown(UIWndLoader.UIRoot.transform.Find("MsgWaitControl").GetComponent<MsgWaitControl>(), "m_ShowArea");
	}

	/// <summary>
	/// Counts components of type T under the window whose own GameObject is active.
	/// </summary>
	private static int CountActive<T>(Component wnd) where T : Component
	{
		int nCount = 0;
		foreach (T item in wnd.GetComponentsInChildren<T>())
		{
			if (item.gameObject.activeSelf)
			{
				nCount++;
			}
		}
		return nCount;
	}

	/// <summary>
	/// Builds an info-card reply in decode order; only role id, name, sex, experience, signature,
	/// points and achievement ids vary, the rest are fixed.
	/// </summary>
	private static void WriteCard(NetWriteBuffer w, uint nRoleID, string strName, string strSign, byte nSex, uint nExp = 0, uint nPoints = 0, params uint[] achieves)
	{
		w.PutUInt(nRoleID);
		w.PutString(strName);
		w.PutByte(nSex);
		w.PutByte(1);
		w.PutUShort(12);
		w.PutUInt(nExp);
		w.PutString("2000-01-01");
		w.PutByte(3);
		w.PutString(strSign);
		w.PutUInt(0);
		w.PutUShort(0);
		w.PutUInt(0);
		w.PutByte(0);
		w.PutByte(0);
		w.PutUInt(nPoints);
		w.PutUInt(0);
		w.PutInt(1);
		w.PutString("Line 1");
		w.PutUShort(0);
		w.PutByte(0);
		w.PutUInt(0);
		w.PutString(string.Empty);
		w.PutUInt(0);
		w.PutString(string.Empty);
		w.PutUInt(0);
		w.PutUInt(0);
		// The achievement list is a ushort count followed by one uint per id.
		w.PutUShort((ushort)achieves.Length);
		foreach (uint nAchieve in achieves)
		{
			w.PutUInt(nAchieve);
		}
		w.PutUShort(0);
		w.PutUShort(0);
		// The item and gene packets, each an empty list (a ushort count of 0).
		w.PutFixLenBytes(new byte[2]);
		w.PutFixLenBytes(new byte[2]);
	}

	/// <summary>
	/// Writes one buff: type, a zero byte, gene id, ints 10 and 600, a ushort 0 and false.
	/// </summary>
	private static void WriteBuff(NetWriteBuffer w, byte nType, ushort nGeneID)
	{
		w.PutByte(nType);
		w.PutByte(0);
		w.PutUShort(nGeneID);
		w.PutInt(10);
		w.PutInt(600);
		w.PutUShort(0);
		w.PutBool(false);
	}

	/// <summary>
	/// Writes VIP info: valid flag, level, growth, a fixed uint, then the can-claim-growth flag.
	/// </summary>
	private static void WriteVIP(NetWriteBuffer w, bool bValid, ushort nLevel, int nExp, bool bCanGetGrowth)
	{
		w.PutBool(bValid);
		w.PutUShort(nLevel);
		w.PutInt(nExp);
		w.PutUInt(2000000000);
		w.PutBool(bCanGetGrowth);
	}

	#endregion
}
