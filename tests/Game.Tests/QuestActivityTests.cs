/*
 * Tests the client's quest, newcomer-quest, teaching, activity, festival, luck-draw, puzzle and
 * recharge windows by playing the server's side through the shared GameFixture. Each test follows
 * the same steps: record how many requests the fake server has seen, press a button or send a
 * window message, wait for the expected request counted from that mark, build the server's answer
 * with a NetWriteBuffer writer, then check labels, checkboxes, static data caches or which windows
 * are showing. Private members are read through the statically imported Field helper, sometimes
 * with a slash path to reach a nested member. Tests share the static data caches and SystemManager
 * switches, so most of them clear or restore what they touched.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// xUnit runs the tests of one collection one after another and gives them all the same GameFixture
/// instance, so windows, caches and request counts carry over from test to test.
/// </summary>
[Collection("Game")]
public class QuestActivityTests
{
	/// <summary>
	/// The fixture shared by every test in the collection; its request log only grows, which is why
	/// tests take an index before acting instead of counting from zero.
	/// </summary>
	private readonly GameFixture m_Game;

	public QuestActivityTests(GameFixture game)
	{
		m_Game = game;
	}

	/// <summary>
	/// Writes one entry of the quest-list reply: the quest id, its state, then a single zero byte.
	/// It is used for UnAward rows, which can be claimed, and for UnRead rows, which can be
	/// accepted.
	/// </summary>
	private static void PutNoTargetQuest(NetWriteBuffer w, ushort nQuestID, byte nState)
	{
		w.PutUShort(nQuestID);
		w.PutByte(nState);
		w.PutByte(0);
	}

	/// <summary>
	/// Writes one charge rule as six ints: nLower, nLower * 10, nMcoinRatio, then three zeros. For
	/// example, (10, 2) writes 10, 100, 2, 0, 0, 0. The recharge test reads the first int back as
	/// m_nChargeRangeLower.
	/// </summary>
	private static void PutChargeRule(NetWriteBuffer w, int nLower, int nMcoinRatio)
	{
		w.PutInt(nLower); w.PutInt(nLower * 10); w.PutInt(nMcoinRatio); w.PutInt(0); w.PutInt(0); w.PutInt(0);
	}

	/// <summary>
	/// The new-style quest table as the server sends it: no groups, each quest its id and
	/// description, with no conditions or destroys, one completion (dance song 1 once), and 100
	/// exp and 50 gold for reward.
	/// </summary>
	private void ReplyQuestTable(params (ushort nID, string strDesc)[] quests)
	{
		// The table is built in memory with BinaryWriter, which writes little-endian, and the
		// finished bytes are sent as one block at the end.
		MemoryStream data = new MemoryStream();
		BinaryWriter file = new BinaryWriter(data);
		// Three zero ushort counts come before the quest count.
		file.Write((ushort)0); file.Write((ushort)0); file.Write((ushort)0);
		file.Write((ushort)quests.Length);
		foreach ((ushort nID, string strDesc) in quests)
		{
			// The length prefix is the UTF-8 byte count, not the character count, so a description
			// with non-ASCII text still gets the right prefix.
			byte[] desc = Encoding.UTF8.GetBytes(strDesc);
			// For each quest: the id, a zero byte, a zero ushort, then the length-prefixed
			// description.
			file.Write(nID); file.Write((byte)0); file.Write((ushort)0); file.Write((ushort)desc.Length); file.Write(desc);
			file.Write((ushort)0);
			// One completion entry of type UseMusic with the values 1, 1, 1, 0. The quest-list
			// test expects this to show as "(1)Dance First Step 0/1".
			file.Write((ushort)1); file.Write((ushort)Quest_Complete_Type.Quest_Complete_UseMusic); file.Write((ushort)1); file.Write((ushort)1); file.Write((ushort)1); file.Write((ushort)0);
			// Two rewards, each a type followed by a uint amount: exp 100 and money 50. The window
			// shows them as "Exp 100\nGold 50".
			file.Write((ushort)2); file.Write((ushort)Quest_Reward_Type.Quest_Reward_Exp); file.Write(100u); file.Write((ushort)Quest_Reward_Type.Quest_Reward_Money); file.Write(50u);
			file.Write((ushort)0);
		}
		// The whole table goes out as fixed-length bytes under the static bin-data message type,
		// with no outer length field.
		m_Game.Reply(new GameMsg_S2C_SendQuestNewStaticBinData().getMsgType(), w => w.PutFixLenBytes(data.ToArray()));
	}

	/// <summary>
	/// Presses the world's recharge button with recharge open; restores the switches after.
	/// </summary>
	private void ClickWorldRecharge(bool bFirstRechargeOpen, Action afterClick)
	{
		SystemManager sys = StaticData.SysMgr;
		// Both switches are saved before they are changed so the finally block can put them back
		// as they were.
		bool bRecharge = sys.m_RechargeOpen, bFirst = sys.m_FirstRechargeOpen;
		sys.m_RechargeOpen = true;
		sys.m_FirstRechargeOpen = bFirstRechargeOpen;
		// Charge data left by an earlier test is cleared before the click, so the window has to
		// fetch its own rules or rewards.
		ChargeData.ClearChargeCache();
		try
		{
			UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("OnClickRecharge");
			// The test's checks run inside the try, while the switches still have their test
			// values.
			afterClick();
		}
		finally
		{
			// The switches are restored and the cache cleared again even when a check throws, so
			// later tests start from the saved state with no charge data.
			sys.m_RechargeOpen = bRecharge;
			sys.m_FirstRechargeOpen = bFirst;
			ChargeData.ClearChargeCache();
		}
	}

	private static bool Waiting()
	{
		// Reads the private m_bAreaShow flag of the MsgWaitControl found in the scene. Tests use
		// it to see whether the client is showing its waiting overlay for a reply.
		return Field<bool>(UnityEngine.Object.FindObjectOfType<MsgWaitControl>(), "m_bAreaShow");
	}

	/// <summary>
	/// The all-activities reply: every block closed (its type byte only) but those of openTypes; the
	/// online reward (9) is hot, with its picture.
	/// </summary>
	private static void PutActivities(NetWriteBuffer w, params byte[] openTypes)
	{
		// Each block is written in this fixed order. A block whose type is not in openTypes is
		// written as a single zero byte.
		foreach (byte nType in new byte[] { 1, 2, 3, 4, 5, 9, 10 })
		{
			bool bOpen = openTypes.Contains(nType);
			w.PutByte(bOpen ? nType : (byte)0);
			if (!bOpen)
			{
				continue;
			}
			// Every open block starts with its type, true, 1, a picture name and an empty string.
			// Type 9 uses the picture "online" and the others use "sale", so the building test
			// expects the pictures "sale" and "online" for types 4 and 9.
			w.PutBool(true); w.PutInt(1); w.PutString(nType == 9 ? "online" : "sale"); w.PutString("");
			// Types 1, 2, 3 and 10 have no extra fields here, and no test opens them.
			if (nType == 4)
			{
				w.PutString("Spring sale"); w.PutString("All shoes half price"); w.PutUShort(0);
			}
			else if (nType == 5)
			{
				w.PutString("Gift codes"); w.PutString("");
			}
			else if (nType == 9)
			{
				// The online-reward block: two uint times, its title, an empty string, then a
				// count of 1 for the single reward entry whose m_bAlreadyGet the online-reward
				// test checks after claiming.
				w.PutUInt(0); w.PutUInt(86400); w.PutString("Stay online"); w.PutString(""); w.PutUShort(1); w.PutUInt(0);
				w.PutUShort(1); w.PutUShort(1); w.PutUInt(60); w.PutUShort(0); w.PutInt(100); w.PutBool(false);
			}
		}
		// Trailing fields after the last block: false, then a zero byte.
		w.PutBool(false);
		w.PutByte(0);
	}

	#region Quests

	[Fact]
	public void QuestListFillsTheWindowAndClaimingRefetchesIt()
	{
		// The table is delivered before the window opens, so the quest rows can find their
		// descriptions, conditions and rewards.
		ReplyQuestTable((901, "Dance two songs"));
		// The finally block hides the window and clears the quest cache so later tests don't see
		// quest 901.
		try
		{
			// One quest in the UnAward state, so its reward can be claimed.
			m_Game.Reply(new GameMsg_S2C_GetQuestList().getMsgType(), w => { w.PutUShort(1); PutNoTargetQuest(w, 901, (byte)QuestState.UnAward); });
			QuestUI_Ctrl wnd = m_Game.Show<QuestUI_Ctrl>(UIFlag.UI_Quest, UIFlag.UI_World);
			// The window fills its labels over several frames, so five frames run before anything
			// is checked.
			m_Game.Frames(5);
			Assert.Equal("Dance two songs", Field<UILabel>(wnd, "m_DescTxtLabel").text);
			Assert.Equal("Exp 100\nGold 50", Field<UILabel>(wnd, "m_PrizeTxtLabel").text);
			Assert.Equal("Songs:\n(1)Dance First Step 0/1", Field<UILabel>(wnd, "m_CondTxtLabel").text);
			// Because the quest is UnAward, the state button offers to claim the prize.
			Assert.Equal(SystemTips.GetTipsContent("Quest_AcceptPrize"), Field<UILabel>(Field<QuestUI_StateBtn>(wnd, "m_StateBtn"), "m_TxtLabel").text);

			// Requests are counted before the click, so WaitRequest only matches requests sent
			// after it.
			int nFrom = m_Game.Server.Requests.Count;
			wnd.gameObject.SendMessage("OnStateBtnClickEvent");
			NetReadBuffer claim = m_Game.WaitRequest(new GameMsg_C2S_GetReward().getMsgType(), nFrom).Reader();
			// The claim's first field is the quest id taken from the selected row.
			Assert.Equal(901, claim.GetUShort());
			// A result byte of 0 means success. The refused-reward test below sends 1 instead and
			// expects the row to stay.
			m_Game.Reply(new GameMsg_S2C_GetQuestRewardResult().getMsgType(), w => { w.PutUShort(901); w.PutByte(0); w.PutString(""); });
			// A successful claim removes the quest from QuestData.
			Assert.Null(QuestData.GetQuestByID(901));
			// The client then asks for the quest list again; the search starts from the same mark
			// as the claim.
			Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetQuestList().getMsgType(), nFrom));
		}
		finally
		{
			UIMgr.HideUI(UIFlag.UI_Quest);
			QuestData.ClearQuestCache();
		}
	}

	[Fact]
	public void AcceptedQuestRowShowsItAcceptedAndOffersCompletion()
	{
		ReplyQuestTable((903, "Dance a song"), (904, "Dance two songs"));
		try
		{
			// Two UnRead quests. Row index 1 is quest 904, so the test checks that selecting a row
			// other than the first moves m_CurQuestItem.
			m_Game.Reply(new GameMsg_S2C_GetQuestList().getMsgType(), w => { w.PutUShort(2); PutNoTargetQuest(w, 903, (byte)QuestState.UnRead); PutNoTargetQuest(w, 904, (byte)QuestState.UnRead); });
			QuestUI_Ctrl wnd = m_Game.Show<QuestUI_Ctrl>(UIFlag.UI_Quest, UIFlag.UI_World);
			m_Game.Frames(5);
			QuestUI_Item row = Field<System.Collections.Generic.List<QuestUI_Item>>(Field<QuestUI_ItemList>(wnd, "m_ItemList"), "m_Items")[1];
			row.GetCheckBox().gameObject.SendMessage("OnClick");
			m_Game.Frames(3);
			Assert.Same(row, wnd.m_CurQuestItem);
			// An UnRead quest's state button offers to accept it.
			Assert.Equal(SystemTips.GetTipsContent("Quest_AcceptQuest"), Field<UILabel>(Field<QuestUI_StateBtn>(wnd, "m_StateBtn"), "m_TxtLabel").text);

			ushort nQuestID = row.m_SelfQuestItem.m_nQuestID;
			int nFrom = m_Game.Server.Requests.Count;
			wnd.gameObject.SendMessage("OnStateBtnClickEvent");
			// The accept request carries the id of the selected row, not of the first row.
			Assert.Equal(nQuestID, m_Game.WaitRequest(new GameMsg_C2S_AcceptQuest().getMsgType(), nFrom).Reader().GetUShort());
			// The reply fields are the id, result 0, the new state Doing and a zero ushort. After
			// it the row reads "In progress" and the button switches to the claim text.
			m_Game.Reply(new GameMsg_S2C_AcceptQuestResult().getMsgType(), w => { w.PutUShort(nQuestID); w.PutByte(0); w.PutByte((byte)QuestState.Doing); w.PutUShort(0); });
			Assert.Equal("In progress", Field<UILabel>(row, "m_StateLabel").text);
			Assert.Equal(SystemTips.GetTipsContent("Quest_AcceptPrize"), Field<UILabel>(Field<QuestUI_StateBtn>(wnd, "m_StateBtn"), "m_TxtLabel").text);
		}
		finally
		{
			UIMgr.HideUI(UIFlag.UI_Quest);
			QuestData.ClearQuestCache();
		}
	}

	[Fact]
	public void RefusedQuestRewardShowsItsTipAndLeavesTheRowClaimable()
	{
		ReplyQuestTable((902, "Dance three songs"));
		// The same UnAward setup as the quest-list test, but here the claim will be refused.
		m_Game.Reply(new GameMsg_S2C_GetQuestList().getMsgType(), w => { w.PutUShort(1); PutNoTargetQuest(w, 902, (byte)QuestState.UnAward); });
		QuestUI_Ctrl wnd = m_Game.Show<QuestUI_Ctrl>(UIFlag.UI_Quest, UIFlag.UI_World);
		m_Game.Frames(5);
		wnd.gameObject.SendMessage("OnStateBtnClickEvent");
		// Result byte 1 refuses the claim. The client shows the Quest_HaveRewardError tip and
		// leaves the quest's state unchanged.
		m_Game.Reply(new GameMsg_S2C_GetQuestRewardResult().getMsgType(), w => { w.PutUShort(902); w.PutByte(1); w.PutString(""); });
		Assert.Equal(SystemTips.GetTipsContent("Quest_HaveRewardError"), TipsBoxControl.LastTips);
		Assert.Equal((byte)QuestState.UnAward, QuestData.GetQuestByID(902).m_nState);
		Assert.Equal("Complete", Field<UILabel>(wnd.m_CurQuestItem, "m_StateLabel").text);
		// The button still offers the claim, so the player can try again.
		Assert.Equal("Claim reward", Field<UILabel>(Field<QuestUI_StateBtn>(wnd, "m_StateBtn"), "m_TxtLabel").text);
		UIMgr.HideUI(UIFlag.UI_Quest);
		QuestData.ClearQuestCache();
	}

	#endregion

	#region Fresher quests

	[Fact]
	public void FresherQuestButtonOpensTheListAndClaimsTheCurrentQuest()
	{
		int nFrom = m_Game.Server.Requests.Count;
		UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("OnClickFresherQuest");
		// The world button only sends the request; the window opens when the reply arrives.
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_SendFresherQuest().getMsgType(), nFrom));
		m_Game.Reply(new GameMsg_S2C_SendFresherQuest().getMsgType(), w =>
		{
			// The first true opens the window, and the empty string is the error tip key. The
			// closed-quest test sends false with a key. 31 names the quest the window opens on,
			// and the next ushort counts the two day rows.
			w.PutBool(true); w.PutString(""); w.PutUShort(31);
			w.PutUShort(2);
			// Row for day one: id 31, a byte, its name, state UnAward, and a string.
			w.PutUShort(31); w.PutByte(0); w.PutString("Day one"); w.PutByte((byte)QuestState.UnAward); w.PutString("");
			// The two uints are the required count and the count done. With 3 and 3 the window
			// shows "(3/3)". Day two's 1 and 0 give "(0/1)".
			w.PutByte(1); w.PutByte(0); w.PutUShort(0); w.PutUInt(3); w.PutUInt(3);
			w.PutUInt(0); w.PutUInt(0);
			w.PutUShort(32); w.PutByte(0); w.PutString("Day two"); w.PutByte((byte)QuestState.Doing); w.PutString("");
			w.PutByte(1); w.PutByte(0); w.PutUShort(0); w.PutUInt(1); w.PutUInt(0);
			w.PutUInt(0); w.PutUInt(0);
			// A second list with two entries pairs each quest id with the target text the window
			// shows, such as 31 with "Dance three songs".
			w.PutUShort(2);
			w.PutUShort(31); w.PutByte(1); w.PutString("Dance three songs"); w.PutInt(100); w.PutUShort(0);
			w.PutUShort(32); w.PutByte(2); w.PutString("Win a match"); w.PutInt(100); w.PutUShort(0);
		});
		UIFresherQuest_Ctrl wnd = (UIFresherQuest_Ctrl)UIMgr.GetUIWnd(UIFlag.UI_FresherQuest);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_FresherQuest));
		Assert.Equal("Dance three songs", Field<UILabel>(wnd, "m_TargetTxtLabel").text);
		Assert.Equal("(3/3)", Field<UILabel>(wnd, "m_CompTxtLabel").text);

		nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnStateBtnClickEvent");
		// The claim asks for quest 31, the one the window opened on.
		Assert.Equal(31, m_Game.WaitRequest(new GameMsg_C2S_GetFresherQuestReward().getMsgType(), nFrom).Reader().GetUShort());
		m_Game.Reply(new GameMsg_S2C_GetFresherQuestRewardSuc().getMsgType(), w => w.PutUShort(31));
		// The success reply carries only the id, and that quest's state becomes HaveAward.
		Assert.Equal((byte)QuestState.HaveAward, FresherQuestData.GetQuestByID(31).m_nState);

		// Another day's row, tapped, shows that day's quest.
		FresherQuestItem day2 = Field<System.Collections.Generic.List<FresherQuestItem>>(Field<FresherQuestItemList>(wnd, "mFresherQuestList"), "m_ItemList")[1];
		// The label changes a few frames after the tap, so RunUntil polls it instead of reading it
		// at once.
		day2.GetCheckBox().gameObject.SendMessage("OnClick");
		Assert.True(m_Game.RunUntil(() => Field<UILabel>(wnd, "m_TargetTxtLabel").text == "Win a match"));
		Assert.Equal("(0/1)", Field<UILabel>(wnd, "m_CompTxtLabel").text);
		Assert.Same(day2, wnd.m_CurQuestItem);
		wnd.gameObject.SendMessage("OnClickReturn");
		// Return closes the newcomer window and brings the world window back.
		Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_FresherQuest) && UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	[Fact]
	public void ClosedFresherQuestShowsTheServerErrorTip()
	{
		// false closes the window and the string is a tip key, which the client shows as that
		// tip's text. The zero ushorts leave the current id and both lists empty.
		m_Game.Reply(new GameMsg_S2C_SendFresherQuest().getMsgType(), w => { w.PutBool(false); w.PutString("Quest_HaveRewardError"); w.PutUShort(0); w.PutUShort(0); w.PutUShort(0); });
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_FresherQuest));
		Assert.Equal(SystemTips.GetTipsContent("Quest_HaveRewardError"), TipsBoxControl.LastTips);
	}

	#endregion

	#region Novice teaching

	[Fact]
	public void NoviceTeachingSendsTheChosenStyleAndStopsWaitingOnTheReply()
	{
		NoviceTeachContr wnd = m_Game.Show<NoviceTeachContr>(UIFlag.UI_NoviceTeaching);
		int nFrom = m_Game.Server.Requests.Count;
		// The style number given to OnSelectStyle becomes the first byte of the SelectFace
		// request.
		wnd.gameObject.SendMessage("OnSelectStyle", 2);
		Assert.Equal(2, m_Game.WaitRequest(new GameMsg_C2S_SelectFace().getMsgType(), nFrom).Reader().GetByte());
		// The client shows its waiting overlay from the moment the request is sent until an answer
		// comes.
		Assert.True(Waiting());
		m_Game.Reply(new GameMsg_S2C_SelectFaceRes().getMsgType(), w => { w.PutByte(1); w.PutUShort(1); w.PutUShort(10101); w.PutUShort(1); w.PutInt(0); });
		// The SelectFaceRes reply clears the overlay.
		Assert.False(Waiting());
		UIMgr.HideUI(UIFlag.UI_NoviceTeaching);
	}

	#endregion

	#region Activities

	[Fact]
	public void ActivityBuildingListsTheActivitiesAndTheCentreShowsTheChosenOne()
	{
		int nFrom = m_Game.Server.Requests.Count;
		ActivityControl building = m_Game.Show<ActivityControl>(UIFlag.UI_Activity);
		// Showing the building is enough to request all the activities.
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetAllActivitiesInfo().getMsgType(), nFrom));
		m_Game.Reply(new GameMsg_S2C_GetAllActivitiesInfoSuc().getMsgType(), w => PutActivities(w, 4, 9));
		// The list holds only the open blocks, in the order they were sent: 4 and 9.
		Assert.Equal(new byte[] { 4, 9 }, AllActivityData.m_AllActList.Select(a => a.m_ActivityType));

		// The activities are followed by the announcements, whose hot headline opens its page.
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetAnnouncement().getMsgType(), nFrom));
		m_Game.Reply(new GameMsg_S2C_UpdateAnnouncement().getMsgType(), w =>
		{
			// The reply carries one announcement, whose true flag makes it a headline brief item;
			// Single fails if any other brief item shows.
			w.PutInt(2); w.PutUShort(1);
			w.PutByte(1); w.PutString("Dance week"); w.PutString("Double points all week."); w.PutString("Monday"); w.PutBool(true); w.PutUShort(0); w.PutByte(0);
		});
		ActivityUI_BriefItem brief = building.GetComponentsInChildren<ActivityUI_BriefItem>().Single();
		Assert.Equal("Dance week", Field<UILabel>(brief, "m_Brief").text);
		Field<UIButtonMessage>(brief, "m_Button").gameObject.SendMessage("OnClick");
		AnnounTab page = Field<AnnounTab>(building, "annsTab");
		Assert.True(page.gameObject.activeSelf);
		Assert.Equal("Double points all week.", Field<UILabel>(page, "m_Content").text);
		page.gameObject.SendMessage("OnClickReturn");

		// The picture strip shows the hot activities' pictures side by side; a swipe pages to the
		// second, and a tap on it opens that activity.
		ActivityUI_PictureList pictures = Field<ActivityUI_PictureList>(building, "m_PicList");
		ActivityUI_PictureItem[] shown = pictures.GetComponentsInChildren<ActivityUI_PictureItem>();
		Assert.Equal(new[] { "sale", "online" }, shown.Select(p => p.m_ActInfo.m_PictureName));
		// The pictures sit one grid cell apart along x. The first is at the origin and the second
		// at (CellWidth, 0, 0).
		Assert.Equal(new[] { Vector3.zero, new Vector3(Field<UIDraggableGrid>(pictures, "m_PicGrid").CellWidth, 0f, 0f) }, shown.Select(p => p.transform.localPosition));
		// A drag of -100 pages forward to the second picture, and the press and release that
		// follow count as a tap on it.
		Drag(pictures, -100f);
		pictures.gameObject.SendMessage("OnPress", true);
		pictures.gameObject.SendMessage("OnPress", false);
		m_Game.Frames(3);
		ActivityCenterUI_Control centre = (ActivityCenterUI_Control)UIMgr.GetUIWnd(UIFlag.UI_ActivityCenter);
		ActivityUI_OnLineTimeRewardControl online = Field<ActivityUI_OnLineTimeRewardControl>(centre, "m_OnLineTime");
		// The tapped picture was the online reward (type 9), so the centre opens on its page.
		Assert.True(online.gameObject.activeSelf);
		Assert.Equal("Stay online", Field<UILabel>(online, "m_ActiveTitle").text);

		// Neither entry has anything to claim, so neither shows the claimed mark.
		System.Collections.Generic.List<ActivityItem> entries = Field<System.Collections.Generic.List<ActivityItem>>(Field<ActivityItemListInit>(centre, "m_ActList"), "m_ActList");
		Assert.All(entries, e => Assert.False(Field<UISprite>(e, "m_GetIcon").gameObject.activeSelf));
		// entries[0] is type 4. Selecting it hides the online page and shows the plain-text page
		// with type 4's title.
		entries[0].gameObject.SendMessage("OnClick");
		Assert.False(online.gameObject.activeSelf);
		Assert.Equal("Spring sale", Field<UILabel>(Field<ActivityUI_PlainTextControl>(centre, "m_PlainText"), "m_ActiveTitle").text);
		UIMgr.HideUI(UIFlag.UI_ActivityCenter);
		UIMgr.HideUI(UIFlag.UI_Activity);
	}

	[Fact]
	public void ATappedDotMovesThePictureStripAndEachMoveChecksItsDot()
	{
		int nFrom = m_Game.Server.Requests.Count;
		m_Game.ClickWorld("OnNoticeClick", UIFlag.UI_Activity);
		ActivityControl building = (ActivityControl)UIMgr.GetUIWnd(UIFlag.UI_Activity);
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetAllActivitiesInfo().getMsgType(), nFrom));
		// Three open blocks give three hot pictures and so three dots, indexed 0 to 2.
		m_Game.Reply(new GameMsg_S2C_GetAllActivitiesInfoSuc().getMsgType(), w => PutActivities(w, 4, 5, 9));
		ActivityUI_PictureList pictures = Field<ActivityUI_PictureList>(building, "m_PicList");
		Transform panel = Field<UIDraggablePanel>(pictures, "m_DragPanel").transform;
		System.Collections.Generic.List<ActivityUI_PictureSpotItem> dots = Field<System.Collections.Generic.List<ActivityUI_PictureSpotItem>>(Field<ActivityUI_PictureSpotList>(building, "m_SpotList"), "m_SpotList");
		Assert.Equal(3, dots.Count);

		// The third dot springs the strip to the third picture, which the building then counts as shown.
		dots.Single(d => d.m_PicSpotIndex == 2).PicSpotButton.gameObject.SendMessage("OnClick");
		Assert.True(m_Game.RunUntil(() => pictures.m_index == 2));
		// Page n rests with the panel at x = -n × CellWidth. With a cell width of w, page 2 sits
		// at -2w. Precision 0 compares the values after rounding to whole units.
		Assert.Equal(-2 * Field<UIDraggableGrid>(pictures, "m_PicGrid").CellWidth, panel.localPosition.x, 0);
		Assert.True(dots.Single(d => d.m_PicSpotIndex == 2).PicSpotRadio.isChecked);

		// A swipe back to the second picture checks its dot.
		Drag(pictures, 100f);
		Assert.True(m_Game.RunUntil(() => dots.Single(d => d.m_PicSpotIndex == 1).PicSpotRadio.isChecked));
		Assert.False(dots.Single(d => d.m_PicSpotIndex == 2).PicSpotRadio.isChecked);
		Assert.Equal(1, pictures.m_index);

		// A short drag against the strip while it springs lets it go on to the picture it was bound for.
		dots.Single(d => d.m_PicSpotIndex == 2).PicSpotButton.gameObject.SendMessage("OnClick");
		// This 10-unit drag comes right after the tap, while the strip is still moving toward page
		// 2.
		Drag(pictures, 10f);
		Assert.True(m_Game.RunUntil(() => pictures.m_index == 2));

		// The first dot brings the rebuilt strip back to the first picture.
		dots.Single(d => d.m_PicSpotIndex == 0).PicSpotButton.gameObject.SendMessage("OnClick");
		// Dividing x by the cell width and rounding gives the page, so any small leftover from the
		// spring still reads as page 0.
		Assert.Equal(0, Mathf.RoundToInt(panel.localPosition.x / Field<UIDraggableGrid>(pictures, "m_PicGrid").CellWidth));
		Assert.True(dots.Single(d => d.m_PicSpotIndex == 0).PicSpotRadio.isChecked);

		// Left at the third picture and opened again, the building shows the first picture with its
		// dot checked, and a tap on the strip opens the first activity.
		dots.Single(d => d.m_PicSpotIndex == 2).PicSpotButton.gameObject.SendMessage("OnClick");
		Assert.True(m_Game.RunUntil(() => pictures.m_index == 2));
		building.gameObject.SendMessage("OnClickReturn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));
		// A new mark is taken because the first opening's requests would otherwise match.
		nFrom = m_Game.Server.Requests.Count;
		m_Game.ClickWorld("OnNoticeClick", UIFlag.UI_Activity);
		// The result isn't checked here; the call only makes sure the request went out before the
		// reply is sent.
		m_Game.WaitRequest(new GameMsg_C2S_GetAllActivitiesInfo().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_GetAllActivitiesInfoSuc().getMsgType(), w => PutActivities(w, 4, 5, 9));
		// The dots fetched before leaving the building are checked again, so after reopening the
		// first dot is on and the third is off.
		Assert.True(dots.Single(d => d.m_PicSpotIndex == 0).PicSpotRadio.isChecked);
		Assert.False(dots.Single(d => d.m_PicSpotIndex == 2).PicSpotRadio.isChecked);
		// The first hot type is read before the tap so it can be compared with the type the centre
		// was opened for.
		byte nFirstType = AllActivityData.m_HotActList[0].m_ActivityType;
		pictures.gameObject.SendMessage("OnPress", true);
		pictures.gameObject.SendMessage("OnPress", false);
		m_Game.Frames(3);
		Assert.Equal(nFirstType, Field<ActCenWndParam>(UIMgr.GetUIWnd(UIFlag.UI_ActivityCenter), "m_WndParam").m_ActType);
		UIMgr.HideUI(UIFlag.UI_ActivityCenter);
		UIMgr.GetUIWnd(UIFlag.UI_Activity).gameObject.SendMessage("OnClickReturn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	[Fact]
	public void ActivityBuildingGetsItsAnnouncementsAnswerSoNoTimeOutFollows()
	{
		int nFrom = m_Game.Server.Requests.Count;
		m_Game.ClickWorld("OnNoticeClick", UIFlag.UI_Activity);
		// No reply is sent in this test. It only checks that the request goes out and that the
		// waiting overlay clears within RunUntil.
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetAnnouncement().getMsgType(), nFrom));
		Assert.True(m_Game.RunUntil(() => !Waiting()));
		UIMgr.GetUIWnd(UIFlag.UI_Activity).gameObject.SendMessage("OnClickReturn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	[Fact]
	public void OnlineRewardButtonOpensItsPageAndClaimMarksTheReward()
	{
		// The activity data is delivered once before the button is pressed and again after the
		// request the button sends.
		m_Game.Reply(new GameMsg_S2C_GetAllActivitiesInfoSuc().getMsgType(), w => PutActivities(w, 9));
		int nFrom = m_Game.Server.Requests.Count;
		UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("OnClickOnLineRewardBtn");
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetAllActivitiesInfo().getMsgType(), nFrom));
		m_Game.Reply(new GameMsg_S2C_GetAllActivitiesInfoSuc().getMsgType(), w => PutActivities(w, 9));
		ActivityCenterUI_Control centre = (ActivityCenterUI_Control)UIMgr.GetUIWnd(UIFlag.UI_ActivityCenter);
		ActivityUI_OnLineTimeRewardControl page = Field<ActivityUI_OnLineTimeRewardControl>(centre, "m_OnLineTime");
		Assert.True(page.gameObject.activeSelf);
		Assert.Equal("Stay online", Field<UILabel>(page, "m_ActiveTitle").text);

		nFrom = m_Game.Server.Requests.Count;
		page.gameObject.SendMessage("ClickGetReward");
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetOnlineReward().getMsgType(), nFrom));
		// The success reply carries 1, 2 and 600. After it, the first online-reward entry is
		// marked as claimed.
		m_Game.Reply(new GameMsg_S2C_GetOnlineRewardSuc().getMsgType(), w => { w.PutUShort(1); w.PutUShort(2); w.PutUInt(600); });
		Assert.True(AllActivityData.m_OnLineTimeInfo.m_OnLineTimeList[0].m_bAlreadyGet);
		centre.gameObject.SendMessage("OnClickReturn");
		Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_ActivityCenter) && UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	[Fact]
	public void FestivalShowsItsGiftsAndWishCountAndARefusedWishShowsItsTip()
	{
		// All three festival objects are replaced first, so no gift, wish or blessing state from
		// an earlier test carries over.
		AllActivityData.m_FreeGiftInfo = new FestivalFreeGiftInfo();
		AllActivityData.m_WishInfo = new FestivalWishInfo();
		AllActivityData.m_BlessInfo = new FestivalBlessInfo();
		int nFrom = m_Game.Server.Requests.Count;
		m_Game.ClickWorld("OnXmasTreeClick", UIFlag.UI_Festival);
		FestivalUI_Control wnd = (FestivalUI_Control)UIMgr.GetUIWnd(UIFlag.UI_Festival);
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetFestivalWishInfo().getMsgType(), nFrom));
		// The three replies fill the free-gift, wish and blessing data. Only the wish count 3 is
		// checked directly; it is formatted into Festival_WishCount.
		m_Game.Reply(new GameMsg_S2C_GetFestivalFreeGiftInfoSuc().getMsgType(), w => { w.PutByte(6); w.PutUShort(2); w.PutByte(1); w.PutByte(1); w.PutByte(2); w.PutByte(0); });
		m_Game.Reply(new GameMsg_S2C_GetFestivalWishInfoSuc().getMsgType(), w => { w.PutByte(7); w.PutUShort(3); w.PutUShort(1); w.PutUShort(0); w.PutInt(0); w.PutBool(false); });
		m_Game.Reply(new GameMsg_S2C_GetFestivalBlessInfoSuc().getMsgType(), w =>
		{
			w.PutByte(8); w.PutInt(5); w.PutUShort(0);
			w.PutUShort(1); w.PutByte(1); w.PutInt(3); w.PutUShort(1); w.PutUShort(30001); w.PutUShort(1); w.PutInt(0); w.PutInt(50); w.PutBool(false);
			w.PutUShort(0);
		});
		Assert.Equal(SystemTips.GetTipsContent("Festival_WishCount", string.Empty, "3"), Field<UILabel>(wnd, "m_WishCount").text);

		// Both free gifts show, the second asks for its gift; the blessing reward shows its item.
		FestivalUI_FreeGiftType[] gifts = Field<FestivalUI_FreeGiftType[]>(wnd, "m_GiftGroup");
		Assert.True(gifts[0].gameObject.activeSelf);
		FestivalUI_FreeGiftType gift = gifts[1];
		Assert.True(gift.gameObject.activeSelf);
		nFrom = m_Game.Server.Requests.Count;
		gift.gameObject.SendMessage("OnClick");
		// The second gift slot asks for gift 2.
		Assert.Equal(2, m_Game.WaitRequest(new GameMsg_C2S_GetFestivalGift().getMsgType(), nFrom).Reader().GetByte());
		wnd.gameObject.SendMessage("OnClickBlessRewardBtn");
		// The blessing reward's first goods slot is reached through a slash path to a nested
		// field. Its name label fills over a few frames, so RunUntil waits for the item name.
		UILabel goods = Field<UILabel>(Field<GlobUI_GoodsItem[]>(wnd, "m_BlessReward/m_GoodsItems")[0], "m_NameLabel");
		Assert.True(m_Game.RunUntil(() => goods.text == "Re-sign Card"));

		wnd.gameObject.SendMessage("OnClickWishBtn");
		nFrom = m_Game.Server.Requests.Count;
		// The wish button asks for confirmation first, and the request only goes out after
		// PressYes.
		PressYes();
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_FestivalWish().getMsgType(), nFrom));
		// The failure byte 2 gives the tip Festival_Wish_Error_2.
		m_Game.Reply(new GameMsg_S2C_FestivalWishFail().getMsgType(), w => w.PutByte(2));
		Assert.Equal(SystemTips.GetTipsContent("Festival_Wish_Error_2"), TipsBoxControl.LastTips);
		wnd.gameObject.SendMessage("OnClickCloseBtn");
		Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_Festival) && UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	[Fact]
	public void ABlessingCarriesTheWordChosen()
	{
		AllActivityData.m_FreeGiftInfo = new FestivalFreeGiftInfo();
		AllActivityData.m_WishInfo = new FestivalWishInfo();
		AllActivityData.m_BlessInfo = new FestivalBlessInfo();
		// A message given by its raw type number. It carries the player id 81, which the blessing
		// request must name later.
		m_Game.Reply(2320, w => { w.PutUInt(81); w.PutString("Finn"); w.PutString(""); w.PutUShort(12); w.PutByte(1); w.PutByte(1); w.PutByte(0); w.PutByte(0); w.PutBool(false); w.PutUShort(0); });
		m_Game.ClickWorld("OnXmasTreeClick", UIFlag.UI_Festival);
		FestivalUI_Control wnd = (FestivalUI_Control)UIMgr.GetUIWnd(UIFlag.UI_Festival);
		// Empty free-gift and wish replies; only the blessing reply matters in this test.
		m_Game.Reply(new GameMsg_S2C_GetFestivalFreeGiftInfoSuc().getMsgType(), w => { w.PutByte(0); });
		m_Game.Reply(new GameMsg_S2C_GetFestivalWishInfoSuc().getMsgType(), w => { w.PutByte(0); });
		m_Game.Reply(new GameMsg_S2C_GetFestivalBlessInfoSuc().getMsgType(), w =>
		{
			w.PutByte(8); w.PutInt(0); w.PutUShort(0); w.PutUShort(0);
			// Three blessing words, numbered 1 to 3. Row index 2 is word 3.
			w.PutUShort(3); w.PutByte(1); w.PutString("Merry"); w.PutByte(2); w.PutString("Joy"); w.PutByte(3); w.PutString("Peace");
		});
		wnd.gameObject.SendMessage("OnClickBlessBtn");
		Field<FestivalUI_BlessFriend>(wnd, "m_BlessFriend").gameObject.SendMessage("OnClickBlessBtn");
		FestivalUI_BlessWord words = Field<FestivalUI_BlessWord>(wnd, "m_BlessWord");
		// The word list is built over the next frames, so it is read only after two frames.
		m_Game.Frames(2);
		System.Collections.Generic.List<FestivalUI_BlessWordItem> rows = Field<System.Collections.Generic.List<FestivalUI_BlessWordItem>>(words, "m_WordList");
		rows[2].gameObject.SendMessage("OnClick");
		Assert.True(rows[2].WordCheckBox.isChecked);
		// Checking a word unchecks the others, so only the tapped row stays on.
		Assert.False(rows[0].WordCheckBox.isChecked);

		int nFrom = m_Game.Server.Requests.Count;
		words.gameObject.SendMessage("OnClickSendBlessBtn");
		NetReadBuffer bless = m_Game.WaitRequest(new GameMsg_C2S_BlessFriend().getMsgType(), nFrom).Reader();
		// The blessing names the player from the earlier message, then carries the chosen word
		// number, 3.
		Assert.Equal(81u, bless.GetUInt());
		Assert.Equal(3, bless.GetByte());
		// This raw-numbered reply also carries player id 81.
		m_Game.Reply(2325, w => w.PutUInt(81));
		wnd.gameObject.SendMessage("OnClickCloseBtn");
		Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_Festival) && UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	[Fact]
	public void LuckDrawSyncsOnOpenAndAFreeDrawSpinsToThePrize()
	{
		// The luck-draw cache is cleared at the start and the end of the test, so the sync below
		// is the only data the window has.
		LuckDrawData.ClearLuckDrawCache();
		int nFrom = m_Game.Server.Requests.Count;
		UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("OnClickLuckDrawBtn");
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_SyncLuckDraw().getMsgType(), nFrom));
		Action<NetWriteBuffer> sync = w =>
		{
			// Among these fields, short 3 returns as the first value of the draw request, and the
			// window reads one free chance from this sync.
			w.PutShort(3); w.PutByte(1); w.PutUShort(0); w.PutUShort(1); w.PutUShort(0); w.PutUShort(5);
			w.PutUShort(10);
			for (int i = 0; i < 10; i++)
			{
				// Each of the ten slots ends with a flag byte: 0 for slots 0 and 1, and 1 for
				// slots 2 to 9. The free prize lands on slot 1 and the paid prize on slot 5.
				w.PutUShort(0); w.PutUShort(0); w.PutInt(0); w.PutByte(i < 2 ? (byte)0 : (byte)1);
			}
		};
		m_Game.Reply(new GameMsg_S2C_SyncLuckDrawRes().getMsgType(), sync);
		LuckDrawUI_Control wnd = (LuckDrawUI_Control)UIMgr.GetUIWnd(UIFlag.UI_LuckDraw);
		// The free chance count, 1, is the second argument of the formatted tip, and m_IsFree says
		// the next draw costs nothing.
		Assert.Equal(SystemTips.GetTipsContent("LuckDraw_FreeChance", new string[] { string.Empty, "1" }), Field<UILabel>(wnd, "m_FreeChance").text);
		Assert.True(Field<bool>(wnd, "m_IsFree"));

		nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickStartBtn");
		NetReadBuffer draw = m_Game.WaitRequest(new GameMsg_C2S_DoLuckDraw().getMsgType(), nFrom).Reader();
		// The request carries the 3 from the sync, then 1.
		Assert.Equal(3, draw.GetShort());
		Assert.Equal(1, draw.GetShort());
		// The failure reply's second byte, 2, gives the tip LuckDraw_Error_2.
		m_Game.Reply(new GameMsg_S2C_DoLuckDrawFail().getMsgType(), w => { w.PutByte(1); w.PutByte(2); });
		Assert.Equal(SystemTips.GetTipsContent("LuckDraw_Error_2"), TipsBoxControl.LastTips);
		// The server may answer a draw with fresh data instead: the next draw is a free one.
		wnd.gameObject.SendMessage("OnClickStartBtn");
		m_Game.Reply(new GameMsg_S2C_SyncLuckDrawRes().getMsgType(), sync);

		wnd.gameObject.SendMessage("OnClickStartBtn");
		// The success reply names slot 1 as the prize. The reward window opens only after the
		// wheel stops there, so RunUntil is given a longer limit of 600.
		m_Game.Reply(new GameMsg_S2C_DoLuckDrawSuc().getMsgType(), w => { w.PutByte(0); w.PutShort(1); w.PutInt(1); w.PutUShort(30001); w.PutUShort(1); w.PutInt(0); });
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Reward), 600));
		LuckDrawUI_Item[] slots = Field<LuckDrawUI_Item[]>(wnd, "m_LuckDrawSpring/m_ItemGroup");
		// When the wheel stops, only the prize slot is checked.
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 10).Where(i => slots[i].LuckDrawCheckBox.isChecked));
		UIMgr.HideUI(UIFlag.UI_Reward);

		// The free chance is spent: the next draw is a paid one, whose wheel reaches the paid slots.
		nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickStartBtn");
		// A paid draw asks for confirmation, and the request only goes out after PressYes.
		PressYes();
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_DoLuckDraw().getMsgType(), nFrom));
		m_Game.Reply(new GameMsg_S2C_DoLuckDrawSuc().getMsgType(), w => { w.PutByte(0); w.PutShort(1); w.PutInt(5); w.PutUShort(30001); w.PutUShort(1); w.PutInt(0); });
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Reward), 600));
		Assert.Equal(new[] { 5 }, Enumerable.Range(0, 10).Where(i => slots[i].LuckDrawCheckBox.isChecked));
		UIMgr.HideUI(UIFlag.UI_Reward);
		wnd.gameObject.SendMessage("OnClickCloseBtn");
		LuckDrawData.ClearLuckDrawCache();
	}

	[Fact]
	public void TappedPuzzlePieceIsRequestedAndItsReplyOpensIt()
	{
		// The puzzle data is delivered before the window opens. It holds one puzzle, id 8, with
		// nine piece states each sent as the character '0'.
		m_Game.Reply(new GameMsg_S2C_SyncPuzzleData().getMsgType(), w =>
		{
			w.PutString("Help"); w.PutString(""); w.PutUShort(1);
			w.PutInt(8); w.PutString("Stars"); w.PutString("puzzle_stars");
			w.PutUShort(5001); w.PutUShort(1); w.PutInt(0); w.PutUShort(5002); w.PutUShort(0); w.PutInt(0);
			w.PutInt(0); w.PutUShort(9);
			for (int i = 0; i < 9; i++)
			{
				w.PutByte((byte)'0');
			}
			w.PutUShort(0); w.PutInt(0);
		});
		UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("OnClickPuzzleBtn");
		m_Game.Frames(5);
		PuzzleUI_Control wnd = (PuzzleUI_Control)UIMgr.GetUIWnd(UIFlag.UI_Puzzle);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Puzzle));
		// The grid must hold exactly one puzzle item. Piece index 2 is the one tapped below.
		PuzzleUI_Piece piece = Field<PuzzleUI_Piece[]>(Field<UIDraggableGrid>(wnd, "m_PuzzleList/m_Grid").GetComponentsInChildren<PuzzleUI_PuzzleItem>().Single(), "m_Pieces")[2];
		Assert.True(piece.gameObject.activeSelf);

		int nFrom = m_Game.Server.Requests.Count;
		piece.gameObject.SendMessage("OnClick");
		NetReadBuffer fill = m_Game.WaitRequest(new GameMsg_C2S_FillPuzzle().getMsgType(), nFrom).Reader();
		// The fill request carries the puzzle id, then the piece index.
		Assert.Equal(8, fill.GetInt());
		Assert.Equal(2, fill.GetInt());
		m_Game.Reply(new GameMsg_S2C_FillPuzzleSuc().getMsgType(), w => { w.PutInt(8); w.PutInt(2); w.PutInt(0); });
		// After the success reply the puzzle's state for piece 2 reads 1, and the piece's object
		// is hidden a few frames later.
		Assert.Equal(1, PuzzleData.GetPuzzleInfoByID(8).m_PieceState[2]);
		Assert.True(m_Game.RunUntil(() => !piece.gameObject.activeSelf));
		// A separate failure reply with byte 3 gives the tip Puzzle_Error_3.
		m_Game.Reply(new GameMsg_S2C_FillPuzzleFail().getMsgType(), w => w.PutByte(3));
		Assert.Equal(SystemTips.GetTipsContent("Puzzle_Error_3"), TipsBoxControl.LastTips);
		wnd.gameObject.SendMessage("OnClickCloseBtn");
		PuzzleData.ClearPuzzleCache();
	}

	[Fact]
	public void FirstRechargeWindowFetchesItsRewardsAndItsButtonStaysUnpaid()
	{
		int nFrom = m_Game.Server.Requests.Count;
		// With first recharge open, the world button leads to the first-recharge window and its
		// rewards request instead of the normal recharge flow.
		ClickWorldRecharge(true, () =>
		{
			Assert.True(UIMgr.IsUIShowing(UIFlag.UI_FirstRecharge));
			Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetFirstPaymentRewards().getMsgType(), nFrom));
			// One charge rule, lower bound 10 and ratio 2, then one reward item. The window then
			// sets McoinRewardFlag and keeps a single reward.
			m_Game.Reply(new GameMsg_S2C_GetFirstPaymentRewardsRes().getMsgType(), w => { w.PutUShort(1); PutChargeRule(w, 10, 2); w.PutUShort(1); w.PutUShort(30001); w.PutUShort(1); w.PutInt(0); });
			Assert.True(ChargeData.McoinRewardFlag);
			Assert.Single(ChargeData.FirstChargeRewardsList);
			FirstReChargeUI_Control wnd = (FirstReChargeUI_Control)UIMgr.GetUIWnd(UIFlag.UI_FirstRecharge);
			Assert.True(Field<GameObject>(wnd, "m_coinObject").activeSelf);
			GlobUI_GoodsItem[] slots = Field<GlobUI_GoodsItem[]>(wnd, "m_ItemList/m_Items");
			Assert.True(slots[0].gameObject.activeSelf);
			// Only one reward was sent, so the second slot stays hidden.
			Assert.False(slots[1].gameObject.activeSelf);
			wnd.gameObject.SendMessage("OnClickRechargeBtn");
			m_Game.Frames(3);
			Assert.False(UIMgr.IsUIShowing(UIFlag.UI_FirstRecharge));
			// Pressing recharge closes the window but does not mark the player as having made a
			// first recharge.
			Assert.False(NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge);
		});
	}

	[Fact]
	public void RechargeButtonAsksForTheRulesAndShowsThem()
	{
		int nFrom = m_Game.Server.Requests.Count;
		// With first recharge closed, the button first asks whether recharge rewards are enabled.
		// The rules request follows only after the true reply.
		ClickWorldRecharge(false, () =>
		{
			Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_RechargeRewardEnable().getMsgType(), nFrom));
			m_Game.Reply(new GameMsg_S2C_RechargeRewardsEnableSuc().getMsgType(), w => w.PutBool(true));
			Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetRechargeRewardsRules().getMsgType(), nFrom));
			// Two rules, lower bounds 10 and 100. Their order in ChargeRewardRuleList matches the
			// order they were sent.
			m_Game.Reply(new GameMsg_S2C_GetRechargeRewardsRulesSuc().getMsgType(), w => { w.PutUShort(2); PutChargeRule(w, 10, 1); PutChargeRule(w, 100, 2); });
			Assert.True(UIMgr.IsUIShowing(UIFlag.UI_ReCharge));
			Assert.Equal(new[] { 10, 100 }, ChargeData.ChargeRewardRuleList.Select(r => r.m_nChargeRangeLower));
			// The window's recharge click hides the recharge window.
			UIMgr.GetUIWnd(UIFlag.UI_ReCharge).gameObject.SendMessage("OnRechargeClickEvent");
			Assert.False(UIMgr.IsUIShowing(UIFlag.UI_ReCharge));
		});
	}

	#endregion
}
