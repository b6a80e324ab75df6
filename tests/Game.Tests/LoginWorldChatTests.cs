/*
 * Drives the logged-in client through start-up data, login, role creation, server lines, world
 * buildings, nearby players, chat and settings. Tests raise Unity SendMessage calls on real
 * windows, then check the requests the shared GameFixture's server recorded and what built replies
 * do to the UI and static data. Each test notes the request count before acting and looks only at
 * requests after that mark, so traffic from earlier tests never counts. Replies are written field
 * by field, in wire order, into a NetWriteBuffer through m_Game.Reply, and PutLine, PutNearby and
 * PutChat keep three of those layouts in one place. Any test that changes shared state (player
 * settings, first-entry flags, open windows, pending waits) puts it back in a finally block,
 * because the game state carries over to later tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// Every class in the "Game" collection gets the same GameFixture instance, and xUnit runs them one
/// at a time. These tests depend on that, since they read and change static game state.
/// </summary>
[Collection("Game")]
public class LoginWorldChatTests
{
	private readonly GameFixture m_Game;

	public LoginWorldChatTests(GameFixture game)
	{
		m_Game = game;
	}

	#region start-up and login
	[Fact]
	public void StartUpLoadsTheStaticDataIntoTheManagers()
	{
		// Each manager returns its row by ID from the static data loaded at start-up.
		Assert.Equal("White T-Shirt", StaticData.ItemDataMgr.GetByID(10101).m_strName);
		Assert.Equal("Night Lights", StaticData.MusicDataMgr.GetMusicByID(2).m_strMusicName);
		Assert.Equal("Beach Party", StaticData.SceneDataMgr.GetSceneByID(2).m_strSceneName);
		List<CMusicEX> rhythmHard = new List<CMusicEX>();
		// The list is filled through the ref argument, and these arguments must yield exactly
		// three entries.
		StaticData.MusicDataMgr.GetMusicExList(4, 3, ref rhythmHard);
		Assert.Equal(3, rhythmHard.Count);
		// OrderBy makes the check independent of the order GetMotionIDs returns the IDs in.
		Assert.Equal(new short[] { 1, 2, 3 }, StaticData.ChatMotionMgr.GetMotionIDs().OrderBy(i => i));
		Assert.Equal("Buy", SystemTips.GetTipsContent("All_Buy"));
		// The denied word is replaced by one asterisk per letter, seven for seven, and the text
		// around it is kept as is.
		Assert.Equal("A ******* here", CChatDenyMgr.FilterChatDeny("A BadWord here"));
	}

	[Fact]
	public void PlatformLoginSendsTheSignedInAccountAndToken()
	{
		// Takes the first login request recorded during start-up. The fields must be read back in
		// the order the client wrote them, so each Get call has to follow the writer.
		NetReadBuffer login = m_Game.Server.Requests.First(r => r.m_nMsgType == (ushort)GameMsgType.EMSG_LOGIN).Reader();
		Assert.Equal(GameFixture.Account, login.GetPerfixString());
		// The password goes out as the XQMD5.getMd5Hash digest in fixed-length bytes, not as text.
		Assert.Equal(XQMD5.getMd5Hash("ABC1234567890!@#"), login.GetFixLenBytes());
		Assert.Equal((uint)LoginPlatform.VIETNAM_Platform, login.GetUInt());
		// One prefixed string between the platform and the token is read past without being
		// checked.
		login.GetPerfixString();
		Assert.Equal("stand-in-token", login.GetPerfixString());
		// The login reply set the main player's role ID to the fixture's one.
		Assert.Equal(GameFixture.RoleID, NewPlayer.MainPlayer.RoleAttr.RoleID);
	}

	[Fact]
	public void OwnLoginWithoutPasswordShowsTipAndSendsNothing()
	{
		// Captured before the window is shown, so the finally block can put all three flags back.
		bool[] firsts = { MainLogic.FirstEnterWorld, MainLogic.FirstEnterMall, MainLogic.FirstOpenPersonalBoard };
		OwnLoginControl wnd = m_Game.Show<OwnLoginControl>(UIFlag.UI_OwnLogin);
		try
		{
			int nBefore = m_Game.Server.Requests.Count;
			Field<UIInput>(wnd, "m_InputAccount").text = "someone";
			Field<UIInput>(wnd, "m_InputPwd").text = string.Empty;
			// SendMessage calls the named handler on the window's GameObject, the same way its
			// button would.
			wnd.gameObject.SendMessage("OnLoginBtnClick");
			// Gives any tip or send queued by the click a few frames to run.
			m_Game.Frames(3);
			Assert.Equal("Please enter your password.", TipsBoxControl.LastTips);
			// Skip(nBefore) limits the check to requests made after the click.
			Assert.DoesNotContain(m_Game.Server.Requests.Skip(nBefore), r => r.m_nMsgType == (ushort)GameMsgType.EMSG_LOGIN);
		}
		finally
		{
			// Showing the login window marks the next world entry as a first one.
			UIMgr.HideUI(UIFlag.UI_OwnLogin);
			MainLogic.FirstEnterWorld = firsts[0];
			MainLogic.FirstEnterMall = firsts[1];
			MainLogic.FirstOpenPersonalBoard = firsts[2];
		}
	}

	[Fact]
	public void NewAccountCreatesRoleInTheExample()
	{
		// Role creation runs in a separate dotnet process on Example.dll, given the path CopyApp
		// returns. The test checks only that process's standard output and its exit code.
		string strApp = CopyApp();

		ProcessStartInfo start = new ProcessStartInfo("dotnet");
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		start.ArgumentList.Add(strApp);
		start.RedirectStandardOutput = true;
		start.RedirectStandardError = true;
		using (Process example = Process.Start(start))
		{
			// Standard output is read to the end before waiting, so the child is never left
			// blocked on a full output pipe. WaitForExit(120000) fails the test after two minutes.
			string strOut = example.StandardOutput.ReadToEnd();
			Assert.True(example.WaitForExit(120000));
			Assert.Contains("window UI_CreateRole shown", strOut);
			// The expected text includes the type number that GameMsg_C2S_CreateRole reports, so
			// the check follows that message's type.
			Assert.Contains("server got " + new GameMsg_C2S_CreateRole().getMsgType(), strOut);
			Assert.Contains("in the world as Anna, Cancer", strOut);
			Assert.Equal(0, example.ExitCode);
		}
	}

	[Fact]
	public void CreateRoleBuildsBothPreviewModelsAtOpenShowingTheDefaultBoy()
	{
		CreateRoleControl create = m_Game.Show<CreateRoleControl>(UIFlag.UI_CreateRole);
		try
		{
			// Both preview players are read only after ReadyShow holds. One is a boy and one a
			// girl, and the scrutinize control targets the boy.
			Assert.True(m_Game.RunUntil(() => create.ReadyShow));
			NewPlayer male = Field<NewPlayer>(create, "m_Male");
			Assert.Equal(new[] { true, false }, new[] { male.RoleAttr.IsBoy, Field<NewPlayer>(create, "m_Female").RoleAttr.IsBoy });
			Assert.Same(male, Field<PlayerScrutinizeControl>(create, "m_ScrutinizeControl").TargetPlayer);

			// Switching to the girl and back shows the boy's body again.
			Assert.True(m_Game.RunUntil(() => male.BodyCreated));
			create.gameObject.SendMessage("OnCheckGirl", true);
			create.gameObject.SendMessage("OnCheckBoy", true);
			// Sending the girl check and then the boy check leaves the boy's body active again.
			Assert.True(male.RoleBody.activeSelf);
			// With an empty nickname the create button shows a tip instead of sending.
			Field<UIInput>(create, "m_InputNickName").text = string.Empty;
			create.gameObject.SendMessage("OnClickCreateBtn");
			Assert.Equal("Please enter a name.", TipsBoxControl.LastTips);
		}
		finally
		{
			UIMgr.HideUI(UIFlag.UI_CreateRole);
		}
	}
	#endregion

	#region server lines
	[Fact]
	public void SwitchLineWindowRequestsServersAndListsTheLines()
	{
		int nBefore = m_Game.Server.Requests.Count;
		UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("OnClickSwitchLineBtn");
		// The world window's switch-line button asks the server for the game server list.
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_Account_C2S_GetGameServersInfo().getMsgType(), nBefore));
		try
		{
			// Reply layout: an int, a ushort count of lines, then each line as PutLine writes it.
			m_Game.Reply(new GameMsg_Account_S2C_GetGameServersInfoRes().getMsgType(), w =>
			{
				w.PutInt(1);
				w.PutUShort(2);
				PutLine(w, 2, "Line 2", 950, 1000, 0);
				PutLine(w, 1, "Line 1", 10, 1000, 0);
			});
			// The lines were written as 2 then 1 but are shown as 1 then 2, so the window does not
			// keep reply order.
			Assert.Equal(new[] { "Line 1", "Line 2" }, ShownLineNames());
		}
		finally
		{
			UIMgr.HideUI(UIFlag.UI_SwitchLine);
		}
	}

	[Fact]
	public void TypeOneLinesGoByPackageAndOnlyAnotherLineIsRequested()
	{
		// The window is shown directly, without the world button, so no list request is awaited.
		m_Game.Show<SwitchLineUI_Controle>(UIFlag.UI_SwitchLine);
		try
		{
			m_Game.Reply(new GameMsg_Account_S2C_GetGameServersInfoRes().getMsgType(), w =>
			{
				w.PutInt(1);
				w.PutUShort(3);
				PutLine(w, 2, "Line 2", 0, 1000, 1);
				PutLine(w, 3, "Line 3", 0, 1000, 0);
				PutLine(w, 1, "Line 1", 0, 1000, 0);
			});
			bool bNew = GlobalValue.s_PackageType == Package_Type.New;
			Assert.Equal(bNew ? new[] { "Line 2", "Line 1", "Line 3" } : new[] { "Line 1", "Line 3", "Line 2" }, ShownLineNames());

			int nBefore = m_Game.Server.Requests.Count;
			ShownLines().First(i => Label(i, "m_LineName") == "Line 1").gameObject.SendMessage("OnLineClick");
			ShownLines().First(i => Label(i, "m_LineName") == "Line 3").gameObject.SendMessage("OnLineClick");
			m_Game.Frames(3);
			GameServerRequest[] switches = m_Game.Server.Requests.Skip(nBefore).Where(r => r.m_nMsgType == new GameMsg_C2S_SwitchLine().getMsgType()).ToArray();
			Assert.Single(switches);
			Assert.Equal(3, switches[0].Reader().GetInt());
		}
		finally
		{
			// Clears the wait the switch request raised, because no reply to it is given.
			MsgWaitControl.StopWaiting();
			UIMgr.HideUI(UIFlag.UI_SwitchLine);
		}
	}
	#endregion

	#region world
	[Fact]
	public void BuildingClickLeavesWorldAndReturnEntersZoneAgain()
	{
		int nBefore = m_Game.Server.Requests.Count;
		// The notice building leaves the world window for the activity window.
		CSceneBehaviour.Current.gameObject.SendMessage("OnNoticeClick");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Activity)));
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_World));

		UIMgr.GetUIWnd(UIFlag.UI_Activity).gameObject.SendMessage("OnClickReturn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));
		// nBefore was taken before the building click, so an EnterZone request from either step
		// would be found. Its first byte must be 0.
		GameServerRequest enter = m_Game.WaitRequest(new GameMsg_C2S_EnterZone().getMsgType(), nBefore);
		Assert.NotNull(enter);
		Assert.Equal(0, enter.Reader().GetByte());
	}

	[Fact]
	public void ClosedBuildingShowsItsTip()
	{
		// The flag is static data. It is turned off only around the click and restored before any
		// assert, so a failing assert cannot leave weddings closed.
		bool bOpen = StaticData.SysMgr.m_OpenWedding;
		StaticData.SysMgr.m_OpenWedding = false;
		CSceneBehaviour.Current.gameObject.SendMessage("OnWeddingClick");
		StaticData.SysMgr.m_OpenWedding = bOpen;
		m_Game.Frames(2);
		Assert.Equal("Weddings are not open.", TipsBoxControl.LastTips);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_World));
	}

	[Fact]
	public void TheWorldsBuildingsShowTheirTitles()
	{
		PlayMakerFSM fsm = CSceneBehaviour.Current.WorldSceneFSM;
		Assert.Equal("Mall", fsm.FsmVariables.FindFsmString("b1").Value);
		// Range(1, 11) covers b1 through b11. No title may still start with the World_Build_Title
		// key prefix.
		Assert.DoesNotContain(Enumerable.Range(1, 11), i => fsm.FsmVariables.FindFsmString("b" + i).Value.StartsWith("World_Build_Title"));
	}

	[Fact]
	public void TheWeddingHallLanternAndBuffWindowOpenFromTheWorld()
	{
		CSceneBehaviour.Current.gameObject.SendMessage("OnWeddingClick");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_WeddingHall)));
		UIMgr.GetUIWnd(UIFlag.UI_WeddingHall).gameObject.SendMessage("OnClickBackBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));

		int nBefore = m_Game.Server.Requests.Count;
		CSceneBehaviour.Current.gameObject.SendMessage("OnLanternClick");
		// The lantern request raises a wait that no reply ends here, so StopWaiting clears it.
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_RequestLanternBaseInfo().getMsgType(), nBefore));
		MsgWaitControl.StopWaiting();

		// The buff button sits on the information part of the personal board inside the world
		// window.
		PersonalBoard_Control board = Part<PersonalBoard_Control>(UIMgr.GetUIWnd(UIFlag.UI_World), "PersonalBoard");
		Field<PersonalBoard_Information>(board, "m_Infomation").gameObject.SendMessage("OnClickBuffBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_PlayerBuff)));
		UIMgr.GetUIWnd(UIFlag.UI_PlayerBuff).gameObject.SendMessage("OnClickClose");
	}

	[Fact]
	public void NearbyPlayersAreRequestedAndListed()
	{
		// Sets key 2 to 1 for this test. The next test sets it to 0 and gets the location-off tip,
		// so this key gates the nearby request.
		Dictionary<byte, int> saved = SetPlayerSettings(2, 1);
		int nBefore = m_Game.Server.Requests.Count;
		UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("OnClickEnterLBS");
		m_Game.Frames(2);
		FriendUI_Ctrl wnd = (FriendUI_Ctrl)UIMgr.GetUIWnd(UIFlag.UI_Friend);
		try
		{
			// The nearby tab asks for the nearby players as the window opens on it (where another tab
			// was last open) or as the player comes back to it, once in four seconds.
			Field<UICheckboxExtern>(wnd, "myFriendCheckBox").gameObject.SendMessage("OnClick");
			Field<UICheckboxExtern>(wnd, "nearbyPlayerCheckBox").gameObject.SendMessage("OnClick");
			GameServerRequest request = m_Game.WaitRequest(new GameMsg_C2S_GetNearbyPlayers().getMsgType(), nBefore);
			// The nearby request's first byte is 1.
			Assert.Equal(1, request.Reader().GetByte());

			// Reply layout: a byte, a ushort count of 2, then each player as PutNearby writes it.
			m_Game.Reply(new GameMsg_S2C_NearbyPlayers().getMsgType(), w =>
			{
				w.PutByte(1);
				w.PutUShort(2);
				PutNearby(w, 21, "Bob", 1, 1534f);
				PutNearby(w, 22, "Cleo", 2, 20f);
			});
			Assert.Equal(new[] { "Bob", "Cleo" }, FriendData.m_nearbyPlayerList.Select(p => p.m_strRoleName));
			List<NearbyPlayerUI_Item> shown = ShownNearby(wnd);
			Assert.Equal(new[] { "Bob", "Cleo" }, shown.Select(i => Label(i, "nameUILabel")));
			// A distance of 1534 shows as 1.5KM, that is 1534 divided by 1000 and shown to one
			// decimal.
			Assert.Equal("1.5KM", Label(shown[0], "distanceLabel"));

			// The friend list left with its tab and shows again as the player goes back to it.
			GameObject friendList = Field<UIDraggablePanel>(wnd, "m_FriendListDragPanel").gameObject;
			Assert.False(friendList.activeSelf);
			Field<UICheckboxExtern>(wnd, "myFriendCheckBox").gameObject.SendMessage("OnClick");
			Assert.False(Field<GameObject>(wnd, "m_NearbyPlayers").activeSelf);
			Assert.True(friendList.activeSelf);
			nBefore = m_Game.Server.Requests.Count;
			// The black-list tab asks for the black list's online info.
			Field<UICheckboxExtern>(wnd, "blackFriendCheckBox").gameObject.SendMessage("OnClick");
			Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetBlackListOnlineInfo().getMsgType(), nBefore));
		}
		finally
		{
			MsgWaitControl.StopWaiting();
			UIMgr.HideUI(UIFlag.UI_Friend);
			// Sends the saved settings back through the same reply, so later tests see the
			// settings they had.
			RestorePlayerSettings(saved);
		}
	}

	[Fact]
	public void NearbyListFiltersAndDisabledSharingSendsNothing()
	{
		// Key 2 set to 0 turns location sharing off.
		Dictionary<byte, int> saved = SetPlayerSettings(2, 0);
		FriendUI_Ctrl wnd = m_Game.Show<FriendUI_Ctrl>(UIFlag.UI_Friend, FriendType.NearPlayerList);
		try
		{
			int nBefore = m_Game.Server.Requests.Count;
			// With sharing off, the nearby click only shows a tip.
			wnd.gameObject.SendMessage("OnNearPlayerClickEvent", true);
			m_Game.Frames(2);
			Assert.Equal("Location is turned off.", TipsBoxControl.LastTips);
			Assert.DoesNotContain(m_Game.Server.Requests.Skip(nBefore), r => r.m_nMsgType == new GameMsg_C2S_GetNearbyPlayers().getMsgType());

			// The reply is still handled although nothing was requested, so the list fills with
			// both players.
			m_Game.Reply(new GameMsg_S2C_NearbyPlayers().getMsgType(), w =>
			{
				w.PutByte(1);
				w.PutUShort(2);
				PutNearby(w, 21, "Bob", 1, 5f);
				PutNearby(w, 22, "Cleo", 2, 5f);
			});
			// The handler for the filter that is on turns it off, so the test works whichever way
			// the filter was left. With ShowMen on, OnShowMen hides the sex-1 player and keeps the
			// sex-2 one, and sending it again shows both.
			bool bShowMen = PlayerSetting.ShowMen;
			wnd.gameObject.SendMessage(bShowMen ? "OnShowMen" : "OnShowWomen");
			Assert.Equal(new[] { bShowMen ? "Cleo" : "Bob" }, ShownNearby(wnd).Select(i => Label(i, "nameUILabel")));
			wnd.gameObject.SendMessage(bShowMen ? "OnShowMen" : "OnShowWomen");
			Assert.Equal(2, ShownNearby(wnd).Count);
		}
		finally
		{
			UIMgr.HideUI(UIFlag.UI_Friend);
			RestorePlayerSettings(saved);
		}
	}
	#endregion

	#region chat
	[Fact]
	public void ChatWindowSendsTextAndShowsTheReply()
	{
		ChatUI_Ctrl wnd = ShowChat();
		try
		{
			int nBefore = m_Game.Server.Requests.Count;
			Field<UIInput>(wnd, "m_TxtInput").text = "hello all";
			wnd.gameObject.SendMessage("OnSendBtnSubmit");
			// Request layout: sender role ID, target role ID (0 when there is none), an unchecked
			// byte, the channel byte, the prefixed text, then a bool.
			NetReadBuffer chat = m_Game.WaitRequest(new GameMsg_C2S_Chat().getMsgType(), nBefore).Reader();
			Assert.Equal(GameFixture.RoleID, chat.GetUInt());
			Assert.Equal(0u, chat.GetUInt());
			chat.GetByte();
			Assert.Equal((byte)ChatChannel.Current, chat.GetByte());
			Assert.Equal("hello all", chat.GetPerfixString());
			Assert.False(chat.GetBool());

			m_Game.Reply(new GameMsg_S2C_Chat().getMsgType(), w => PutChat(w, ChatChannel.Current, 21, "Bob", "hi Tess"));
			ChatInfo last = ChatData.GetChatsCurrent().Last();
			Assert.Equal("Bob", last.SendRoleName);
			// Txt ends with "sender:text"; whatever comes before that is not checked.
			Assert.EndsWith("Bob:hi Tess", last.Txt);
			Assert.Contains(ChatData.GetChats(), c => c == last);
			// The window redraws its list every sixth frame.
			ChatUI_ScreenList screen = Field<ChatUI_ScreenList>(wnd, "bigWindowRecord");
			// The 12 passed to RunUntil covers two of the six-frame redraw periods.
			Assert.True(m_Game.RunUntil(() => Field<List<ChatUI_ContentItem>>(screen, "m_UsedList").Any(i => i.CurChatInfo == last), 12));

			// The big horn asks for a horn first; with one in the bag it sends the horn type chosen.
			wnd.gameObject.SendMessage("OnSendBigHornChannel");
			nBefore = m_Game.Server.Requests.Count;
			Field<UIInput>(wnd, "m_TxtInput").text = "hello world";
			wnd.gameObject.SendMessage("OnSendBtnSubmit");
			m_Game.Frames(3);
			// The big-horn send stops at the buy tip and no chat request goes out.
			Assert.Equal("You have no Big Horn. Buy one?", TipsBoxControl.LastTips);
			Assert.DoesNotContain(m_Game.Server.Requests.Skip(nBefore), r => r.m_nMsgType == new GameMsg_C2S_Chat().getMsgType());
			// Answering No closes the buy tip, so the next step starts without it.
			UnityEngine.Object.FindObjectOfType<TipsBoxControl>().gameObject.SendMessage("OnClickNo");

			// This reply puts item 32002 in the bag; after it, the big-horn send goes through.
			m_Game.Reply(1291, w => LeisureTests.PutItem(w, 32002, 1));
			ChatUI_HornTypeCtrl horn = Field<ChatUI_HornTypeCtrl>(wnd, "m_HornTypeCtrl");
			horn.gameObject.SendMessage("OnClickHornTypeBtn");
			m_Game.Frames(2);
			// Picks horn type 2 from the horn type list and confirms it.
			ChatUI_HornTypeItem big2 = horn.GetComponentsInChildren<ChatUI_HornTypeItem>().Single(i => i.m_HornInfo.m_HornType == 2);
			Field<UICheckboxExtern>(big2, "m_CheckBox").gameObject.SendMessage("OnClick");
			horn.gameObject.SendMessage("OnClickConfirmHornType");
			nBefore = m_Game.Server.Requests.Count;
			Field<UIInput>(wnd, "m_TxtInput").text = "hello world";
			wnd.gameObject.SendMessage("OnSendBtnSubmit");
			chat = m_Game.WaitRequest(new GameMsg_C2S_Chat().getMsgType(), nBefore).Reader();
			chat.GetUInt();
			chat.GetUInt();
			chat.GetByte();
			// The big horn goes on the World channel. The request ends with the chosen horn type
			// byte, 2.
			Assert.Equal((byte)ChatChannel.World, chat.GetByte());
			Assert.Equal("hello world", chat.GetPerfixString());
			Assert.False(chat.GetBool());
			Assert.Equal(2, chat.GetByte());
		}
		finally
		{
			// The same reply with item 0 and count 0 empties the bag again for later tests.
			m_Game.Reply(1291, w => LeisureTests.PutItem(w, 0, 0));
			UIMgr.HideUI(UIFlag.UI_Chat);
		}
	}

	[Fact]
	public void ChatRepliesAreMaskedAndSortedIntoChannels()
	{
		// A World-channel line goes to the horn lists, both the big and the small window, and not
		// to Current. It is stored as "[sender]:text" with the denied word masked.
		m_Game.Reply(new GameMsg_S2C_Chat().getMsgType(), w => PutChat(w, ChatChannel.World, 21, "Bob", "no badword please"));
		ChatInfo horn = ChatData.GetChatsHorn().Last();
		Assert.Equal("[Bob]:no ******* please", horn.Txt);
		Assert.DoesNotContain(horn, ChatData.GetChatsCurrent());
		Assert.Contains(horn, ChatData.GetSmallWindChatsHorn());

		m_Game.Reply(new GameMsg_S2C_Chat().getMsgType(), w => PutChat(w, ChatChannel.Private, 21, "Bob", "psst"));
		ChatInfo whisper = ChatData.GetChatsPrivate().Last();
		Assert.Equal((byte)0, whisper.ExtraType);
		// Only the last four characters are compared, since the private line's Txt has a prefix
		// before the text.
		Assert.Equal("psst", whisper.Txt.Substring(whisper.Txt.Length - 4));
	}

	[Fact]
	public void AChosenMotionIsPutInTheChatInput()
	{
		ChatUI_Ctrl wnd = ShowChat();
		try
		{
			Field<UIInput>(wnd, "m_TxtInput").text = "hi ";
			wnd.gameObject.SendMessage("OnSubmitEmotionButton");
			m_Game.Frames(2);
			wnd.GetComponentsInChildren<ChatUI_MotionItem>().Single(i => i.m_Index == 2).gameObject.SendMessage("OnClickEmotionItem");
			// Choosing motion index 2 appends "#2#" to the existing "hi ", so motions travel in
			// the text as their index between # marks.
			Assert.Equal("hi #2#", Field<UIInput>(wnd, "m_TxtInput").text);
		}
		finally
		{
			UIMgr.HideUI(UIFlag.UI_Chat);
		}
	}

	[Fact]
	public void AChatLinesPrivateOptionSendsTheNextTextToItsSender()
	{
		ChatUI_Ctrl wnd = ShowChat();
		try
		{
			m_Game.Reply(new GameMsg_S2C_Chat().getMsgType(), w => PutChat(w, ChatChannel.Current, 23, "Dina", "over here"));
			ChatInfo last = ChatData.GetChatsCurrent().Last();
			ChatUI_ScreenList screen = Field<ChatUI_ScreenList>(wnd, "bigWindowRecord");
			ChatUI_ContentItem line = null;
			Assert.True(m_Game.RunUntil(() => (line = Field<List<ChatUI_ContentItem>>(screen, "m_UsedList").FirstOrDefault(i => i.CurChatInfo == last)) != null, 12));
			// Clicking a shown line opens its option list, and the private option makes that
			// line's sender the target. The next request then carries 23 as target role ID on the
			// Private channel.
			line.gameObject.SendMessage("OnChatShowItemClickEvent");
			FriendUI_OptionList options = Field<FriendUI_OptionList>(wnd, "optionChat");
			Assert.True(options.OptionPrivate.activeSelf);
			options.gameObject.SendMessage("OnPrivateClickEvent");

			int nBefore = m_Game.Server.Requests.Count;
			Field<UIInput>(wnd, "m_TxtInput").text = "hello Dina";
			wnd.gameObject.SendMessage("OnSendBtnSubmit");
			NetReadBuffer chat = m_Game.WaitRequest(new GameMsg_C2S_Chat().getMsgType(), nBefore).Reader();
			Assert.Equal(GameFixture.RoleID, chat.GetUInt());
			Assert.Equal(23u, chat.GetUInt());
			chat.GetByte();
			Assert.Equal((byte)ChatChannel.Private, chat.GetByte());
			Assert.Equal("hello Dina", chat.GetPerfixString());
		}
		finally
		{
			UIMgr.HideUI(UIFlag.UI_Chat);
		}
	}

	[Fact]
	public void EmptyChatTextSendsNothing()
	{
		ChatUI_Ctrl wnd = ShowChat();
		try
		{
			int nBefore = m_Game.Server.Requests.Count;
			Field<UIInput>(wnd, "m_TxtInput").text = string.Empty;
			wnd.gameObject.SendMessage("OnSendBtnSubmit");
			m_Game.Frames(3);
			Assert.DoesNotContain(m_Game.Server.Requests.Skip(nBefore), r => r.m_nMsgType == new GameMsg_C2S_Chat().getMsgType());
			// Empty text sends nothing and instead adds a notice line to the Current list.
			// Split(':').Last() drops any prefix before the last colon.
			Assert.Equal("Type something to send.", ChatData.GetChatsCurrent().Last().Txt.Split(':').Last());
		}
		finally
		{
			UIMgr.HideUI(UIFlag.UI_Chat);
		}
	}
	#endregion

	#region settings
	[Fact]
	public void GameSettingsChangeRoomInvitesThroughTheServer()
	{
		// Key 1 set to 0 makes the invite checkbox start unchecked.
		Dictionary<byte, int> saved = SetPlayerSettings(1, 0);
		UIGameSetting_Control settings = OpenSettings();
		try
		{
			UICheckboxExtern invite = Field<UICheckboxExtern>(settings, "m_chkAcceptInviteRoom");
			Assert.False(invite.isChecked);
			int nBefore = m_Game.Server.Requests.Count;
			settings.gameObject.SendMessage("OnClick_AcceptInviteRoom");
			// The click asks for the new value: AcceptInviteRoom as the type byte, then 1.
			NetReadBuffer option = m_Game.WaitRequest(new GameMSG_C2S_OptionSetting().getMsgType(), nBefore).Reader();
			Assert.Equal((byte)GameSettingType.AcceptInviteRoom, option.GetByte());
			Assert.Equal(1, option.GetInt());

			// The checkbox turns on only when the success reply arrives. That reply's key and
			// value, 1 and 1, are also kept in m_SomePlayerSetting.
			m_Game.Reply(new GameMSG_S2C_OptionSettingSuc().getMsgType(), w => { w.PutByte(1); w.PutInt(1); });
			Assert.True(invite.isChecked);
			Assert.Equal(1, PlayerSetting.m_SomePlayerSetting[1]);

			m_Game.Reply(new GameMSG_S2C_OptionSettingFail().getMsgType(), w => { w.PutByte(1); w.PutString("Setting_Busy"); });
			// A failure reply shows its string as the tip text, unchanged.
			Assert.Equal("Setting_Busy", TipsBoxControl.LastTips);
		}
		finally
		{
			settings.gameObject.SendMessage("OnClick_Close");
			RestorePlayerSettings(saved);
		}
	}

	[Fact]
	public void LocalSettingsAreKeptInPlayerSetting()
	{
		bool bFixed = PlayerSetting.FixedCamera;
		int nLevel = PlayerSetting.ClothEffectLevel;
		UIGameSetting_Control settings = OpenSettings();
		try
		{
			settings.gameObject.SendMessage("OnActivate_FixedCamera", !bFixed);
			// FixedCamera takes the bool passed to the handler directly.
			Assert.Equal(!bFixed, PlayerSetting.FixedCamera);

			// The drop-down lists the levels other than the current one; choosing one makes it current.
			settings.RefreshClothEffectItem(SystemSetting.GetClothEffectLevel("highDisplay"));
			Assert.Equal("High effects", Field<UILabel>(settings, "m_lblShowText").text);
			List<UIGameSetting_ClothEffectItem> items = Field<List<UIGameSetting_ClothEffectItem>>(settings, "m_ClothEffectList").Where(i => i.gameObject.activeSelf).ToList();
			// Only the active items count. items[1] is the low level, which the next click picks.
			Assert.Equal(new[] { "Medium effects", "Low effects" }, items.Select(i => i.LabelItem.text));
			items[1].gameObject.SendMessage("OnClickChangeEffect");
			Assert.Equal("Low effects", Field<UILabel>(settings, "m_lblShowText").text);
			Assert.Equal(SystemSetting.GetClothEffectLevel("lowDisplay"), PlayerSetting.ClothEffectLevel);
		}
		finally
		{
			PlayerSetting.FixedCamera = bFixed;
			// Puts the saved cloth effect level back through the same refresh the test used.
			settings.RefreshClothEffectItem(nLevel);
			settings.gameObject.SendMessage("OnClick_Close");
		}
	}
	#endregion

	#region helpers
	/// <summary>
	/// Writes one line entry in the order the server list reply is read: ID, name, nOnline, nLimit,
	/// type, and a trailing bool that is always false.
	/// </summary>
	private static void PutLine(NetWriteBuffer w, int nId, string strName, int nOnline, int nLimit, byte nType)
	{
		w.PutInt(nId);
		w.PutString(strName);
		w.PutInt(nOnline);
		w.PutInt(nLimit);
		w.PutByte(nType);
		w.PutBool(false);
	}

	/// <summary>
	/// Writes one nearby player: role ID, name and sex, fixed fields the tests never vary, then
	/// fDist and two zero floats.
	/// </summary>
	private static void PutNearby(NetWriteBuffer w, uint nRoleId, string strName, byte nSex, float fDist)
	{
		w.PutUInt(nRoleId);
		w.PutString(strName);
		w.PutByte(nSex);
		w.PutUShort(12);
		w.PutUShort(0);
		w.PutByte(0);
		w.PutBool(true);
		w.PutInt(0);
		w.PutFloat(fDist);
		w.PutFloat(0f);
		w.PutFloat(0f);
	}

	/// <summary>
	/// Writes one chat reply: channel, sender ID and name, the main player's role ID and name as
	/// receiver, the text, then fixed trailing fields.
	/// </summary>
	private static void PutChat(NetWriteBuffer w, ChatChannel channel, uint nSender, string strSender, string strText)
	{
		w.PutByte((byte)channel);
		w.PutUInt(nSender);
		w.PutString(strSender);
		w.PutUInt(GameFixture.RoleID);
		w.PutString("Tess");
		w.PutString(strText);
		w.PutByte(0);
		w.PutByte(2);
		w.PutByte(0);
		w.PutBool(false);
		w.PutUShort(0);
		w.PutBool(false);
		w.PutByte(0);
	}

	private static string Label(Component item, string strField)
	{
		// Reads the text of the UILabel held in the named field of item.
		return Field<UILabel>(item, strField).text;
	}

	private static List<SwitchLineUI_LineItem> ShownLines()
	{
		SwitchLineUI_LineList list = Field<SwitchLineUI_LineList>(UIMgr.GetUIWnd(UIFlag.UI_SwitchLine), "m_LineList");
		// Inactive items are left out, so only lines on screen count.
		return Field<List<SwitchLineUI_LineItem>>(list, "m_LineList").Where(i => i.gameObject.activeSelf).ToList();
	}

	private static List<string> ShownLineNames()
	{
		return ShownLines().Select(i => Label(i, "m_LineName")).ToList();
	}

	private static List<NearbyPlayerUI_Item> ShownNearby(FriendUI_Ctrl wnd)
	{
		// Counts only active items, so players hidden by a filter are excluded.
		return Field<List<NearbyPlayerUI_Item>>(wnd, "m_nearbyPlayerItems").Where(i => i.gameObject.activeSelf).ToList();
	}

	// The settings the server sends with the role (1369), replaced for one test.
	private Dictionary<byte, int> SetPlayerSettings(byte nKey, int nValue)
	{
		// Copies the settings twice. The untouched copy is returned for RestorePlayerSettings, and
		// the other gets nKey set (added if absent) and is pushed as a server reply.
		Dictionary<byte, int> saved = new Dictionary<byte, int>(PlayerSetting.m_SomePlayerSetting);
		Dictionary<byte, int> settings = new Dictionary<byte, int>(saved);
		settings[nKey] = nValue;
		RestorePlayerSettings(settings);
		return saved;
	}

	private void RestorePlayerSettings(Dictionary<byte, int> settings)
	{
		// Reply layout: a ushort count, then one byte key and one int value per setting.
		m_Game.Reply(new GameMSG_S2C_SendPlayerSetting().getMsgType(), w =>
		{
			w.PutUShort((ushort)settings.Count);
			foreach (KeyValuePair<byte, int> pair in settings)
			{
				w.PutByte(pair.Key);
				w.PutInt(pair.Value);
			}
		});
	}

	// The chat window on the current channel.
	private ChatUI_Ctrl ShowChat()
	{
		ChatWndParam param = new ChatWndParam();
		param.m_Channel = ChatChannel.Current;
		// An empty name leaves the window without a private target.
		param.m_Name = string.Empty;
		return m_Game.Show<ChatUI_Ctrl>(UIFlag.UI_Chat, param);
	}

	private UIGameSetting_Control OpenSettings()
	{
		UIWnd world = UIMgr.GetUIWnd(UIFlag.UI_World);
		// The settings control is taken from the world window before opening, and Frames(2) gives
		// it time to become active.
		UIGameSetting_Control settings = Field<UIGameSetting_Control>(world, "m_UIGameSetting");
		world.gameObject.SendMessage("OnClick_GameSetting");
		m_Game.Frames(2);
		Assert.True(settings.gameObject.activeSelf);
		// The server opens location sharing, so its row (row 5) shows.
		Assert.True(Field<List<GameObject>>(settings, "m_DragList")[5].activeSelf);
		return settings;
	}
	#endregion
}
