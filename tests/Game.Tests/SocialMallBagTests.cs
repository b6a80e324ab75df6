/*
 * Drives the game's friend, mail, mall and item-bag windows end to end through one shared
 * GameFixture. Each test opens a window and fires its UI handlers by name with SendMessage. It
 * then reads the bytes of the request the client sent to the fixture's server, feeds a hand-built
 * reply, and checks what the window and the game's static stores show. Private widgets are reached
 * by field name through Field and Part. The Put helpers at the end write player, friend, mail and
 * item records in the order the replies carry them. The game and its stores (friend lists, message
 * boxes, mall goods, cart, bag) live on from test to test, so most tests take out what they added
 * and close their windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// xUnit gives every class in the Game collection the same GameFixture instance and does not run
/// them in parallel, so window and data state carries over from one test to the next.
/// </summary>
[Collection("Game")]
public class SocialMallBagTests
{
	/// <summary>
	/// The shared game. The constructor only stores it, so nothing is reset between tests here.
	/// </summary>
	private readonly GameFixture m_Game;

	public SocialMallBagTests(GameFixture game)
	{
		m_Game = game;
	}

	#region friends
	/// <summary>
	/// A name search sends the Name kind byte, a zero id and the typed text. A reply holding one
	/// player fills the first result row, whose id label then reads 31.
	/// </summary>
	[Fact]
	public void FindPlayerByNameShowsTheResultsAndAddOpensTheApplyWindow()
	{
		FriendUI_Ctrl wnd = m_Game.Show<FriendUI_Ctrl>(UIFlag.UI_Friend, FriendType.FriendList);
		// The find tab must be clicked first because it shows the search panel, which starts
		// hidden, as the tab test below checks.
		Part<UICheckboxExtern>(wnd, "FindTab").gameObject.SendMessage("OnClick");
		Field<UIInput>(wnd, "m_FindPlayerText").text = "Amy";
		// The request count taken before the click is handed to WaitRequest, so only requests sent
		// after it are looked at.
		int nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickFindPlayer");
		// The reader walks the body in the order it was written, so the three reads below must
		// keep this order.
		NetReadBuffer find = m_Game.WaitRequest(new GameMsg_C2S_FindPlayer().getMsgType(), nFrom).Reader();
		Assert.Equal((byte)FindFriendType.Name, find.GetByte());
		// A name search still sends the id field, here zero.
		Assert.Equal(0u, find.GetUInt());
		Assert.Equal("Amy", find.GetPerfixString());

		// The reply payload is a count of one followed by one player record from PutPlayer.
		m_Game.Reply(2340, w => { w.PutUShort(1); PutPlayer(w, 31, "Amy Lee"); });
		PlayerUI_Item item = Field<PlayerUI_Ctrl>(wnd, "resultUI_Ctrl").m_Items[0];
		Assert.True(item.gameObject.activeSelf);
		Assert.Equal("31", Field<UILabel>(item, "m_IDLabel").text);

		// Tapping the found row opens the option list, where the add option is shown for this
		// search result.
		item.gameObject.SendMessage("OnClickEvent");
		FriendUI_OptionList options = Field<FriendUI_OptionList>(wnd, "friendUI_OptionList");
		Assert.True(options.OptionAdd.activeSelf);
		options.gameObject.SendMessage("OnAddClickEvent");
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Friend_Apply));
		// The apply window is hidden by hand so it does not stay open into later tests.
		UIMgr.HideUI(UIFlag.UI_Friend_Apply);
		// Back closes the friend window, and the world window shows again.
		wnd.gameObject.SendMessage("OnSubmitBackBtn");
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_World));
	}

	/// <summary>
	/// Entry 1 of the menu switches the search to RoleID. The player's own id and non-digit text
	/// are each refused with a tip and send nothing. The text "31" is then sent as the uint field.
	/// </summary>
	[Fact]
	public void FindPlayerByIdChosenInTheMenuRefusesOwnIdAndTextFindsThePlayerAndNameIsChosenAgain()
	{
		FriendUI_Ctrl wnd = m_Game.Show<FriendUI_Ctrl>(UIFlag.UI_Friend, FriendType.FriendList);
		Part<UICheckboxExtern>(wnd, "FindTab").gameObject.SendMessage("OnClick");
		// Index 1 is the RoleID entry, as the label check confirms. Index 0 is used further down
		// for the name search.
		Find_FirstLvlMdlItem byId = wnd.GetComponentsInChildren<Find_FirstLvlMdlItem>()[1];
		Assert.Equal("RoleID", Field<UILabel>(byId, "m_ItemLabel").text);
		byId.gameObject.SendMessage("OnClick");
		UIInput input = Field<UIInput>(wnd, "m_FindPlayerText");
		int nFrom = m_Game.Server.Requests.Count;
		// The fixture's own RoleID must be refused, as the tip shows.
		input.text = GameFixture.RoleID.ToString();
		wnd.gameObject.SendMessage("OnClickFindPlayer");
		Assert.Equal("You cannot look yourself up.", TipsBoxControl.LastTips);
		input.text = "Amy";
		wnd.gameObject.SendMessage("OnClickFindPlayer");
		Assert.Equal("An ID must be a number.", TipsBoxControl.LastTips);
		// Three frames pass so that a request sent late would still show up in the count check
		// below.
		m_Game.Frames(3);
		Assert.Equal(nFrom, m_Game.Server.Requests.Count);

		input.text = "31";
		wnd.gameObject.SendMessage("OnClickFindPlayer");
		NetReadBuffer find = m_Game.WaitRequest(new GameMsg_C2S_FindPlayer().getMsgType(), nFrom).Reader();
		// With RoleID chosen, the parsed text goes in the uint field: "31" becomes 31.
		Assert.Equal((byte)FindFriendType.RoleID, find.GetByte());
		Assert.Equal(31u, find.GetUInt());
		m_Game.Reply(2340, w => { w.PutUShort(1); PutPlayer(w, 31, "Amy Lee"); });
		PlayerUI_Item item = Field<PlayerUI_Ctrl>(wnd, "resultUI_Ctrl").m_Items[0];
		Assert.Equal("31", Field<UILabel>(item, "m_IDLabel").text);

		// The menu hid on the choice and shows again with the search panel, so a name search follows.
		Field<UICheckboxExtern>(wnd, "myFriendCheckBox").gameObject.SendMessage("OnClick");
		Part<UICheckboxExtern>(wnd, "FindTab").gameObject.SendMessage("OnClick");
		// Entry 0 switches the kind back to Name, which the first byte of the next request shows.
		wnd.GetComponentsInChildren<Find_FirstLvlMdlItem>()[0].gameObject.SendMessage("OnClick");
		input.text = "Amy";
		// The count is taken again so the wait skips the earlier RoleID request.
		nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickFindPlayer");
		Assert.Equal((byte)FindFriendType.Name, m_Game.WaitRequest(new GameMsg_C2S_FindPlayer().getMsgType(), nFrom).Reader().GetByte());
		// No reply answers this last search, so MsgWaitControl is told to stop waiting before the
		// window closes.
		MsgWaitControl.StopWaiting();
		wnd.gameObject.SendMessage("OnSubmitBackBtn");
	}

	/// <summary>
	/// Closing the search panel through the friends tab must redraw the friend rows. That picks up
	/// a friend who arrived during the search and drops him again when his removal arrives.
	/// </summary>
	[Fact]
	public void SearchTabOpensThePanelAndTheFriendsTabClosesItAndRedrawsTheList()
	{
		FriendUI_Ctrl wnd = m_Game.Show<FriendUI_Ctrl>(UIFlag.UI_Friend, FriendType.FriendList);
		GameObject panel = Field<GameObject>(wnd, "m_FindPlayerControl");
		Assert.False(panel.activeSelf);
		Part<UICheckboxExtern>(wnd, "FindTab").gameObject.SendMessage("OnClick");
		Assert.True(panel.activeSelf);
		Field<UIInput>(wnd, "m_FindPlayerText").text = "Amy";
		wnd.gameObject.SendMessage("OnClickFindPlayer");
		m_Game.Reply(2340, w => { w.PutUShort(1); PutPlayer(w, 31, "Amy Lee"); });

		// A friend added while searching shows once the friends tab is back.
		m_Game.Reply(2320, w => PutFriend(w, 71, "Eve"));
		// The friends tab hides the panel and redraws the list.
		Field<UICheckboxExtern>(wnd, "myFriendCheckBox").gameObject.SendMessage("OnClick");
		Assert.False(panel.activeSelf);
		// Rows stay in m_Items when hidden, so the shown friends are counted by activeSelf.
		List<FriendUI_Item> items = Field<List<FriendUI_Item>>(wnd, "m_Items");
		Assert.Equal(1, items.Count(i => i.gameObject.activeSelf));
		// The reply carrying id 71 takes Eve off again, and no row is left shown, so later tests
		// find no Eve.
		m_Game.Reply(2325, w => w.PutUInt(71));
		Assert.Equal(0, items.Count(i => i.gameObject.activeSelf));
		wnd.gameObject.SendMessage("OnSubmitBackBtn");
	}

	/// <summary>
	/// An arriving application for Bob queues one accept message box. Once Bob is a friend, Forbid
	/// asks for confirmation and sends his id. The server's answer then moves him from the friend
	/// list to the blacklist.
	/// </summary>
	[Fact]
	public void AcceptedApplicationAddsTheFriendAndForbidMovesHimToTheBlackList()
	{
		m_Game.Reply(2316, w => PutFriend(w, 41, "Bob"));
		// Single fails if another test left an accept box queued, which is why every application
		// test deletes its own box at the end.
		MsgBoxInfo application = MsgBoxData.GetMsgBoxList().Single(m => m.m_UIFlag == UIFlag.UI_Friend_Accept);
		Assert.Equal(41u, ((FriendUIAcceptData)application.m_WndData).m_nRoleId);

		FriendUI_Ctrl wnd = m_Game.Show<FriendUI_Ctrl>(UIFlag.UI_Friend, FriendType.FriendList);
		// This friend record, not the application, is what puts Bob in FriendData.
		m_Game.Reply(2320, w => PutFriend(w, 41, "Bob"));
		Assert.True(FriendData.IsInFriendList(41));
		List<FriendUI_Item> items = Field<List<FriendUI_Item>>(wnd, "m_Items");
		Assert.Equal(1, items.Count(i => i.gameObject.activeSelf));

		items[0].gameObject.SendMessage("OnClickEvent");
		FriendUI_OptionList options = Field<FriendUI_OptionList>(wnd, "friendUI_OptionList");
		Assert.True(options.OptionForbid.activeSelf);
		int nFrom = m_Game.Server.Requests.Count;
		options.gameObject.SendMessage("OnForbidClickEvent");
		// The blacklist request goes out after the yes, so the wait below starts from the count
		// taken before the click.
		PressYes();
		Assert.Equal(41u, m_Game.WaitRequest(new GameMsg_C2S_AddBlackList().getMsgType(), nFrom).Reader().GetUInt());
		// The answer names Bob in a friend record. After it FriendData holds him only in the
		// blacklist, and his row is hidden.
		m_Game.Reply(2327, w => PutFriend(w, 41, "Bob"));
		Assert.False(FriendData.IsInFriendList(41));
		Assert.True(FriendData.IsInBlackList(41));
		Assert.Equal(0, items.Count(i => i.gameObject.activeSelf));

		// The reply with id 41 clears Bob from the blacklist. The queued box and the accept window
		// are then removed, so later tests start without him.
		m_Game.Reply(2329, w => w.PutUInt(41));
		Assert.False(FriendData.IsInBlackList(41));
		MsgBoxData.DelMsg(application);
		UIMgr.HideUI(UIFlag.UI_Friend_Accept);
		wnd.gameObject.SendMessage("OnSubmitBackBtn");
	}

	/// <summary>
	/// Add on a search result opens the apply window filled with the found name. Confirming sends
	/// the player's id and closes the window, and the answer's name ends up in a chat line.
	/// </summary>
	[Fact]
	public void AddOnAFoundPlayerSendsTheApplicationAndItsAnswerShowsTheTip()
	{
		FriendUI_Ctrl wnd = m_Game.Show<FriendUI_Ctrl>(UIFlag.UI_Friend, FriendType.FriendList);
		Part<UICheckboxExtern>(wnd, "FindTab").gameObject.SendMessage("OnClick");
		Field<UIInput>(wnd, "m_FindPlayerText").text = "Amy";
		wnd.gameObject.SendMessage("OnClickFindPlayer");
		m_Game.Reply(2340, w => { w.PutUShort(1); PutPlayer(w, 31, "Amy Lee"); });
		PlayerUI_Item item = Field<PlayerUI_Ctrl>(wnd, "resultUI_Ctrl").m_Items[0];
		item.gameObject.SendMessage("OnClickEvent");
		// Here the option list is reached through the row's own m_OptionList field, not the
		// window's.
		Field<FriendUI_OptionList>(item, "m_OptionList").gameObject.SendMessage("OnAddClickEvent");
		FriendUI_ApplyCtrl apply = (FriendUI_ApplyCtrl)UIMgr.GetUIWnd(UIFlag.UI_Friend_Apply);
		Assert.Equal("Amy Lee", Field<UILabel>(apply, "m_RoleName").text);

		int nFrom = m_Game.Server.Requests.Count;
		apply.gameObject.SendMessage("OnClickConfirmBtn");
		Assert.Equal(31u, m_Game.WaitRequest(new GameMsg_C2S_SendFriendApply().getMsgType(), nFrom).Reader().GetUInt());
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_Friend_Apply));
		// The answer carries the name as a plain string, and the chat tip is built from it.
		m_Game.Reply(2317, w => w.PutString("Amy Lee"));
		// EndsWith allows for whatever the chat puts in front of the tip text.
		Assert.EndsWith("Friend request sent to Amy Lee.", ChatData.GetChats().Last().Txt);
		wnd.gameObject.SendMessage("OnSubmitBackBtn");
	}

	/// <summary>
	/// Agree on an arrived application sends the applicant's id and closes the accept window. The
	/// friend record that follows adds Cindy to the friend list.
	/// </summary>
	[Fact]
	public void AcceptingAnArrivedApplicationSendsTheAcceptAndItsAnswerAddsTheFriend()
	{
		m_Game.Reply(2316, w => PutFriend(w, 51, "Cindy"));
		FriendUI_AcceptCtrl wnd = (FriendUI_AcceptCtrl)UIMgr.GetUIWnd(UIFlag.UI_Friend_Accept);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Friend_Accept));
		Assert.Equal("Cindy", Field<UILabel>(wnd, "m_RoleName").text);

		int nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickAgreeBtn");
		Assert.Equal(51u, m_Game.WaitRequest(new GameMsg_C2S_AcceptApplication().getMsgType(), nFrom).Reader().GetUInt());
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_Friend_Accept));
		m_Game.Reply(2320, w => PutFriend(w, 51, "Cindy"));
		Assert.True(FriendData.IsInFriendList(51));

		// Cindy is removed again and her queued box deleted, so the next test's Single finds only
		// its own box.
		m_Game.Reply(2325, w => w.PutUInt(51));
		MsgBoxData.DelMsg(MsgBoxData.GetMsgBoxList().Single(m => m.m_UIFlag == UIFlag.UI_Friend_Accept));
	}

	/// <summary>
	/// Refuse sends the applicant's id and closes the window. No reply follows, so the box is
	/// deleted by hand.
	/// </summary>
	[Fact]
	public void RefusingAnArrivedApplicationSendsTheRefuse()
	{
		m_Game.Reply(2316, w => PutFriend(w, 61, "Dan"));
		FriendUI_AcceptCtrl wnd = (FriendUI_AcceptCtrl)UIMgr.GetUIWnd(UIFlag.UI_Friend_Accept);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_Friend_Accept));

		int nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickRefuseBtn");
		Assert.Equal(61u, m_Game.WaitRequest(new GameMsg_C2S_RefuseApplication().getMsgType(), nFrom).Reader().GetUInt());
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_Friend_Accept));
		MsgBoxData.DelMsg(MsgBoxData.GetMsgBoxList().Single(m => m.m_UIFlag == UIFlag.UI_Friend_Accept));
	}
	#endregion

	#region mail
	/// <summary>
	/// Opening the window asks for the mailbox. The reply lists two mail heads and then the first
	/// mail in full, which the window shows at once. Tapping another row asks for that mail by its
	/// 64-bit id.
	/// </summary>
	[Fact]
	public void OpeningTheMailBoxListsTheMailsAndReadingOneAsksForIt()
	{
		int nFrom = m_Game.Server.Requests.Count;
		MailUI_Ctrl wnd = m_Game.Show<MailUI_Ctrl>(UIFlag.UI_Mail);
		m_Game.WaitRequest(new GameMsg_C2S_GetMailBox().getMsgType(), nFrom);
		m_Game.Reply(4614, w =>
		{
			w.PutUShort(2);
			PutMailBase(w, 501, "Hello", 200);
			PutMailBase(w, 502, "Second", 100);
			// A 1 here is followed by a full head and body. The other mailbox replies put 0 and
			// end there.
			w.PutByte(1);
			PutMailBase(w, 501, "Hello", 200);
			w.PutString("Welcome to the game");
		});
		// The count before the slash is the two heads in the reply.
		Assert.Equal("2/100", Field<UILabel>(wnd, "m_MailNumLabel").text);
		Assert.Equal("Hello", Field<UILabel>(wnd, "m_TitleText").text);
		Assert.Equal("Welcome to the game", Field<UILabel>(wnd, "m_ContentText").text);

		MailUI_Item second = Field<MailUI_ItemList>(wnd, "m_MailItemList").MailList.First(i => i.MailID == 502);
		nFrom = m_Game.Server.Requests.Count;
		second.MailCheckbox.gameObject.SendMessage("OnClick");
		Assert.Equal(502L, m_Game.WaitRequest(new GameMsg_C2S_GetMailInfo().getMsgType(), nFrom).Reader().GetInt64());
		// The mail reply is a leading byte, the head and then the body string, which replaces the
		// shown content.
		m_Game.Reply(4615, w => { w.PutByte(0); PutMailBase(w, 502, "Second", 100); w.PutString("Second body"); });
		Assert.Equal("Second body", Field<UILabel>(wnd, "m_ContentText").text);
		wnd.gameObject.SendMessage("OnClickCloseBtn");
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_Mail));
	}

	/// <summary>
	/// The delete question follows the ticked mails. With the gift mail ticked (has-item byte 1) it
	/// warns about items. Once only the plain mail is left, it asks the plain question.
	/// </summary>
	[Fact]
	public void DeletingPlainMailsAfterMailsWithItemsAsksThePlainQuestion()
	{
		MailUI_Ctrl wnd = m_Game.Show<MailUI_Ctrl>(UIFlag.UI_Mail);
		// Mail 602 is written with nHasItem 1, and 601 with none.
		m_Game.Reply(4614, w => { w.PutUShort(2); PutMailBase(w, 601, "Plain", 200); PutMailBase(w, 602, "Gift", 100, 1); w.PutByte(0); });
		MailUI_ItemList list = Field<MailUI_ItemList>(wnd, "m_MailItemList");
		// Every row tells the window itself; no row carries a mail window of its own.
		Assert.All(list.MailList, i => Assert.Same(wnd, i.m_EventReciv));
		Assert.Empty(list.MailList.SelectMany(i => i.GetComponentsInChildren<MailUI_Ctrl>(true)));
		// Tick-all ticks and unticks every shown row; a second tap on a row's tick box unticks it.
		UICheckboxExtern tickAll = Field<UICheckboxExtern>(wnd, "m_TickAllMailBtn");
		tickAll.gameObject.SendMessage("OnClick");
		Assert.All(list.MailList.Where(i => i.gameObject.activeSelf), i => Assert.True(i.IsTickMail));
		tickAll.gameObject.SendMessage("OnClick");
		Assert.All(list.MailList.Where(i => i.gameObject.activeSelf), i => Assert.False(i.IsTickMail));
		UICheckboxExtern gift = Field<UICheckboxExtern>(list.MailList.First(i => i.MailID == 602), "m_TickBox");
		// Two clicks leave the box unticked, and the third ticks it again for the delete.
		gift.gameObject.SendMessage("OnClick");
		gift.gameObject.SendMessage("OnClick");
		Assert.False(gift.isChecked);
		gift.gameObject.SendMessage("OnClick");
		wnd.gameObject.SendMessage("OnClickDeleteBtn");
		Assert.Equal("Some mails still hold items. Delete anyway?", TipsBoxControl.LastTips);
		int nFrom = m_Game.Server.Requests.Count;
		PressYes();
		// The first short of the delete request is 1, matching the one ticked mail.
		Assert.Equal(1, m_Game.WaitRequest(new GameMsg_C2S_DeleteMail().getMsgType(), nFrom).Reader().GetUShort());
		// The box comes again without the gift, whose row is hidden for reuse.
		m_Game.Reply(4614, w => { w.PutUShort(1); PutMailBase(w, 601, "Plain", 200); w.PutByte(0); });
		// Only the plain mail is ticked now.
		Field<UICheckboxExtern>(list.MailList.First(i => i.MailID == 601), "m_TickBox").gameObject.SendMessage("OnClick");
		wnd.gameObject.SendMessage("OnClickDeleteBtn");
		Assert.Equal("Delete the chosen mails?", TipsBoxControl.LastTips);
		// Nothing is waited for after this yes; the window closes straight away.
		PressYes();
		wnd.gameObject.SendMessage("OnClickCloseBtn");
	}

	/// <summary>
	/// Claiming a mail's money hides the claim button. The button stays hidden when the cached mail
	/// is shown again, so the claim is remembered on the cached copy.
	/// </summary>
	[Fact]
	public void ClaimedMoneyIsNotOfferedAgainWhenTheMailIsReadAgain()
	{
		MailUI_Ctrl wnd = m_Game.Show<MailUI_Ctrl>(UIFlag.UI_Mail);
		m_Game.Reply(4614, w =>
		{
			w.PutUShort(2);
			// nMoney 500 gives mail 701 money to claim.
			PutMailBase(w, 701, "Money", 200, 0, 500);
			PutMailBase(w, 702, "Plain", 100);
			w.PutByte(1);
			PutMailBase(w, 701, "Money", 200, 0, 500);
			w.PutString("For you");
		});
		UIImageButton getBtn = Field<UIImageButton>(wnd, "m_GetAdditionalBtn");
		Assert.True(getBtn.gameObject.activeSelf);
		int nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickGetItemBtn");
		Assert.Equal(701L, m_Game.WaitRequest(new GameMsg_C2S_GetMailItem().getMsgType(), nFrom).Reader().GetInt64());
		// The claim answer is a byte 0 and an empty string, and after it the button is hidden.
		m_Game.Reply(4618, w => { w.PutByte(0); w.PutString(""); });
		Assert.False(getBtn.gameObject.activeSelf);
		// Reading another mail and then the claimed one, which is cached, offers nothing to claim.
		MailUI_ItemList list = Field<MailUI_ItemList>(wnd, "m_MailItemList");
		// Mail 702 is asked for and answered, so the window shows a different mail before 701
		// comes back.
		list.MailList.First(i => i.MailID == 702).MailCheckbox.gameObject.SendMessage("OnClick");
		m_Game.Reply(4615, w => { w.PutByte(0); PutMailBase(w, 702, "Plain", 100); w.PutString("Plain body"); });
		list.MailList.First(i => i.MailID == 701).MailCheckbox.gameObject.SendMessage("OnClick");
		// No reply is sent for 701. Two frames let the window show it from its cache, and the
		// content check proves it did.
		m_Game.Frames(2);
		Assert.Equal("For you", Field<UILabel>(wnd, "m_ContentText").text);
		Assert.False(getBtn.gameObject.activeSelf);
		wnd.gameObject.SendMessage("OnClickCloseBtn");
	}

	/// <summary>
	/// An empty message is refused with a tip. A filled one sends the id, name, default title and
	/// body in that order. Result byte 1 shows the failure tip, and 0 shows the success tip, whose
	/// yes closes the writer.
	/// </summary>
	[Fact]
	public void WritingAMailSendsItsFieldsAndTheReplyShowsTheResult()
	{
		MailWriterParam param = new MailWriterParam();
		param.m_RoleId = 41;
		param.m_RoleName = "Bob";
		param.m_DefaultTitle = "Re: Hi";
		WriteMail wnd = m_Game.Show<WriteMail>(UIFlag.UI_MailWriter, param);
		wnd.gameObject.SendMessage("OnClickSend");
		Assert.Equal("Please write a message.", TipsBoxControl.LastTips);

		Field<UIInput>(wnd, "m_MailContent").text = "See you tonight";
		int nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickSend");
		NetReadBuffer send = m_Game.WaitRequest(new GameMsg_C2S_SendMail().getMsgType(), nFrom).Reader();
		Assert.Equal(41u, send.GetUInt());
		Assert.Equal("Bob", send.GetPerfixString());
		Assert.Equal("Re: Hi", send.GetPerfixString());
		Assert.Equal("See you tonight", send.GetPerfixString());

		// The writer stays open after the failed send, so the second reply can still succeed.
		m_Game.Reply(4616, w => w.PutByte(1));
		Assert.Equal("The mail could not be sent.", TipsBoxControl.LastTips);
		m_Game.Reply(4616, w => w.PutByte(0));
		Assert.Equal("Mail sent.", TipsBoxControl.LastTips);
		PressYes();
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_MailWriter));
	}
	#endregion

	#region mall
	/// <summary>
	/// On the goods from OpenMallWithGoods, 10001 is left out of the grid. Sorting three times
	/// gives back the default order, the hair filter keeps 10002, and a name search narrows the
	/// grid to the jeans. A search with no hit shows a tip and empties the grid.
	/// </summary>
	[Fact]
	public void MallShowsTheGoodsOfTheReplyAndFiltersAndSearchesThem()
	{
		UIMallControl wnd = OpenMallWithGoods();
		// The girl sees every good but the boys' hair.
		Assert.Equal(new ushort[] { 10002, 10101, 10201, 20001 }, ShownGoods(wnd));
		// Up, down and back to the default: goods of one price keep their order.
		for (int i = 0; i < 3; i++)
		{
			// The third click must land on the default order. Every good costs 100 in ReplyGoods,
			// so all prices tie and the order checked is the tie order.
			wnd.gameObject.SendMessage("OnClick_SortPrice");
		}
		m_Game.Frames(2);
		Assert.Equal(new ushort[] { 10002, 10101, 10201, 20001 }, ShownGoods(wnd));

		wnd.gameObject.SendMessage("OnActivateHair");
		// The filter redraws over later frames, so RunUntil polls rather than checking straight
		// after the click.
		Assert.True(m_Game.RunUntil(() => ShownGoods(wnd).SequenceEqual(new ushort[] { 10002 })));

		UIMall_SearchGoods search = Field<UIMall_SearchGoods>(wnd, "m_UISearchGoods");
		wnd.gameObject.SendMessage("OnClick_SearchGoods");
		Field<UIInput>(search, "m_inputText").text = "Jeans";
		// The confirm handler is sent the search object itself as its argument.
		search.gameObject.SendMessage("OnConfirmClick", search.gameObject);
		Assert.True(m_Game.RunUntil(() => ShownGoods(wnd).SequenceEqual(new ushort[] { 10201 })));
		wnd.gameObject.SendMessage("OnClick_SearchGoods");
		Field<UIInput>(search, "m_inputText").text = "Short Hair";
		search.gameObject.SendMessage("OnConfirmClick", search.gameObject);
		// A search with no match shows this tip and empties the grid, and the yes dismisses the
		// tip.
		Assert.Equal("No goods found.", TipsBoxControl.LastTips);
		Assert.True(m_Game.RunUntil(() => ShownGoods(wnd).Length == 0));
		PressYes();
		CloseMall(wnd);
	}

	/// <summary>
	/// Ten goods at nine to a page make two pages. A drag of -100 turns to page 2, which shows the
	/// tenth good alone.
	/// </summary>
	[Fact]
	public void DraggingTheMallGoodsTurnsToTheSecondPage()
	{
		m_Game.ClickWorld("OnShopClick", UIFlag.UI_Mall);
		UIMallControl wnd = (UIMallControl)UIMgr.GetUIWnd(UIFlag.UI_Mall);
		// Ten goods the girl sees, over a page of nine; without the shirt, so that the other mall tests
		// send theirs again.
		ReplyGoods(10002, 10201, 10301, 10401, 20001, 30001, 30002, 31010, 32001, 32002);
		MallGoodsGrid grid = Field<MallGoodsGrid>(wnd, "m_MallGoodsGrid");
		Assert.True(m_Game.RunUntil(() => Field<UILabel>(grid, "m_PageLabel").text == "1/2"));
		ushort[] first = ShownGoods(wnd);
		Assert.Equal(9, first.Length);

		// The negative offset drags toward the next page, as the page label then confirms.
		Drag(grid, -100f);
		Assert.True(m_Game.RunUntil(() => Field<UILabel>(grid, "m_PageLabel").text == "2/2"));
		Assert.Single(ShownGoods(wnd));
		// The union of both pages counts all ten, so no good is lost or shown on both pages.
		Assert.Equal(10, first.Union(ShownGoods(wnd)).Count());
		CloseMall(wnd);
	}

	/// <summary>
	/// Two goods at 100 each make a 200 cart. With 150 and 0 the pay is refused with the recharge
	/// question and nothing is sent. With 5000 and 300 the buy request lists both goods, each paid
	/// in gold.
	/// </summary>
	[Fact]
	public void CartShowsItsPricesRefusesTooLittleMoneyAndBuysWithGold()
	{
		UIMallControl wnd = OpenMallWithGoods();
		ShownGood(wnd, 10101).gameObject.SendMessage("OnClickBuy");
		ShownGood(wnd, 10201).gameObject.SendMessage("OnClickBuy");
		wnd.gameObject.SendMessage("OnClick_UICart");
		m_Game.Frames(5);
		CartControl cart = (CartControl)UIMgr.GetUIWnd(UIFlag.UI_MallCart);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_MallCart));
		CartUnit[] units = cart.GetComponentsInChildren<CartUnit>();
		// Each row's actual price is the 100 that ReplyGoods writes for every good.
		Assert.Equal(new[] { "100", "100" }, units.Select(u => Field<UILabel>(u, "actualPrice").text.Trim()).ToArray());
		// Each good is sold for one period, so its row shows that period's box alone.
		Assert.All(units, u => Assert.Equal(new[] { true, false, false }, new[] { "sevenDays", "thirtyDays", "forever" }.Select(f => Field<UICheckbox>(u, f).gameObject.activeSelf)));
		Assert.Equal("200", Field<UILabel>(cart, "totalActPrice").text.Trim());

		int nFrom = m_Game.Server.Requests.Count;
		// 150 is under the 200 total.
		m_Game.Reply(new GameMsg_S2C_RefreshMoney().getMsgType(), w => w.PutUInt(150));
		m_Game.Reply(new GameMsg_S2C_RefreshPt().getMsgType(), w => w.PutUInt(0));
		// Pay asks for confirmation first, and the shortage tip only follows the yes.
		cart.gameObject.SendMessage("OnClickPay");
		PressYes();
		Assert.Equal("Not enough money. Recharge now?", TipsBoxControl.LastTips);
		// No turns down the recharge, and the unchanged count shows no request went out.
		UnityEngine.Object.FindObjectOfType<TipsBoxControl>().gameObject.SendMessage("OnClickNo");
		Assert.Equal(nFrom, m_Game.Server.Requests.Count);
		m_Game.Reply(new GameMsg_S2C_RefreshMoney().getMsgType(), w => w.PutUInt(5000));
		m_Game.Reply(new GameMsg_S2C_RefreshPt().getMsgType(), w => w.PutUInt(300));
		cart.gameObject.SendMessage("OnClickPay");
		Assert.Equal("Pay for your cart?", TipsBoxControl.LastTips);
		PressYes();
		// The count from before the refused pay still holds, since that attempt sent nothing.
		NetReadBuffer buy = m_Game.WaitRequest(new GameMsg_C2S_MallBuy().getMsgType(), nFrom).Reader();
		// The request is a leading byte and the good count 2. Then comes each good's type, pay
		// type, a byte and price 100. Only the first good is read.
		Assert.Equal(0, buy.GetByte());
		Assert.Equal(2, buy.GetUShort());
		Assert.Equal(10101, buy.GetUShort());
		Assert.Equal((byte)Pay_Type.GlodCoin, buy.GetByte());
		Assert.Equal(0, buy.GetByte());
		Assert.Equal(100u, buy.GetUInt());

		// With the second byte at 2, the server's string becomes the tip as it stands. With 0, the
		// done tip shows, and its yes closes the cart and empties MallCartData.
		m_Game.Reply(4877, w => { w.PutByte(0); w.PutByte(2); w.PutString("Goods_Pay_Closed"); });
		Assert.Equal("Goods_Pay_Closed", TipsBoxControl.LastTips);
		m_Game.Reply(4877, w => { w.PutByte(0); w.PutByte(0); w.PutString(string.Empty); });
		Assert.Equal("Payment done.", TipsBoxControl.LastTips);
		PressYes();
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_MallCart));
		Assert.Equal(0, MallCartData.Count);
		CloseMall(wnd);
	}

	/// <summary>
	/// Bob is added first so the friend picker can list him. Present sends his id and the cart's
	/// one good after a yes. Ask-for sends the same with no yes. The ask-for answer shows its
	/// string as the tip and closes the cart.
	/// </summary>
	[Fact]
	public void PresentAndAskForSendTheCartToTheChosenFriend()
	{
		m_Game.Reply(2320, w => PutFriend(w, 41, "Bob"));
		UIMallControl wnd = OpenMallWithGoods();
		ShownGood(wnd, 10201).gameObject.SendMessage("OnClickBuy");
		wnd.gameObject.SendMessage("OnClick_UICart");
		m_Game.Frames(5);
		CartControl cart = (CartControl)UIMgr.GetUIWnd(UIFlag.UI_MallCart);
		GoodsPresent present = Field<GoodsPresent>(cart, "presentCtl");
		cart.gameObject.SendMessage("OnClickPresent");
		m_Game.Frames(3);
		present.gameObject.SendMessage("OnClickSend");
		// Send with no friend chosen shows this tip.
		Assert.Equal("Choose a friend first.", TipsBoxControl.LastTips);
		ChooseFriend(present, "Bob");
		int nFrom = m_Game.Server.Requests.Count;
		present.gameObject.SendMessage("OnClickSend");
		PressYes();
		NetReadBuffer send = m_Game.WaitRequest(new GameMsg_C2S_MallSend().getMsgType(), nFrom).Reader();
		Assert.Equal(41u, send.GetUInt());
		Assert.Equal(1, send.GetUShort());
		Assert.Equal(10201, send.GetUShort());

		GoodsPresent askFor = Field<GoodsPresent>(cart, "askForCtl");
		cart.gameObject.SendMessage("OnClickAskFor");
		m_Game.Frames(3);
		ChooseFriend(askFor, "Bob");
		nFrom = m_Game.Server.Requests.Count;
		askFor.gameObject.SendMessage("OnClickSend");
		NetReadBuffer ask = m_Game.WaitRequest(new GameMsg_C2S_MallAskFor().getMsgType(), nFrom).Reader();
		Assert.Equal(41u, ask.GetUInt());
		Assert.Equal(1, ask.GetUShort());
		Assert.Equal(10201, ask.GetUShort());

		// The answer's string becomes the tip unchanged, and the cart closes.
		m_Game.Reply(4879, w => { w.PutByte(0); w.PutString("Goods_AskFor_OK"); });
		Assert.Equal("Goods_AskFor_OK", TipsBoxControl.LastTips);
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_MallCart));
		CloseMall(wnd);
		// Bob is removed after the mall closes so later tests do not see him.
		m_Game.Reply(2325, w => w.PutUInt(41));
	}

	/// <summary>
	/// Tapping a good fits it and puts it on the need-buy list, and undress takes it off again. A
	/// badge good goes into badge slot 0. Leaving with an unbought fitting asks first, and yes
	/// leaves the mall with the list empty.
	/// </summary>
	[Fact]
	public void FittingInTheMallTriesTheClothOnAndLeavesItToBuy()
	{
		UIMallControl wnd = OpenMallWithGoods();
		MallGoodsItem goods = ShownGood(wnd, 10101);
		goods.gameObject.SendMessage("OnClickGoods");
		// Ten frames are given for the fitting to apply before the checks.
		m_Game.Frames(10);
		Assert.Contains(wnd.Fitting.CurrentFittingCloths, c => c.Value == 10101);
		Assert.Contains((ushort)10101, wnd.Fitting.GetNeedBuyList());
		goods.gameObject.SendMessage("OnClickUndress");
		m_Game.Frames(10);
		Assert.Empty(wnd.Fitting.GetNeedBuyList());
		// A badge shows in the mall's badge slot.
		ShownGood(wnd, 20001).gameObject.SendMessage("OnClickGoods");
		m_Game.Frames(10);
		Assert.Equal(20001, Field<MallBadgeGrid[]>(wnd, "m_arrMallBadgeGrid")[0].BadgeItem.m_nType);
		// Leaving with the badge unbought asks first; leaving anyway takes the fitting off.
		wnd.gameObject.SendMessage("OnClick_Return");
		// The expected tip is looked up by its key, so the check follows whatever text that key
		// holds.
		Assert.Equal(SystemTips.GetTipsContent("Goods_ExitMall_RemindFitting"), TipsBoxControl.LastTips);
		PressYes();
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World) && !UIMgr.IsUIShowing(UIFlag.UI_Mall)));
		// The window object is still read after it closed, to show that leaving took the fitting
		// off.
		Assert.Empty(wnd.Fitting.GetNeedBuyList());
	}
	#endregion

	#region item bag
	/// <summary>
	/// Two items arrive before the bag opens, and the bag shows both. Each tab keeps only its own
	/// column: jacket shows the cloth and props shows the card. The cloth cell tries the cloth on,
	/// and save sends the change. The card cell asks before use.
	/// </summary>
	[Fact]
	public void BagListsItsItemsByColumnAndItsCellsTryOnAClothAndUseACard()
	{
		// Each reply is one PutItem record. 10101 goes to column 0, index 0, and 30001 to column
		// 1, index 0.
		m_Game.Reply(1291, w => PutItem(w, 0, 0, 10101));
		m_Game.Reply(1291, w => PutItem(w, 1, 0, 30001));
		ItemBagControl wnd = m_Game.Show<ItemBagControl>(UIFlag.UI_ItemBag, UIFlag.UI_World);
		Assert.True(m_Game.RunUntil(() => BagItems(wnd).SequenceEqual(new ushort[] { 10101, 30001 })));
		wnd.gameObject.SendMessage("OnClickJacket");
		Assert.True(m_Game.RunUntil(() => BagItems(wnd).SequenceEqual(new ushort[] { 10101 })));

		// Tapping the cloth cell tries it on, and save then sends the change request.
		BagCell(wnd, 10101).gameObject.SendMessage("OnClick");
		m_Game.Frames(5);
		int nFrom = m_Game.Server.Requests.Count;
		wnd.gameObject.SendMessage("OnClickSave", wnd.gameObject);
		NetReadBuffer change = m_Game.WaitRequest(new GameMsg_C2S_ChangeEquip().getMsgType(), nFrom).Reader();
		// After a first short of 18 come pairs of shorts, one per cloth position. The pairs before
		// the item's GetClothPos are skipped, and the item's own pair is 0, 0, its column and
		// index.
		Assert.Equal(18, change.GetUShort());
		int nPos = StaticData.ItemDataMgr.GetByID(10101).GetClothPos();
		for (int i = 0; i < nPos; i++)
		{
			change.GetShort();
			change.GetShort();
		}
		Assert.Equal(0, change.GetShort());
		Assert.Equal(0, change.GetShort());

		wnd.gameObject.SendMessage("OnClickProps");
		Assert.True(m_Game.RunUntil(() => BagItems(wnd).SequenceEqual(new ushort[] { 30001 })));
		BagCell(wnd, 30001).gameObject.SendMessage("OnClick");
		// Tapping the card asks the using question before anything is sent.
		Assert.Equal(SystemTips.GetTipsContent("ItemBag_SureUsing"), TipsBoxControl.LastTips);
		nFrom = m_Game.Server.Requests.Count;
		PressYes();
		NetReadBuffer use = m_Game.WaitRequest(new GameMsg_C2S_UseItem().getMsgType(), nFrom).Reader();
		// The use request names column 1, index 0, the card's cell.
		Assert.Equal(1, use.GetUShort());
		Assert.Equal(0, use.GetUShort());
		// Written as column 1, index 0, type 0, this reply empties the card's cell, as the wait
		// then shows.
		m_Game.Reply(1291, w => { w.PutUShort(1); w.PutUShort(0); w.PutUShort(0); });
		Assert.True(m_Game.RunUntil(() => BagItems(wnd).Length == 0));

		// The role has no badge slot open, so a badge asks for one to be taken off or a new slot.
		m_Game.Reply(1291, w => PutItem(w, 2, 0, 20001));
		wnd.gameObject.SendMessage("OnClickBadge");
		Assert.True(m_Game.RunUntil(() => BagItems(wnd).SequenceEqual(new ushort[] { 20001 })));
		BagCell(wnd, 20001).gameObject.SendMessage("OnClick");
		Assert.Equal(SystemTips.GetTipsContent("Item_Take_Off_Or_Get_New_Badge"), TipsBoxControl.LastTips);
		PressYes();
		// Column 2, index 0, type 0 clears the badge so later tests start with an empty badge
		// column.
		m_Game.Reply(1291, w => { w.PutUShort(2); w.PutUShort(0); w.PutUShort(0); });

		wnd.gameObject.SendMessage("OnClickReturn");
		m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World) && !UIMgr.IsUIShowing(UIFlag.UI_ItemBag));
		// The column-0 cloth is cleared the same way after the bag closes.
		m_Game.Reply(1291, w => { w.PutUShort(0); w.PutUShort(0); w.PutUShort(0); });
	}
	#endregion

	#region helpers
	/// <summary>
	/// Opens the mall from the world's shop button and returns the window only once the grid shows
	/// at least one good.
	/// </summary>
	private UIMallControl OpenMallWithGoods()
	{
		m_Game.ClickWorld("OnShopClick", UIFlag.UI_Mall);
		UIMallControl wnd = (UIMallControl)UIMgr.GetUIWnd(UIFlag.UI_Mall);
		// The mall asks for the goods once a session; they are sent again only over another test's goods.
		if (MallGoodsData.GetMallGoods(10101) == null)
		{
			// These are the five goods the filter, cart, present and fitting tests expect.
			ReplyGoods(10001, 10002, 10101, 10201, 20001);
		}
		Assert.True(m_Game.RunUntil(() => ShownGoods(wnd).Length > 0));
		return wnd;
	}

	/// <summary>
	/// Writes one goods reply: a leading 0, the count, then one fixed record per type. Each record
	/// holds the type, a 0 and a 100 byte, six zero bytes, the gold pay type, a 0 byte, price 100
	/// and three zero uints. So every good costs 100 in gold, which the cart test's 100 and 200
	/// rely on.
	/// </summary>
	private void ReplyGoods(params ushort[] types)
	{
		m_Game.Reply(4875, w =>
		{
			w.PutByte(0);
			w.PutUShort((ushort)types.Length);
			foreach (ushort nType in types)
			{
				w.PutUShort(nType);
				w.PutByte(0);
				w.PutByte(100);
				for (int i = 0; i < 6; i++)
				{
					w.PutByte(0);
				}
				// The pay type, the byte and the uint 100 that follow are the same three values
				// the buy request later sends for each good.
				w.PutByte((byte)Pay_Type.GlodCoin);
				w.PutByte(0);
				w.PutUInt(100);
				w.PutUInt(0);
				w.PutUInt(0);
				w.PutUInt(0);
			}
		});
	}

	/// <summary>
	/// The static cart is emptied before leaving so the next mall test starts with no goods in it.
	/// </summary>
	private void CloseMall(UIMallControl wnd)
	{
		MallCartData.Clear();
		wnd.gameObject.SendMessage("OnClick_Return");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World) && !UIMgr.IsUIShowing(UIFlag.UI_Mall)));
	}

	/// <summary>
	/// The goods the mall's grid shows, in its order.
	/// </summary>
	private static ushort[] ShownGoods(UIMallControl wnd)
	{
		// Rows whose GoodsData is null are skipped, which is how a short page reads short; page 2
		// in the drag test gives a single good.
		return wnd.GetComponentsInChildren<MallGoodsItem>().Where(g => g.GoodsData != null).Select(g => g.GoodsData.m_nType).ToArray();
	}

	private static MallGoodsItem ShownGood(UIMallControl wnd, ushort nType)
	{
		// Single throws when the good is not shown or is shown twice, which fails the calling
		// test.
		return wnd.GetComponentsInChildren<MallGoodsItem>().Single(g => g.GoodsData != null && g.GoodsData.m_nType == nType);
	}

	/// <summary>
	/// Opens the panel's friend picker and taps the friend of this name.
	/// </summary>
	private void ChooseFriend(GoodsPresent panel, string strName)
	{
		panel.gameObject.SendMessage("OnClickChooseFriend");
		// Two frames let the picker fill its rows before one is looked up.
		m_Game.Frames(2);
		// Single fails the test if no listed friend, or more than one, has this name.
		panel.GetComponentsInChildren<FriendUI_SimpleItem>().Single(i => i.m_FriendInfo.m_strRoleName == strName).gameObject.SendMessage("OnClickEvent");
		// The chosen-name label confirms the pick before any send.
		Assert.Equal(strName, Field<UILabel>(panel, "chooseFriendName").text);
	}

	/// <summary>
	/// The items the bag's cells show, in the grid's order.
	/// </summary>
	private static ushort[] BagItems(ItemBagControl wnd)
	{
		// Cells with no BagUnitItem are empty and skipped, so an emptied bag reads as length 0.
		return wnd.GetComponentsInChildren<ItemBagUnit>().Where(u => u.BagUnitItem != null).Select(u => u.BagUnitItem.ItemInfo.m_nType).ToArray();
	}

	private static ItemBagUnit BagCell(ItemBagControl wnd, ushort nType)
	{
		return wnd.GetComponentsInChildren<ItemBagUnit>().Single(u => u.BagUnitItem != null && u.BagUnitItem.ItemInfo.m_nType == nType);
	}

	/// <summary>
	/// Writes one player record: id, name, then fixed values shared by every test player. The tests
	/// check only the id shown.
	/// </summary>
	private static void PutPlayer(NetWriteBuffer w, uint nRoleID, string strName)
	{
		w.PutUInt(nRoleID);
		w.PutString(strName);
		w.PutUShort(12);
		w.PutByte(2);
		w.PutByte(1);
		w.PutUShort(0);
	}

	/// <summary>
	/// Writes one friend record: id, name, an empty string, then fixed values. The same record
	/// serves applications, friend adds and the blacklist answer.
	/// </summary>
	private static void PutFriend(NetWriteBuffer w, uint nRoleID, string strName)
	{
		w.PutUInt(nRoleID);
		w.PutString(strName);
		w.PutString(string.Empty);
		w.PutUShort(12);
		w.PutByte(1);
		w.PutByte(1);
		w.PutByte(0);
		w.PutByte(0);
		w.PutBool(false);
		w.PutUShort(0);
	}

	/// <summary>
	/// Writes one mail head: 64-bit id, sender Bob, title, send time, a zero byte, the has-item
	/// byte, the money, a zero uint and a last uint of 41. The delete and claim tests vary only
	/// nHasItem and nMoney.
	/// </summary>
	private static void PutMailBase(NetWriteBuffer w, long nMailID, string strTitle, uint nSendTime, byte nHasItem = 0, uint nMoney = 0)
	{
		w.PutInt64(nMailID);
		w.PutString("Bob");
		w.PutString(strTitle);
		w.PutUInt(nSendTime);
		w.PutByte(0);
		w.PutByte(nHasItem);
		w.PutUInt(nMoney);
		w.PutUInt(0);
		w.PutUInt(41);
	}

	/// <summary>
	/// Writes one item record: column, index and type, then the column and index again, a 1 and -1.
	/// The clearing replies in the bag test write just column, index and a type of 0.
	/// </summary>
	private static void PutItem(NetWriteBuffer w, ushort nColumn, ushort nIndex, ushort nType)
	{
		w.PutUShort(nColumn);
		w.PutUShort(nIndex);
		w.PutUShort(nType);
		w.PutUShort(nColumn);
		w.PutUShort(nIndex);
		w.PutUShort(1);
		w.PutInt(-1);
	}

	#endregion
}
