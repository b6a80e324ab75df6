/*
 * Drives the game client through the dance-group hall and my-group windows, the wedding hall and
 * room, couple requests, the constellation lobby and the lantern zones, against the scripted
 * server of GameFixture. A test acts on a window by sending it a UnityEngine message after saving
 * the server's request count. It then waits for the one request of the expected type sent after
 * that count, reads its fields in order, and answers with a reply body written field by field into
 * a NetWriteBuffer before checking labels, buttons and static data. One game is shared by all
 * tests of the collection, so each test ends by closing what it opened, resetting data it set and
 * returning to the world.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// xUnit shares one GameFixture across every class of the "Game" collection and runs them one after
/// another, so windows, group data or message boxes a test leaves behind are seen by the next test.
/// </summary>
[Collection("Game")]
public class GroupsCouplesTests
{
	private readonly GameFixture m_Game;

	public GroupsCouplesTests(GameFixture game)
	{
		m_Game = game;
	}

	/// <summary>
	/// Number of requests the scripted server has recorded so far; a test stores it before an
	/// action and hands it to WaitRequest, or to Skip, so that only requests made from that action
	/// on are looked at.
	/// </summary>
	private int Count
	{
		get { return m_Game.Server.Requests.Count; }
	}

	/// <summary>
	/// Runs game frames until the world window shows and fails with the message if RunUntil reports
	/// it never did; used after a Back button that returns from a window opened over the world.
	/// </summary>
	private void BackToWorld()
	{
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)), "the world did not come back");
	}

	/// <summary>
	/// MainLogic.BackToWorld tears the screens down and loads the world scene again.
	/// </summary>
	private void SwitchBackToWorld()
	{
		// Waiting first for the world window to go keeps the check below from passing on the world
		// that is still showing before the reload starts.
		Assert.True(m_Game.RunUntil(() => !UIMgr.IsUIShowing(UIFlag.UI_World)), "the world was not left");
		BackToWorld();
		m_Game.Frames(5);
	}

	/// <summary>
	/// Typing into an input: it is selected, the keys go in, Enter ends it; a frame lets its owner see it.
	/// </summary>
	private void TypeInto(UIInput input, string strKeys)
	{
		input.selected = true;
		input.gameObject.SendMessage("OnInput", strKeys);
		m_Game.Frames(2);
	}

	/// <summary>
	/// Writes one entry of the hall's group list: id, name, then fixed values with bHaveRequest as
	/// the eleventh field; the reader takes the fields in exactly this order, so adding or dropping
	/// one shifts every later group.
	/// </summary>
	private static void WriteGroup(NetWriteBuffer w, uint nID, string strName, bool bHaveRequest)
	{
		w.PutUInt(nID); w.PutString(strName); w.PutUInt(50); w.PutString("Lead"); w.PutUShort(2); w.PutUShort(1);
		w.PutUInt(900); w.PutString("intro"); w.PutUInt(0); w.PutBool(true); w.PutBool(bHaveRequest);
		w.PutUShort(8); w.PutUShort(30); w.PutBool(false); w.PutUShort(0); w.PutUShort(0);
	}

	/// <summary>
	/// Writes one member record of the my-group reply: position, role id and name, then fixed
	/// values; ReplyMyGroup writes two of these one after the other.
	/// </summary>
	private static void WriteMember(NetWriteBuffer w, byte nPosition, uint nRoleID, string strName)
	{
		w.PutByte(nPosition); w.PutUInt(nRoleID); w.PutString(strName); w.PutByte(1); w.PutUShort(10); w.PutByte(1);
		w.PutUInt(0); w.PutUInt(0); w.PutUInt(0); w.PutBool(false); w.PutUShort(0);
	}

	[Fact]
	public void DanceGroupHallListsGroupsAndApplyingCountsDown()
	{
		// Taken before the click, so the list request the click sends is at or after this index.
		int nFrom = Count;
		m_Game.ClickWorld("OnFirmClick", UIFlag.UI_DanceGroupHall);
		NetReadBuffer list = m_Game.WaitRequest(new GameMsg_C2S_GetDanceGroupInfoList().getMsgType(), nFrom).Reader();
		Assert.Equal(1u, list.GetUInt());
		Assert.Equal(50, list.GetUShort());
		// Two counts of 2 come before the two groups, and the groups are written Stars then Moons,
		// which is the order the hall's cells are expected in.
		m_Game.Reply(new GameMsg_S2C_SendDanceGroupInfoList().getMsgType(), w =>
		{
			w.PutUInt(2); w.PutUShort(2);
			WriteGroup(w, 11, "Stars", false);
			WriteGroup(w, 12, "Moons", false);
		});
		DanceGroupHallUI_Control hall = (DanceGroupHallUI_Control)UIMgr.GetUIWnd(UIFlag.UI_DanceGroupHall);
		DanceGroupHallUI_DanceGroupItem[] cells = hall.GetComponentsInChildren<DanceGroupHallUI_DanceGroupItem>();
		Assert.Equal(new[] { "Stars", "Moons" }, cells.Select(c => Part<UILabel>(c, "m_DanceGroupName").text));

		// The Moons cell, id 12, is picked first, so the positive option applies to it and the
		// enter request carries 12.
		cells[1].gameObject.SendMessage("OnClick");
		nFrom = Count;
		Field<UIImageButton>(hall, "m_OptionList/m_PositiveBtn").gameObject.SendMessage("OnClick");
		Assert.Equal(12u, m_Game.WaitRequest(new GameMsg_C2S_RequestEnterDanceGroup().getMsgType(), nFrom).Reader().GetUInt());
		// A result of 0 marks the picked cell as applying and raises
		// DanceGroupHallData.m_ApplyCount to 1.
		m_Game.Reply(new GameMsg_S2C_RequestEnterDanceGroupResult().getMsgType(), w => w.PutUShort(0));
		Assert.True(Part<UISprite>(cells[1], "m_ApplyingIcon").gameObject.activeSelf);
		Assert.Equal(1, DanceGroupHallData.m_ApplyCount);

		// The find input drops an entry that is not a number once it loses focus.
		UIInput find = Part<UIInput>(hall, "m_DanceGroupId");
		// "x" followed by a carriage return, the Enter key, gives an entry that is not a number,
		// and the input is left empty.
		TypeInto(find, "x\r");
		Assert.Equal("", find.text);
		TypeInto(find, "11\r");
		// With "11" kept, the find button opens the info window for group 11, which is Stars from
		// the list reply.
		hall.gameObject.SendMessage("OnClickFindBtn");
		m_Game.Frames(3);
		UIWnd info = UIMgr.GetUIWnd(UIFlag.UI_DanceGroupInfo);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_DanceGroupInfo));
		Assert.Equal("Stars", Part<UILabel>(info, "m_DanceGroupName").text);
		nFrom = Count;
		info.gameObject.SendMessage("OnClickApplyBtn");
		Assert.Equal(11u, m_Game.WaitRequest(new GameMsg_C2S_RequestEnterDanceGroup().getMsgType(), nFrom).Reader().GetUInt());
		// A nonzero result, here 3, shows the tip key DanceGroup_ApplyError_3 built from that
		// number.
		m_Game.Reply(new GameMsg_S2C_RequestEnterDanceGroupResult().getMsgType(), w => w.PutUShort(3));
		Assert.Equal("DanceGroup_ApplyError_3", TipsBoxControl.LastTips);
		hall.gameObject.SendMessage("OnClickBackBtn");
		BackToWorld();
		// Leaving the hall empties its group list, so the next test that opens the hall starts
		// from an empty list.
		Assert.Empty(DanceGroupHallData.GetDanceGroupList());
	}

	[Fact]
	public void MyGroupListsItsMembersTakesResourcesAndDissolvingEmptiesIt()
	{
		m_Game.ClickWorld("OnFirmClick", UIFlag.UI_DanceGroupHall);
		UIWnd hall = UIMgr.GetUIWnd(UIFlag.UI_DanceGroupHall);
		// The player is written first as Tess at position 1 and the other member, Lead, at
		// position 5; the member list still comes out with Lead before Tess, and m_MyPosition
		// becomes 1.
		ReplyMyGroup(1, 5, "Lead");
		Assert.True(MyDanceGroupData.m_HasDanceGroup);
		Assert.Equal("Suns", NewPlayer.MainPlayer.RoleAttr.DanceGroup);
		Assert.Equal(new[] { "Lead", "Tess" }, MyDanceGroupData.m_DanceGroupMemberList.Select(m => m.m_strRoleName));
		Assert.Equal(1, MyDanceGroupData.m_MyPosition);
		// With a group the hall shows the My Group button and hides Create.
		Assert.True(Part<UIImageButton>(hall, "m_MyGroupBtn").gameObject.activeSelf);
		Assert.False(Part<UIImageButton>(hall, "m_CreateBtn").gameObject.activeSelf);

		hall.gameObject.SendMessage("OnClickMyGroupBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_MyDanceGroup)));
		UIWnd mine = UIMgr.GetUIWnd(UIFlag.UI_MyDanceGroup);
		mine.gameObject.SendMessage("OnClickMemberBtn", true);
		Assert.Equal(new[] { "Lead", "Tess" }, mine.GetComponentsInChildren<MyDanceGroupUI_MemberItem>().Select(m => Part<UILabel>(m, "m_MemberName").text));

		// Reply type 1291, built by LeisureTests.PutItem with 31012 and 5, comes before the
		// contribute page opens, and that page then shows "/5" as its first maximum.
		m_Game.Reply(1291, w => LeisureTests.PutItem(w, 31012, 5));
		try
		{
			mine.gameObject.SendMessage("OnClickInfoBtn", true);
			Field<MyDanceGroupUI_Infomation>(mine, "m_Infomation").gameObject.SendMessage("OnClickContributeBtn");
			MyDanceGroupUI_Contribute contribute = Field<MyDanceGroupUI_Contribute>(mine, "m_Contribute");
			Assert.True(contribute.gameObject.activeSelf);
			Assert.Equal("/5", Part<UILabel>(contribute, "m_MaxResA").text);
			// Backspace, 3, then Enter: the contribute request that follows carries 3 for the
			// first value and 0 for the other two.
			TypeInto(Part<UIInput>(contribute, "m_ConResA"), "\b3\r");
			int nFrom = Count;
			contribute.gameObject.SendMessage("OnClickContributeBtn");
			NetReadBuffer give = m_Game.WaitRequest(new GameMsg_C2S_RequestContribute().getMsgType(), nFrom).Reader();
			Assert.Equal(new[] { 3u, 0u, 0u }, new[] { give.GetUInt(), give.GetUInt(), give.GetUInt() });
		}
		finally
		{
			// Written in finally so the values from the first 1291 reply are replaced with zeros
			// even when an assertion above fails, and no later test sees them.
			m_Game.Reply(1291, w => LeisureTests.PutItem(w, 0, 0));
		}
		mine.gameObject.SendMessage("OnClickCloseBtn");

		// An empty removal notice clears m_HasDanceGroup and the member list, and the hall shows
		// Create again.
		m_Game.Reply(new GameMsg_S2C_DanceGroupRemoved().getMsgType(), w => { });
		Assert.False(MyDanceGroupData.m_HasDanceGroup);
		Assert.Empty(MyDanceGroupData.m_DanceGroupMemberList);
		Assert.True(Part<UIImageButton>(hall, "m_CreateBtn").gameObject.activeSelf);
		hall.gameObject.SendMessage("OnClickBackBtn");
		BackToWorld();
	}

	[Fact]
	public void CreatingAGroupNeedsANameAndTheGroupCardThenAsksTheServer()
	{
		m_Game.ClickWorld("OnFirmClick", UIFlag.UI_DanceGroupHall);
		UIWnd hall = UIMgr.GetUIWnd(UIFlag.UI_DanceGroupHall);
		hall.gameObject.SendMessage("OnClickCreateBtn");
		DanceGroupHallUI_Create create = Part<DanceGroupHallUI_Create>(hall, "m_CreateUI");
		Assert.True(create.gameObject.activeSelf);
		int nFrom = Count;
		// With the name empty the click only shows a tip; the check further down proves no create
		// request went out.
		create.gameObject.SendMessage("OnClickCreateBtn");
		Assert.Equal("Please enter a group name.", TipsBoxControl.LastTips);
		Part<UIInput>(create, "m_DanceGroupName").text = "Comets";
		m_Game.Frames(2);
		DanceGroupHallUI_LogoItem[] logos = create.GetComponentsInChildren<DanceGroupHallUI_LogoItem>();
		Assert.Equal(new ushort[] { 1, 2, 3, 4, 5 }, logos.Select(l => l.m_LogoId));
		// The logo checkboxes are exclusive: after the third logo, id 3, is clicked only its box
		// is checked, and id 3 is the logo value the create request sends later.
		logos[2].gameObject.SendMessage("OnClick");
		Assert.Equal(new[] { false, false, true, false, false }, logos.Select(l => Field<UICheckboxExtern>(l, "m_LogoCheckbox").isChecked));
		// With a name but no group card the click asks to buy one, and five frames pass without a
		// create request.
		create.gameObject.SendMessage("OnClickCreateBtn");
		Assert.Equal("You need a dance group card. Buy one?", TipsBoxControl.LastTips);
		m_Game.Frames(5);
		Assert.DoesNotContain(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_CreateDanceGroup().getMsgType());

		// A 1291 reply with 31010 and 1 is sent before the same click, which now sends the create
		// request with Comets and logo 3.
		m_Game.Reply(1291, w => LeisureTests.PutItem(w, 31010, 1));
		try
		{
			create.gameObject.SendMessage("OnClickCreateBtn");
			NetReadBuffer request = m_Game.WaitRequest(new GameMsg_C2S_CreateDanceGroup().getMsgType(), nFrom).Reader();
			Assert.Equal("Comets", request.GetPerfixString());
			Assert.Equal(3, request.GetUShort());
		}
		finally
		{
			m_Game.Reply(1291, w => LeisureTests.PutItem(w, 0, 0));
		}
		hall.gameObject.SendMessage("OnClickBackBtn");
		BackToWorld();
	}

	/// <summary>
	/// The server's answer to the hall: the player's group, the player and one other member, and
	/// one applicant.
	/// </summary>
	private void ReplyMyGroup(byte nMyPosition, byte nOtherPosition, string strOther)
	{
		// The group is 21 "Suns"; the five strings t0 to t4 are what the change-info page lists as
		// position titles; the player, under GameFixture.RoleID, is the first member, role 50 the
		// second, and role 52 "Zoe" the one applicant.
		m_Game.Reply(new GameMsg_S2C_SendDanceGroupInfo().getMsgType(), w =>
		{
			w.PutUInt(21); w.PutString("Suns"); w.PutUInt(50); w.PutString("Lead");
			for (int i = 0; i < 4; i++) { w.PutUShort(1); }
			for (int i = 0; i < 7; i++) { w.PutUInt(100); }
			w.PutString("profile"); w.PutString(""); w.PutUInt(0); w.PutBool(true); w.PutUInt(0); w.PutUInt(0);
			for (int i = 0; i < 5; i++) { w.PutString("t" + i); }
			w.PutUInt(30);
			w.PutUShort(2);
			WriteMember(w, nMyPosition, GameFixture.RoleID, "Tess");
			WriteMember(w, nOtherPosition, 50, strOther);
			w.PutUShort(1);
			w.PutUInt(52); w.PutString("Zoe"); w.PutByte(0); w.PutUShort(12); w.PutUInt(3600); w.PutBool(false); w.PutUShort(0);
		});
	}

	/// <summary>
	/// My dance group, opened from the hall as the group's leader, on its manage tab.
	/// </summary>
	private MyDanceGroupUI_Manage OpenManageTab()
	{
		m_Game.ClickWorld("OnFirmClick", UIFlag.UI_DanceGroupHall);
		// The player gets position 4 and Mia, role 50, position 1; the later tests expect Mia's
		// own rank to be 1 and send 50 in their requests for her.
		ReplyMyGroup(4, 1, "Mia");
		UIMgr.GetUIWnd(UIFlag.UI_DanceGroupHall).gameObject.SendMessage("OnClickMyGroupBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_MyDanceGroup)));
		// The manage tab is opened by a message to the my-group window with true, and two frames
		// run before its m_Manage field is read.
		UIMgr.GetUIWnd(UIFlag.UI_MyDanceGroup).gameObject.SendMessage("OnClickManageBtn", true);
		m_Game.Frames(2);
		return Field<MyDanceGroupUI_Manage>(UIMgr.GetUIWnd(UIFlag.UI_MyDanceGroup), "m_Manage");
	}

	/// <summary>
	/// Clicks checkbox nTab of the manage tab's m_BtnGroup array; the tests use 2 for change info,
	/// 3 for members, 4 for applications, 5 for a new leader and 7 for records.
	/// </summary>
	private void TapManageTab(MyDanceGroupUI_Manage manage, int nTab)
	{
		Field<UICheckboxExtern[]>(manage, "m_BtnGroup")[nTab].gameObject.SendMessage("OnClick");
	}

	private void LeaveMyGroup()
	{
		// Closes my group, then clears the group through an empty removal notice so the next
		// test's hall starts without one, then leaves the hall for the world.
		UIMgr.GetUIWnd(UIFlag.UI_MyDanceGroup).gameObject.SendMessage("OnClickCloseBtn");
		m_Game.Reply(new GameMsg_S2C_DanceGroupRemoved().getMsgType(), w => { });
		Assert.False(MyDanceGroupData.m_HasDanceGroup);
		UIMgr.GetUIWnd(UIFlag.UI_DanceGroupHall).gameObject.SendMessage("OnClickBackBtn");
		BackToWorld();
	}

	[Fact]
	public void AManagedMemberIsGivenAPositionAndKickedThroughItsOptions()
	{
		MyDanceGroupUI_Manage manage = OpenManageTab();
		TapManageTab(manage, 3);
		MyDanceGroupUI_Manage_MemberItem[] rows = manage.GetComponentsInChildren<MyDanceGroupUI_Manage_MemberItem>();
		Assert.Equal(new[] { "Tess", "Mia" }, rows.Select(r => Part<UILabel>(r, "m_MemberName").text));
		// Selecting Mia's row before the positive option makes the change-position dialog open for
		// her.
		rows[1].gameObject.SendMessage("OnClick");
		Field<UIImageButton>(manage, "m_MemberControl/m_OptionList/m_PositiveBtn").gameObject.SendMessage("OnClick");
		MyDanceGroupUI_ChangePos change = Field<MyDanceGroupUI_ChangePos>(UIMgr.GetUIWnd(UIFlag.UI_MyDanceGroup), "m_ChangePos");
		Assert.True(change.gameObject.activeSelf);
		MyDanceGroupUI_ChangePosItem[] positions = change.GetComponentsInChildren<MyDanceGroupUI_ChangePosItem>();
		// The offered positions run 3, 2, 1, 0, so positions[1] is 2 and the title request carries
		// Mia's role 50 and 2.
		Assert.Equal(new byte[] { 3, 2, 1, 0 }, positions.Select(p => p.m_Position));
		positions[1].gameObject.SendMessage("OnClick");
		int nFrom = Count;
		change.gameObject.SendMessage("OnClickConfirmBtn");
		NetReadBuffer title = m_Game.WaitRequest(new GameMsg_C2S_ChangeDanceGroupTitle().getMsgType(), nFrom).Reader();
		Assert.Equal(new[] { 50u, 2u }, new[] { title.GetUInt(), title.GetUInt() });
		// Opened again and confirmed without a pick, the dialog keeps Mia's own rank.
		rows[1].gameObject.SendMessage("OnClick");
		Field<UIImageButton>(manage, "m_MemberControl/m_OptionList/m_PositiveBtn").gameObject.SendMessage("OnClick");
		nFrom = Count;
		change.gameObject.SendMessage("OnClickConfirmBtn");
		title = m_Game.WaitRequest(new GameMsg_C2S_ChangeDanceGroupTitle().getMsgType(), nFrom).Reader();
		Assert.Equal(new[] { 50u, 1u }, new[] { title.GetUInt(), title.GetUInt() });

		rows[1].gameObject.SendMessage("OnClick");
		// The negative option on the same row opens the kick dialog with her name, and confirming
		// sends her role 50.
		Field<UIImageButton>(manage, "m_MemberControl/m_OptionList/m_NegativeBtn").gameObject.SendMessage("OnClick");
		MyDanceGroupUI_KickOut kick = Field<MyDanceGroupUI_KickOut>(UIMgr.GetUIWnd(UIFlag.UI_MyDanceGroup), "m_KickOut");
		Assert.True(kick.gameObject.activeSelf);
		Assert.Equal("Mia", Part<UILabel>(kick, "m_RoleName").text);
		nFrom = Count;
		kick.gameObject.SendMessage("OnClickConfirmBtn");
		Assert.Equal(50u, m_Game.WaitRequest(new GameMsg_C2S_KickOutDanceGroupMember().getMsgType(), nFrom).Reader().GetUInt());
		LeaveMyGroup();
	}

	[Fact]
	public void AnApplicationIsAgreedToThroughItsOptions()
	{
		MyDanceGroupUI_Manage manage = OpenManageTab();
		TapManageTab(manage, 4);
		MyDanceGroupUI_Manage_ApplyItem row = manage.GetComponentsInChildren<MyDanceGroupUI_Manage_ApplyItem>().Single();
		Assert.Equal("Zoe", Part<UILabel>(row, "m_MemberName").text);
		// The checkbox is ticked before the row is selected; agreeing then sends Zoe's role 52
		// with true.
		Field<UICheckboxExtern>(row, "m_CheckBox").gameObject.SendMessage("OnClick");
		Assert.True(row.IsChecked);
		row.gameObject.SendMessage("OnClick");
		int nFrom = Count;
		Field<UIImageButton>(manage, "m_Application/m_OptionList/m_PositiveBtn").gameObject.SendMessage("OnClick");
		NetReadBuffer reply = m_Game.WaitRequest(new GameMsg_C2S_ReplyRequestEnterDanceGroup().getMsgType(), nFrom).Reader();
		Assert.Equal(52u, reply.GetUInt());
		Assert.True(reply.GetBool());

		// Once Zoe is handled the list is empty, and denying the checked ones sends her no more.
		m_Game.Reply(new GameMsg_S2C_NotifyRemoveRequestEnter().getMsgType(), w => w.PutUInt(52));
		TapManageTab(manage, 3);
		TapManageTab(manage, 4);
		Assert.Empty(manage.GetComponentsInChildren<MyDanceGroupUI_Manage_ApplyItem>());
		nFrom = Count;
		// OnAll_Deny with nothing left in the list sends no list reply within five frames.
		Field<MyDanceGroupUI_Manage_Application>(manage, "m_Application").gameObject.SendMessage("OnAll_Deny");
		m_Game.Frames(5);
		Assert.DoesNotContain(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_ReplyRequestListEnterDanceGroup().getMsgType());
		LeaveMyGroup();
	}

	[Fact]
	public void TheLeaderHandsOverToACandidateChosenFromTheList()
	{
		MyDanceGroupUI_Manage manage = OpenManageTab();
		TapManageTab(manage, 5);
		MyDanceGroupUI_Manage_ChangeLeaderItem row = manage.GetComponentsInChildren<MyDanceGroupUI_Manage_ChangeLeaderItem>().Single();
		// Mia is the only candidate; after her row is selected the change panel names her, and the
		// leader request is looked for only after PressYes.
		row.gameObject.SendMessage("OnClick");
		MyDanceGroupUI_Manage_ChangeLeader change = Field<MyDanceGroupUI_Manage_ChangeLeader>(manage, "m_ChangeLeader");
		Assert.Equal("Mia", Part<UILabel>(change, "m_Member").text);
		int nFrom = Count;
		change.gameObject.SendMessage("OnClickChangeBtn");
		PressYes();
		Assert.Equal(50u, m_Game.WaitRequest(new GameMsg_C2S_ChangeDanceGroupLeader().getMsgType(), nFrom).Reader().GetUInt());
		LeaveMyGroup();
	}

	[Fact]
	public void RecordsAreAskedForAndADayTabShowsItsRecords()
	{
		MyDanceGroupUI_Manage manage = OpenManageTab();
		int nFrom = Count;
		// Tab 7 sends the records request; the reply holds two records from role 50 whose last
		// fields differ, 1 and 2.
		TapManageTab(manage, 7);
		m_Game.WaitRequest(new GameMsg_C2S_DanceGroupGetRecords().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_DanceGroupGetRecrodsResult().getMsgType(), w =>
		{
			w.PutUShort(0); w.PutUShort(2);
			w.PutUInt(21); w.PutUInt(50); w.PutString("Mia joined"); w.PutUInt(100); w.PutUShort(1);
			w.PutUInt(21); w.PutUInt(50); w.PutString("Mia gave"); w.PutUInt(90); w.PutUShort(2);
		});
		MyDanceGroupUI_Record record = Field<MyDanceGroupUI_Record>(manage, "m_Record");
		Assert.Equal(new[] { "Mia joined" }, record.GetComponentsInChildren<MyDanceGroupUI_RecordItem>().Select(r => Part<UILabel>(r, "m_des").text));
		// The records page first shows only "Mia joined", with three page items; the second page
		// item shows only "Mia gave".
		MyDanceGroupUI_RecordPageItem[] pages = record.GetComponentsInChildren<MyDanceGroupUI_RecordPageItem>();
		Assert.Equal(3, pages.Length);
		pages[1].gameObject.SendMessage("OnClick");
		Assert.Equal(new[] { "Mia gave" }, record.GetComponentsInChildren<MyDanceGroupUI_RecordItem>().Select(r => Part<UILabel>(r, "m_des").text));
		LeaveMyGroup();
	}

	[Fact]
	public void TheBadgeAndALockedEffectAreChosenInTheirListsAndSaved()
	{
		MyDanceGroupUI_Manage manage = OpenManageTab();
		TapManageTab(manage, 2);
		MyDanceGroupUI_Manage_ChangeInfo info = Field<MyDanceGroupUI_Manage_ChangeInfo>(manage, "m_ChangeInfo");
		int nFrom = Count;
		info.gameObject.SendMessage("OnClickLogo");
		m_Game.WaitRequest(new GameMsg_C2S_SelectDanceGroupTuanhui().getMsgType(), nFrom);
		// The reply to the badge request lists badges 1 and 2; picking the second sets
		// m_newBadgeId to 2.
		m_Game.Reply(new GameMsg_S2C_SelectDanceGroupTuanhuiResult().getMsgType(), w => { w.PutUShort(0); w.PutUShort(1); w.PutUShort(2); w.PutUShort(1); w.PutBool(true); });
		MyDanceGroupUI_ChangeTuanhui tuanhui = Field<MyDanceGroupUI_ChangeTuanhui>(UIMgr.GetUIWnd(UIFlag.UI_MyDanceGroup), "m_ChangeTuanhui");
		MyDanceGroupUI_ChangeTuanhuiItem[] cells = tuanhui.GetComponentsInChildren<MyDanceGroupUI_ChangeTuanhuiItem>();
		Assert.Equal(new ushort[] { 1, 2 }, cells.Select(c => c.m_nId));
		cells[1].gameObject.SendMessage("OnClick");
		Assert.Equal(2, tuanhui.m_newBadgeId);

		// The effect checkbox turns the same cells into the effect list, named tuanhui_effect_1
		// and tuanhui_effect_2.
		Field<UICheckboxExtern>(tuanhui, "m_effectBtn").gameObject.SendMessage("OnClick");
		cells = tuanhui.GetComponentsInChildren<MyDanceGroupUI_ChangeTuanhuiItem>();
		Assert.Equal(new[] { "tuanhui_effect_1", "tuanhui_effect_2" }, cells.Select(c => c.TuanhuiBaseInfo.m_spriteName));
		cells[1].gameObject.SendMessage("OnClick");
		nFrom = Count;
		// PressYes after picking the second effect sends the unlock request with 2 and 2.
		PressYes();
		NetReadBuffer unlock = m_Game.WaitRequest(new GameMsg_C2S_UnlockDanceGroupTuanhui().getMsgType(), nFrom).Reader();
		Assert.Equal(new ushort[] { 2, 2 }, new[] { unlock.GetUShort(), unlock.GetUShort() });
		m_Game.Reply(new GameMsg_S2C_UnlockDanceGroupTuanhuiResult().getMsgType(), w => { w.PutUShort(0); w.PutUShort(2); w.PutUShort(2); });
		// After the unlock result, the confirm button closes the badge window and turns on the
		// change-logo button of the info page.
		tuanhui.gameObject.SendMessage("OnConfirmBtn");
		Assert.False(tuanhui.gameObject.activeSelf);
		Assert.True(Field<UIImageButton>(info, "m_ChangeLogoBtn").isEnabled);

		nFrom = Count;
		info.gameObject.SendMessage("OnClickChangeLogo");
		PressYes();
		// The save request carries 2 and 2 again; a result of 0 shows "Badge saved." and turns the
		// change-logo button off.
		NetReadBuffer save = m_Game.WaitRequest(new GameMsg_C2S_SaveDanceGroupTuanhui().getMsgType(), nFrom).Reader();
		Assert.Equal(new ushort[] { 2, 2 }, new[] { save.GetUShort(), save.GetUShort() });
		m_Game.Reply(new GameMsg_S2C_SaveDanceGroupTuanhuiResult().getMsgType(), w => w.PutUShort(0));
		Assert.Equal("Badge saved.", TipsBoxControl.LastTips);
		Assert.False(Field<UIImageButton>(info, "m_ChangeLogoBtn").isEnabled);
		LeaveMyGroup();
	}

	[Fact]
	public void APositionTitleTheIntroAndTheNameAreRenamedOnTheChangeInfoPage()
	{
		MyDanceGroupUI_Manage manage = OpenManageTab();
		TapManageTab(manage, 2);
		MyDanceGroupUI_Manage_ChangeInfo info = Field<MyDanceGroupUI_Manage_ChangeInfo>(manage, "m_ChangeInfo");
		MyDanceGroupUI_Manage_PosTitleItem[] titles = Field<MyDanceGroupUI_Manage_PosTitleItem[]>(info, "m_PosTitleItem");
		Assert.Equal(new[] { "t0", "t1", "t2", "t3", "t4" }, titles.Select(t => Field<UILabel>(t, "m_PosTitle").text));
		// The third title item, t2 from ReplyMyGroup, fills m_PosTitle, so the rename request
		// below carries index 2 with the typed "Guards".
		titles[2].gameObject.SendMessage("OnClick");
		Assert.Equal("t2", Field<UILabel>(info, "m_PosTitle").text);
		UIInput title = Field<UIInput>(info, "m_NewTitle");
		title.selected = true;
		title.gameObject.SendMessage("OnInput", "Guards");
		m_Game.Frames(2);
		Assert.True(Field<UIImageButton>(info, "m_ChangePosTitleBtn").isEnabled);
		int nFrom = Count;
		info.gameObject.SendMessage("OnClickChangePosTitle");
		NetReadBuffer rename = m_Game.WaitRequest(new GameMsg_C2S_UpdateDanceGroupTitleName().getMsgType(), nFrom).Reader();
		Assert.Equal(2, rename.GetUShort());
		Assert.Equal("Guards", rename.GetPerfixString());

		UIInput intro = Field<UIInput>(info, "m_GroupIntro");
		intro.selected = true;
		// " more" is appended to the intro "profile" from ReplyMyGroup, so the profile request
		// carries "profile more".
		intro.gameObject.SendMessage("OnInput", " more");
		m_Game.Frames(2);
		Assert.Equal("6/100", Field<UILabel>(info, "m_IntroCount").text);
		Assert.True(Field<UIImageButton>(info, "m_ChangeIntroBtn").isEnabled);
		nFrom = Count;
		info.gameObject.SendMessage("OnClickChangeIntro");
		Assert.Equal("profile more", m_Game.WaitRequest(new GameMsg_C2S_UpdateDanceGroupProfile().getMsgType(), nFrom).Reader().GetPerfixString());

		UIInput name = Field<UIInput>(info, "m_ChangeName");
		// The name field is opened with OnStartInputName, typed into and deselected before the
		// frames run; the name request then carries "Novas".
		info.gameObject.SendMessage("OnStartInputName");
		name.selected = true;
		name.gameObject.SendMessage("OnInput", "Novas");
		name.selected = false;
		m_Game.Frames(2);
		Assert.True(Field<UIImageButton>(info, "m_ChangeNameBtn").isEnabled);
		nFrom = Count;
		info.gameObject.SendMessage("OnClickChangeName");
		Assert.Equal("Novas", m_Game.WaitRequest(new GameMsg_C2S_RequestChangeDanceGroupName().getMsgType(), nFrom).Reader().GetPerfixString());
		LeaveMyGroup();
	}

	[Fact]
	public void TheGroupShopListsItsWaresAndExchangesOne()
	{
		m_Game.ClickWorld("OnFirmClick", UIFlag.UI_DanceGroupHall);
		ReplyMyGroup(1, 4, "Lead");
		UIMgr.GetUIWnd(UIFlag.UI_DanceGroupHall).gameObject.SendMessage("OnClickMyGroupBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_MyDanceGroup)));
		UIWnd mine = UIMgr.GetUIWnd(UIFlag.UI_MyDanceGroup);
		int nFrom = Count;
		// The shop button sends the info request; the reply lists one ware with id 6, and its
		// exchange button sends 6.
		Field<MyDanceGroupUI_Infomation>(mine, "m_Infomation").gameObject.SendMessage("OnClickShopBtn");
		m_Game.WaitRequest(new GameMsg_C2S_DanceGroupShopGetInfo().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_DanceGroupShopGetInfoResult().getMsgType(), w =>
		{
			w.PutUShort(0); w.PutUShort(1);
			w.PutUShort(6); w.PutUShort(31012); w.PutUShort(2); w.PutInt(-1); w.PutUShort(3); w.PutUShort(10);
		});
		MyDanceGroupUI_ShopItem ware = mine.GetComponentsInChildren<MyDanceGroupUI_ShopItem>().Single();
		Assert.Equal(6, ware.m_nId);
		nFrom = Count;
		Field<UIImageButton>(ware, "m_exchangeBtn").gameObject.SendMessage("OnClick");
		Assert.Equal(6, m_Game.WaitRequest(new GameMsg_C2S_DanceGroupShopExchange().getMsgType(), nFrom).Reader().GetUShort());
		LeaveMyGroup();
	}

	[Fact]
	public void WeddingHallCreatesAndListsRoomsAndAPasswordRoomListsItsGuests()
	{
		// Message boxes are counted first so those this test causes can be deleted at its end.
		int nBoxes = MsgBoxData.GetMsgBoxList().Count;
		// This couple reply, with Tom as partner, comes before the hall opens; the create-room
		// button is then enabled.
		m_Game.Reply(new GameMsg_S2C_GetCoupleReply().getMsgType(), w => { w.PutUInt(88); w.PutString("Tom"); w.PutBool(true); w.PutString(""); w.PutUInt(100); });
		int nFrom = Count;
		m_Game.ClickWorld("OnWeddingClick", UIFlag.UI_WeddingHall);
		// The room-list request opens with 0; the reply lists one room, 31 "Vows".
		Assert.Equal(0, m_Game.WaitRequest(new GameMsg_C2S_RequestWeddingRoomList().getMsgType(), nFrom).Reader().GetUShort());
		m_Game.Reply(new GameMsg_S2C_RequestWeddingRoomListRes().getMsgType(), w =>
		{
			w.PutUShort(0); w.PutUShort(1); w.PutUShort(1);
			w.PutUInt(31); w.PutString("Vows"); w.PutBool(true); w.PutByte(1);
			for (int i = 0; i < 8; i++) { w.PutByte(0); }
			w.PutUInt(40); w.PutString("Groom"); w.PutUInt(41); w.PutString("Bride");
		});
		UIWnd hall = UIMgr.GetUIWnd(UIFlag.UI_WeddingHall);
		// The engaged couple creates a room of the type chosen, with the name typed.
		Assert.True(Field<UIImageButton>(hall, "m_CreateRoom").isEnabled);
		hall.gameObject.SendMessage("OnClickCreateBtn");
		WeddingHallUI_Create create = hall.GetComponentInChildren<WeddingHallUI_Create>();
		// At the first tap the listed types drag the list's panel.
		Assert.All(create.GetComponentsInChildren<WeddingHallUI_WeddingTypeItem>(), t => Assert.Same(Field<UIDraggablePanel>(create, "m_TypeList/m_DragPanel"), Field<UIDragPanelContents>(t, "m_DragContent").draggablePanel));
		// With type 2 picked and the name set, the create request carries "Our day", then an empty
		// string, then 2.
		create.GetComponentsInChildren<WeddingHallUI_WeddingTypeItem>().Single(t => t.m_RoomType == 2).gameObject.SendMessage("OnClick");
		Part<UIInput>(create, "m_RoomName").text = "Our day";
		nFrom = Count;
		create.gameObject.SendMessage("OnClickConfirmBtn");
		NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_RequestCreateWeddingRoom().getMsgType(), nFrom).Reader();
		Assert.Equal("Our day", req.GetPerfixString());
		Assert.Equal("", req.GetPerfixString());
		Assert.Equal(2, req.GetByte());
		create.gameObject.SendMessage("OnClickCancelBtn");

		WeddingHallUI_WeddingRoomItem room = hall.GetComponentsInChildren<WeddingHallUI_WeddingRoomItem>().Single();
		Assert.Equal("Vows", Part<UILabel>(room, "m_RoomName").text);

		nFrom = Count;
		room.gameObject.SendMessage("OnClick");
		Assert.Equal(31u, m_Game.WaitRequest(new GameMsg_C2S_TryEnterWeddingRoom().getMsgType(), nFrom).Reader().GetUInt());
		// The fail reply with 3, key Wedding_NeedPwd and room 31 opens the password panel.
		m_Game.Reply(new GameMsg_S2C_TryEnterWeddingRoomFail().getMsgType(), w => { w.PutByte(3); w.PutString("Wedding_NeedPwd"); w.PutUInt(31); });
		WeddingHallUI_Password pwd = Part<WeddingHallUI_Password>(hall, "m_RoomPwd");
		Assert.True(pwd.gameObject.activeSelf);
		Part<UIInput>(pwd, "m_InputPwd").text = "1234";
		nFrom = Count;
		pwd.gameObject.SendMessage("OnClickConfirmBtn");
		// The enter request carries the room id, 31, and the typed "1234".
		NetReadBuffer enter = m_Game.WaitRequest(new GameMsg_C2S_RequestEnterWeddingRoom().getMsgType(), nFrom).Reader();
		Assert.Equal(31u, enter.GetUInt());
		Assert.Equal("1234", enter.GetPerfixString());
		// The success reply lists the player as Tess and Tom as guests; the room window shows and
		// MyWeddingRoomData.m_WeddingRoomId becomes 31.
		m_Game.Reply(new GameMsg_S2C_EnterWeddingRoomSuc().getMsgType(), w =>
		{
			w.PutUInt(31); w.PutString("Vows"); w.PutUInt(40); w.PutUInt(41); w.PutBool(true); w.PutString("1234");
			w.PutBool(false); w.PutByte(1); w.PutUInt(0); w.PutUShort(2);
			PutWeddingPlayer(w, RoleID, "Tess", 2);
			PutWeddingPlayer(w, 21, "Tom", 1);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_WeddingRoom)));
		Assert.Equal(31u, MyWeddingRoomData.m_WeddingRoomId);

		// The guest list shows the guests; a tap on another guest opens the options for him.
		UIWnd wedding = UIMgr.GetUIWnd(UIFlag.UI_WeddingRoom);
		wedding.gameObject.SendMessage("OnClickGuestBtn");
		WeddingRoomUI_GuestItem[] guests = wedding.GetComponentsInChildren<WeddingRoomUI_GuestItem>();
		Assert.Equal(new[] { "Tess", "Tom" }, guests.Select(g => Field<UILabel>(g, "m_Guest").text));
		// Tapping Tom, the second guest, opens the option list.
		Field<UIButtonMessage>(guests[1], "m_Button").gameObject.SendMessage("OnClick");
		Assert.True(Field<WeddingRoomUI_OptionList>(wedding, "m_OptionList").gameObject.activeSelf);

		nFrom = Count;
		// Back sends the quit request, and the success reply returns to the hall and resets the
		// room id to 0.
		wedding.gameObject.SendMessage("OnClickBackBtn");
		m_Game.WaitRequest(new GameMsg_C2S_QuitWeddingRoom().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_QuitWeddingRoomSuc().getMsgType(), w => { });
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_WeddingHall)));
		Assert.Equal(0u, MyWeddingRoomData.m_WeddingRoomId);
		UIMgr.GetUIWnd(UIFlag.UI_WeddingHall).gameObject.SendMessage("OnClickBackBtn");
		BackToWorld();
		// The separation notice undoes the couple set at the start. New message boxes go to index
		// 0, as the couple test's check of index 0 shows, so deleting from the front until the
		// count is back to nBoxes removes those this test added.
		m_Game.Reply(new GameMsg_S2C_NotifyBeSeparated().getMsgType(), w => { });
		while (MsgBoxData.GetMsgBoxList().Count > nBoxes)
		{
			MsgBoxData.DelMsg(MsgBoxData.GetMsgBoxList()[0]);
		}
	}

	/// <summary>
	/// One guest record of the room-entry reply: role id, name and nSex, then fixed values, four
	/// floats and two two-byte blocks written with PutFixLenBytes.
	/// </summary>
	private static void PutWeddingPlayer(NetWriteBuffer w, uint nRoleID, string strName, byte nSex)
	{
		w.PutUInt(nRoleID); w.PutString(strName); w.PutByte(nSex); w.PutByte(1); w.PutString(""); w.PutByte(0); w.PutUShort(0); w.PutUShort(0);
		w.PutBool(false); w.PutByte(0); w.PutBool(false); w.PutUShort(0); w.PutByte(0);
		w.PutFloat(0f); w.PutFloat(0f); w.PutFloat(0f); w.PutFloat(0f);
		w.PutFixLenBytes(new byte[] { 0, 0 }); w.PutFixLenBytes(new byte[] { 0, 0 });
	}

	[Fact]
	public void CoupleApplyIsSentAndTheAnswerMakesACouple()
	{
		// Show opens the apply window with role 88 "Tom" as its data, and the confirm sends 88.
		CoupleUI_ApplyControl apply = m_Game.Show<CoupleUI_ApplyControl>(UIFlag.UI_Couple_Apply, new CoupleApplyData { m_RoleId = 88, m_RoleName = "Tom" });
		Assert.Equal("Tom", Part<UILabel>(apply, "m_RoleName").text);
		int nFrom = Count;
		apply.gameObject.SendMessage("OnClickConfirmBtn");
		Assert.Equal(88u, m_Game.WaitRequest(new GameMsg_C2S_SendCoupleApply().getMsgType(), nFrom).Reader().GetUInt());
		// A fail reply's key becomes the tip as given, while the success reply shows a fixed text.
		m_Game.Reply(new GameMsg_S2C_SendCoupleApplyFail().getMsgType(), w => { w.PutByte(2); w.PutString("Couple_TargetHasCouple"); });
		Assert.Equal("Couple_TargetHasCouple", TipsBoxControl.LastTips);
		m_Game.Reply(new GameMsg_S2C_SendCoupleApplySuc().getMsgType(), w => { });
		Assert.Equal("Couple request sent.", TipsBoxControl.LastTips);
		UIMgr.HideUI(UIFlag.UI_Couple_Apply);

		int nBoxes = MsgBoxData.GetMsgBoxList().Count;
		// GetCoupleReply sets the couple to Tom and adds a UI_Couple_AppRes box at index 0.
		m_Game.Reply(new GameMsg_S2C_GetCoupleReply().getMsgType(), w => { w.PutUInt(88); w.PutString("Tom"); w.PutBool(true); w.PutString(""); w.PutUInt(100); });
		Assert.True(CoupleData.m_HasCouple);
		Assert.Equal("Tom", CoupleData.m_MyCoupleInfo.m_CoupleName);
		Assert.Equal(UIFlag.UI_Couple_AppRes, MsgBoxData.GetMsgBoxList()[0].m_UIFlag);
		// With a title and intimacy, the couple window shows the title and the intimacy against its level's maximum.
		m_Game.Reply(new GameMsg_S2C_UpdateCoupleTitle().getMsgType(), w => { w.PutByte(2); w.PutUInt(350); });
		// The couple window is opened through RequestShowCoupleInfo of the world window's
		// PersonalBoard, after the title reply with 2 and 350.
		Part<PersonalBoard_Control>(UIMgr.GetUIWnd(UIFlag.UI_World), "PersonalBoard").RequestShowCoupleInfo();
		CoupleUI_InfoControl info = (CoupleUI_InfoControl)UIMgr.GetUIWnd(UIFlag.UI_Couple_Info);
		Assert.Equal("350/500", Field<UILabel>(info, "m_CoupleIntimacy").text);
		Assert.Equal("Lovebirds", Field<UILabel>(info, "m_CopleTitle").text);
		Assert.Equal(95.2f, Field<UISprite>(info, "m_IntimacyExp").transform.localScale.x, 3);
		info.gameObject.SendMessage("OnClickCloseBtn");
		// Separation clears m_HasCouple and empties the couple name; the loop then removes the
		// boxes added since nBoxes, and the world is still showing.
		m_Game.Reply(new GameMsg_S2C_NotifyBeSeparated().getMsgType(), w => { });
		Assert.False(CoupleData.m_HasCouple);
		Assert.Equal(string.Empty, CoupleData.m_MyCoupleInfo.m_CoupleName);
		while (MsgBoxData.GetMsgBoxList().Count > nBoxes)
		{
			MsgBoxData.DelMsg(MsgBoxData.GetMsgBoxList()[0]);
		}
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_World));
	}


	[Fact]
	public void ConstellationLobbyEntersACardMatchesAPartnerAndTheQuestionsAreAnswered()
	{
		int nFrom = Count;
		// The click sends the enter request; the reply lists three cards with signs 3, 4 and 6,
		// the last one with 2 in its final field, and NLeftUseCount becomes 2.
		CSceneBehaviour.Current.gameObject.SendMessage("OnConstellationClick");
		m_Game.WaitRequest(new GameMsg_C2S_EnterConstellationLobby().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_EnterConstellationLobbySuc().getMsgType(), w =>
		{
			w.PutBool(false); w.PutString(""); w.PutUShort(3); w.PutUShort(2); w.PutUShort(3);
			w.PutUShort(0); w.PutByte(3); w.PutInt(0);
			w.PutUShort(1); w.PutByte(4); w.PutInt(0);
			w.PutUShort(2); w.PutByte(6); w.PutInt(2);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_ConstellationLobby)));
		Assert.Equal(2, ConstellationLobbyData.NLeftUseCount);
		Assert.Equal(3, ConstellationLobbyData.ListCard[0].m_nConstellation);
		// The third card shows its star (sign 6 is the FSM's 5) and turns pickable only once its 2 s cooldown has passed.
		PlayMakerFSM cards = CSceneBehaviour.Current.DanceEffect[0];
		Assert.Equal(5, cards.FsmVariables.GetFsmInt("star3").Value);
		Assert.False(cards.FsmVariables.GetFsmBool("select_3").Value);
		// RunUntil keeps running frames until the cooldown ends and select_3 turns true.
		Assert.True(m_Game.RunUntil(() => cards.FsmVariables.GetFsmBool("select_3").Value));
		// A failed match resets the cards 4 s later; the cooled card stays pickable.
		nFrom = Count;
		CSceneBehaviour.Current.gameObject.SendMessage("OnClickCardThree");
		m_Game.WaitRequest(new GameMsg_C2S_ConstellationMatch().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_ConstellationMatchFail().getMsgType(), w => w.PutString("ConstellationMatch_Fail"));
		// The fail key is shown as its text in the FSM string a2; then 150 frames pass before
		// select_3 is checked again.
		Assert.Equal("No match was found. Try again.", cards.FsmVariables.GetFsmString("a2").Value);
		m_Game.Frames(150);
		Assert.True(cards.FsmVariables.GetFsmBool("select_3").Value);

		nFrom = Count;
		CSceneBehaviour.Current.gameObject.SendMessage("OnClickCardTwo");
		// OnClickCardTwo sends 1, so cards are counted from zero in the match request.
		Assert.Equal(1, m_Game.WaitRequest(new GameMsg_C2S_ConstellationMatch().getMsgType(), nFrom).Reader().GetUShort());
		// The match reply names Leo and carries three questions, each "Q?" with answers a, b and
		// c; the question panel shows the first.
		m_Game.Reply(new GameMsg_S2C_ConstellationMatchSuc().getMsgType(), w =>
		{
			w.PutUInt(60); w.PutString("Leo"); w.PutUShort(12); w.PutByte(5); w.PutByte(90); w.PutString("hi"); w.PutUShort(1);
			w.PutUShort(3);
			for (int i = 0; i < 3; i++) { w.PutString("Q?"); w.PutUShort(3); w.PutString("a"); w.PutString("b"); w.PutString("c"); }
		});
		Assert.Equal("Leo", ConstellationLobbyData.CMatchSucInfo.m_strRoleName);
		UIWnd lobby = UIMgr.GetUIWnd(UIFlag.UI_ConstellationLobby);
		QuestionController question = Part<QuestionController>(lobby, "question");
		Assert.True(question.gameObject.activeSelf);
		Assert.Equal("Q?", Part<UILabel>(question, "question").text);
		Assert.Equal("c", Part<UILabel>(question, "answerC").text);
		// The three questions are answered with C, A and B, sent together.
		nFrom = Count;
		foreach (string strAnswer in new[] { "C", "A", "B" })
		{
			question.transform.Find(strAnswer).gameObject.SendMessage("OnClick");
		}
		// C, A, B go out as the bytes 2, 0, 1: each answer is sent as its zero-based place, all
		// three in one request body, after which the panel hides.
		Assert.Equal(new byte[] { 2, 0, 1 }, m_Game.WaitRequest(new GameMsg_C2S_SendAnswer().getMsgType(), nFrom).m_Body);
		Assert.False(question.gameObject.activeSelf);

		nFrom = Count;
		// Back sends the quit request, and the world scene is loaded again.
		lobby.gameObject.SendMessage("OnClickBackBtn");
		m_Game.WaitRequest(new GameMsg_C2S_QuitConstellationLobby().getMsgType(), nFrom);
		SwitchBackToWorld();
	}

	[Fact]
	public void ConstellationLobbyKeepsOutRolesBelowItsLevel()
	{
		// The match-info reply with true, 0 and 20 is sent before the click, so the click shows
		// the level-20 tip and no enter request goes out in five frames.
		int nMsg = new GameMsg_S2C_GetConstellationMatchInfoRes().getMsgType();
		m_Game.Reply(nMsg, w => { w.PutBool(true); w.PutUInt(0); w.PutUShort(20); });
		int nFrom = Count;
		CSceneBehaviour.Current.gameObject.SendMessage("OnConstellationClick");
		m_Game.Frames(5);
		Assert.Equal("You need level 20 for the constellation lobby.", TipsBoxControl.LastTips);
		Assert.DoesNotContain(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_EnterConstellationLobby().getMsgType());
		// The same reply with false and zeros is sent at the end so the values from the first
		// reply do not reach later tests.
		m_Game.Reply(nMsg, w => { w.PutBool(false); w.PutUInt(0); w.PutUShort(0); });
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_World));
	}

	[Fact]
	public void LanternBaseInfoOpensTheWorldAnOpenZoneIsEnteredAndAStageShowsItsStars()
	{
		int nFrom = Count;
		// The click sends the base-info request; the reply lists two zones, Dawn with its first
		// flag true and Dusk with it false, and the lantern world opens.
		CSceneBehaviour.Current.gameObject.SendMessage("OnLanternClick");
		m_Game.WaitRequest(new GameMsg_C2S_RequestLanternBaseInfo().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_GetLanternBaseInfoResult().getMsgType(), w =>
		{
			w.PutUShort(4); w.PutUShort(0); w.PutString("dust"); w.PutString("pic"); w.PutUShort(5); w.PutUShort(1); w.PutBool(false);
			w.PutUShort(2); w.PutUShort(3); w.PutFloat(0f); w.PutUShort(0); w.PutUShort(0);
			w.PutUShort(2);
			w.PutByte(1); w.PutString("Dawn"); w.PutBool(true); w.PutBool(false);
			w.PutByte(2); w.PutString("Dusk"); w.PutBool(false); w.PutBool(false);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_LanternWorld)));
		Assert.True(LanternData.m_HasSync);

		// The leaderboard ticks only the player's own row.
		nFrom = Count;
		CSceneBehaviour.Current.gameObject.SendMessage("OnLanternBoardClick");
		m_Game.WaitRequest(new GameMsg_C2S_RequestLanternRankList().getMsgType(), nFrom);
		// The rank reply holds Tom and then the player, under RoleID; only the second row's
		// checkbox comes out ticked.
		m_Game.Reply(new GameMsg_S2C_RequestLanternRankListRes().getMsgType(), w =>
		{
			w.PutUShort(1); w.PutUShort(2); w.PutUShort(2);
			w.PutUInt(21); w.PutString("Tom"); w.PutUShort(1); w.PutUShort(9); w.PutByte(1); w.PutByte(2);
			w.PutUInt(RoleID); w.PutString("Tess"); w.PutUShort(2); w.PutUShort(3); w.PutByte(1); w.PutByte(1);
			w.PutUShort(2); w.PutByte(1); w.PutByte(1);
		});
		UIWnd board = UIMgr.GetUIWnd(UIFlag.UI_LanternLeaderboard);
		m_Game.Frames(2);
		Assert.Equal(new[] { false, true }, board.GetComponentsInChildren<LanternBoard_RankItem>().Select(r => Field<UICheckboxExtern>(r, "m_CheckBox").isChecked));
		board.gameObject.SendMessage("OnClickCloseBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_LanternWorld)));

		nFrom = Count;
		// Zone 2, Dusk, only shows a tip; zone 1 sends one zone-info request with 1, and
		// Assert.Single proves the zone 2 click sent none.
		CSceneBehaviour.Current.gameObject.SendMessage("OnZoneClick_2");
		Assert.Equal("This zone is not open yet.", TipsBoxControl.LastTips);
		CSceneBehaviour.Current.gameObject.SendMessage("OnZoneClick_1");
		Assert.Equal(1, m_Game.WaitRequest(new GameMsg_C2S_RequestInstanceZoneInfo().getMsgType(), nFrom).Reader().GetByte());
		Assert.Single(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_RequestInstanceZoneInfo().getMsgType());
		// The zone reply holds one stage, current index 1, with 2 stars gained.
		m_Game.Reply(new GameMsg_S2C_SendInstanceZoneInfo().getMsgType(), w =>
		{
			w.PutByte(1); w.PutString("Dawn"); w.PutString("map"); w.PutByte(0); w.PutUShort(1);
			w.PutByte(1); w.PutBool(false); w.PutBool(true); w.PutByte(2); w.PutFloat(1f); w.PutFloat(2f); w.PutBool(false);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_LanternZone)));
		Assert.Equal(1, LanternData.m_CurZoneInfo.m_CurStageIndex);
		Assert.Equal(2, LanternData.m_CurZoneInfo.m_StageList.Single().m_StarGained);

		// A tap on the stage shows its detail: two of its three stars and its reward.
		UIWnd zone = UIMgr.GetUIWnd(UIFlag.UI_LanternZone);
		nFrom = Count;
		zone.GetComponentsInChildren<LanternZone_StageItem>().Single().gameObject.SendMessage("OnClickStageBtn");
		Assert.Equal(1, m_Game.WaitRequest(new GameMsg_C2S_RequestZoneStageInfo().getMsgType(), nFrom).Reader().GetByte());
		// The stage reply makes the detail show Easy, two of three stars and two goods items:
		// White T-Shirt, then one labelled X500.
		m_Game.Reply(new GameMsg_S2C_SendZoneStageInfo().getMsgType(), w =>
		{
			w.PutByte(1); w.PutBool(false); w.PutByte(2); w.PutShort(0); w.PutByte(1); w.PutUShort(1); w.PutString("Song"); w.PutByte(0); w.PutByte(1);
			w.PutUShort(0); w.PutUShort(0); w.PutUShort(0); w.PutUShort(1); w.PutUShort(10101); w.PutUShort(1); w.PutInt(-1); w.PutInt(500);
		});
		LanternZone_StageInfo info = Field<LanternZone_StageInfo>(zone, "m_StageInfo");
		Assert.Equal("Easy", Field<UILabel>(info, "m_StageLevel").text);
		Assert.Equal(new[] { true, true, false }, Field<UISprite[]>(info, "m_Stars").Select(s => s.gameObject.activeSelf));
		// RunUntil lets frames run until both goods items exist before their labels are read.
		Assert.True(m_Game.RunUntil(() => info.GetComponentsInChildren<GlobUI_GoodsItem>().Length == 2));
		GlobUI_GoodsItem[] rewards = info.GetComponentsInChildren<GlobUI_GoodsItem>();
		Assert.Equal("White T-Shirt", Field<UILabel>(rewards[0], "m_NameLabel").text);
		Assert.Equal("X500", Field<UILabel>(rewards[1], "m_OtherLabel").text);

		// The stage's end brings its money; the score window shows it in the reward window once
		// its stars are shown.
		m_Game.Reply(new GameMsg_S2C_LanternStageEnd().getMsgType(), w =>
		{
			w.PutBool(true); w.PutByte(2); w.PutByte(1); w.PutByte(1);
			w.PutUShort(1); w.PutInt(0); w.PutUInt(900); w.PutString("Tess");
			w.PutUShort(0); w.PutUShort(0); w.PutUShort(2); w.PutUInt(30); w.PutInt(800); w.PutUShort(0); w.PutBool(false);
		});
		// The score window is opened after the stage-end reply and shows its 30 as the experience
		// label; FinishShowStar then opens the reward window with an X800 item.
		LanternStageScoreUI_Control score = m_Game.Show<LanternStageScoreUI_Control>(UIFlag.UI_LanternStageScore);
		Assert.Equal("30", Field<UILabel>(score, "m_MyExp").text);
		score.gameObject.SendMessage("FinishShowStar");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Reward)));
		UIWnd rewardWnd = UIMgr.GetUIWnd(UIFlag.UI_Reward);
		Assert.True(m_Game.RunUntil(() => rewardWnd.GetComponentsInChildren<GlobUI_GoodsItem>().Any(g => Field<UILabel>(g, "m_OtherLabel").text == "X800")));
		// Both windows are hidden before the zone's return button leads back to the lantern world
		// and from there to the world.
		UIMgr.HideUI(UIFlag.UI_Reward);
		UIMgr.HideUI(UIFlag.UI_LanternStageScore);

		UIMgr.GetUIWnd(UIFlag.UI_LanternZone).gameObject.SendMessage("OnClickReturnBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_LanternWorld)));
		UIMgr.GetUIWnd(UIFlag.UI_LanternWorld).gameObject.SendMessage("OnClickBackToWorld");
		SwitchBackToWorld();
	}
}
