/*
 * Drives the client's leisure features (photo studio, amusement park, live lobby and rooms,
 * encounter match) through the shared GameFixture. Each scenario clicks a world building or UI
 * handler with SendMessage, notes the fake server's request Count, waits with WaitRequest for the
 * matching client request sent after that point, then injects hand-written server replies and
 * checks the UI windows and static data stores they change. The reply bodies are written field by
 * field in the order the client's decoders read them, so one missing or extra field shifts every
 * later read. Most tests end by returning to UI_World so the next test starts there, and settings
 * or bag props they change are put back afterwards. The last two tests check message creation and
 * decoding directly, without any UI.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// The photo studio, the amusement park, the live lobby and rooms, and the encounter match, driven
/// from the world's buildings and the server's replies.
/// </summary>
[Collection("Game")]
public class LeisureTests
{
	/// <summary>
	/// The one fixture xUnit shares across the Game collection, so windows, scenes and static data
	/// stay alive from one test to the next; this is why each scenario has to leave the client back
	/// in the world.
	/// </summary>
	private readonly GameFixture m_Game;

	public LeisureTests(GameFixture game)
	{
		m_Game = game;
	}

	[Fact]
	public void StudioEntersTheOpenThemeAndTheHostStartsTheShoot()
	{
		// The request log only grows, so the count taken before the click is the start point from
		// which WaitRequest looks for this click's request.
		int nFrom = Count;
		m_Game.ClickWorld("OnStudioClick", UIFlag.UI_Studio_Create);
		m_Game.WaitRequest(new GameMsg_C2S_GetMyStudioInfo().getMsgType(), nFrom);
		// The studio type in this reply decides which of the three theme items starts selected;
		// Single gives the first one, as the next assert checks.
		m_Game.Reply(new GameMsg_S2C_GetMyStudioInfoSuc().getMsgType(), w => w.PutByte((byte)StudioType.Single));
		StudioUI_CreateItem[] themes = Field<StudioUI_CreateItem[]>(UIMgr.GetUIWnd(UIFlag.UI_Studio_Create), "m_CreateItems");
		Assert.Equal(new[] { true, false, false }, themes.Select(i => Field<GameObject>(i, "m_Select").activeSelf));
		nFrom = Count;
		themes[0].gameObject.SendMessage("OnBtnClickEvent");
		// The enter request's first byte is the type of the clicked theme, so clicking the first
		// item must send Single.
		Assert.Equal((byte)StudioType.Single, m_Game.WaitRequest(new GameMsg_C2S_TryEnterMyStudio().getMsgType(), nFrom).Reader().GetByte());
		// The body is read in this exact order: studio id 901, name, type, further header fields,
		// a count of one player, and then that player's record under GameFixture.RoleID, which the
		// asserts below read back as the player being the host.
		m_Game.Reply(new GameMsg_S2C_EnterStudioSuc().getMsgType(), w =>
		{
			w.PutUInt(901); w.PutString("Tess studio"); w.PutByte((byte)StudioType.Single); w.PutInt(3600); w.PutUShort(1);
			w.PutUShort(0); w.PutUShort(0); w.PutUShort(1);
			w.PutUInt(GameFixture.RoleID); w.PutString("Tess"); w.PutByte(2); w.PutByte(1); w.PutString(""); w.PutByte(0); w.PutUShort(0); w.PutUShort(0);
			w.PutBool(true); w.PutByte(0); w.PutBool(false); w.PutUShort(0); w.PutFixLenBytes(new byte[] { 0, 0 }); w.PutFixLenBytes(new byte[] { 0, 0 });
			w.PutUShort(0);
		});
		// The interior opens on a later frame than the reply, so the check polls with RunUntil
		// instead of asserting at once.
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Studio_Interior)));
		Assert.Equal(901u, StudioData.m_StudioId);
		Assert.True(StudioData.m_Me.m_bHost);

		UIWnd interior = UIMgr.GetUIWnd(UIFlag.UI_Studio_Interior);
		// A guest comes in: the host's guest list shows him in its first slot.
		m_Game.Reply(new GameMsg_S2C_EnterStudioPlayer().getMsgType(), w =>
		{
			// A guest record uses the same layout as the player's own record in the enter reply,
			// here with false in the place where the player's record had true.
			w.PutUInt(OtherID); w.PutString("Tom"); w.PutByte(1); w.PutByte(1); w.PutString(""); w.PutByte(0); w.PutUShort(0); w.PutUShort(0);
			w.PutBool(false); w.PutByte(0); w.PutBool(false); w.PutUShort(0); w.PutFixLenBytes(new byte[] { 0, 0 }); w.PutFixLenBytes(new byte[] { 0, 0 });
		});
		StudioUI_PlayerItem[] guests = Field<StudioUI_PlayerItem[]>(interior, "m_PlayerList/m_PlayerItems");
		// The guest list refreshes after the reply, so the first slot is polled; the second slot
		// staying hidden shows that one guest fills exactly one slot.
		Assert.True(m_Game.RunUntil(() => guests[0].gameObject.activeSelf));
		Assert.Equal("Tom", Field<UILabel>(guests[0], "m_NameLabel").text);
		Assert.False(guests[1].gameObject.activeSelf);
		nFrom = Count;
		interior.gameObject.SendMessage("OnBeginClickEvent");
		// The begin button sends its state change with 2 as the first byte, but
		// StudioData.StudioState follows the server's reply only, so the state is checked after
		// the Ready reply.
		Assert.Equal(2, m_Game.WaitRequest(new GameMsg_C2S_StudioChangeState().getMsgType(), nFrom).Reader().GetByte());
		m_Game.Reply(new GameMsg_S2C_StudioChangeStateSuc().getMsgType(), w => w.PutByte((byte)StudioState.Ready));
		Assert.Equal(StudioState.Ready, StudioData.StudioState);

		nFrom = Count;
		interior.gameObject.SendMessage("OnBackClickEvent");
		// Leaving asks for confirmation first; the quit request only goes out after Yes is
		// pressed.
		PressYes();
		m_Game.WaitRequest(new GameMsg_C2S_QuitStudio().getMsgType(), nFrom);
		// The quit reply resets StudioData.m_StudioId to 0 and brings back the create window,
		// which needs its own back click to reach the world.
		m_Game.Reply(new GameMsg_S2C_QuitStudioSuc().getMsgType(), w => w.PutUInt(0));
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Studio_Create)));
		Assert.Equal(0u, StudioData.m_StudioId);
		UIMgr.GetUIWnd(UIFlag.UI_Studio_Create).gameObject.SendMessage("OnBackBtnClickEvent");
		BackToWorld();
	}

	[Fact]
	public void AmusementHallListsRoomsAndTheParkRunsARideBuriesAnEggAndPlaysAPose()
	{
		int nFrom = Count;
		m_Game.ClickWorld("OnAmusementClick", UIFlag.UI_AmusementHall);
		// Opening the hall asks for the room list with a ushort of 0 first; the reply's three
		// leading ushorts are followed by exactly one room record.
		Assert.Equal(0, m_Game.WaitRequest(new GameMsg_C2S_RequestAmusementRoomList().getMsgType(), nFrom).Reader().GetUShort());
		m_Game.Reply(new GameMsg_S2C_RequestAmusementRoomListRes().getMsgType(), w =>
		{
			w.PutUShort(0); w.PutUShort(1); w.PutUShort(1);
			w.PutUInt(41); w.PutString("Fair"); w.PutBool(false); w.PutByte(1); w.PutByte(1); w.PutByte(0); w.PutBool(false);
			// Eight zero bytes finish the room record; without them the decoder would read past
			// the end of the reply.
			for (int i = 0; i < 8; i++) { w.PutByte(0); }
		});
		UIWnd hall = UIMgr.GetUIWnd(UIFlag.UI_AmusementHall);
		AmusementHall_RoomItem room = hall.GetComponentsInChildren<AmusementHall_RoomItem>().Single();
		// The room label pads the room id to three digits before the name: room 41 named Fair
		// shows as "041 Fair".
		Assert.Equal("041 Fair", Part<UILabel>(room, "m_RoomName").text);

		nFrom = Count;
		room.gameObject.SendMessage("OnClick");
		Assert.Equal(41u, m_Game.WaitRequest(new GameMsg_C2S_TryEnterAmusementRoom().getMsgType(), nFrom).Reader().GetUInt());
		// Entering an existing room is answered with the same message as creating one; its two
		// player records put the player first with bHost true, which is what makes
		// AmusementData.m_IsHost true.
		m_Game.Reply(new GameMsg_S2C_RequestCreateAmusementRoomSuc().getMsgType(), w =>
		{
			w.PutUInt(41); w.PutString("Fair"); w.PutString(""); w.PutBool(false); w.PutBool(true);
			w.PutByte(1); w.PutByte(1); w.PutByte(8); w.PutByte(1);
			w.PutUShort(2);
			PutAmusementPlayer(w, GameFixture.RoleID, "Tess", true, 2);
			PutAmusementPlayer(w, OtherID, "Tom", false, 1);
			w.PutUShort(1); w.PutByte(2); w.PutByte(2);
			w.PutUShort(0); w.PutUShort(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_AmusementRoom)));
		Assert.Equal(41u, AmusementData.m_RoomId);
		Assert.True(AmusementData.m_IsHost);

		UIWnd amuse = UIMgr.GetUIWnd(UIFlag.UI_AmusementRoom);
		// Every park action goes out as one DoAmusementAction request and comes back as one
		// DoAmusementActionSuc reply, told apart by their first byte, so both message types are
		// kept for the whole test.
		int nAction = new GameMsg_C2S_DoAmusementAction().getMsgType();
		int nActionSuc = new GameMsg_S2C_DoAmusementActionSuc().getMsgType();
		// A ride event turns the merry-go-round, whose horse turns riders away while it turns.
		m_Game.Reply(new GameMsg_S2C_AmusementEventNotic().getMsgType(), w => { w.PutByte(1); w.PutInt(0); w.PutString(""); });
		// The event's first byte, 1, selects scene event item 1, whose animation must be playing
		// right after the reply.
		Assert.True(CSceneBehaviour.Current.GetSceneEventItemByID(1).GetComponent<Animation>().isPlaying);
		// Clicking the same scene object while it turns gives a tip instead of a request; Yes only
		// closes that tip.
		CSceneBehaviour.Current.GetSceneObjByIndex(1).gameObject.SendMessage("OnClick");
		Assert.Equal("The merry-go-round is running. Wait a moment.", TipsBoxControl.LastTips);
		PressYes();

		// Tom's invitation to the egg machine reads as a time egg invitation, to the horse as the
		// notice of the horse.
		foreach (string[] request in new[] { new[] { "5", "Your friend invites you to bury a time egg." }, new[] { "1", "Amusement_Invite1" } })
		{
			// The byte taken from request[0] picks the device the invitation is for: for device 5
			// the info label shows a written-out text, for device 1 it shows the sent key with the
			// device number added, "Amusement_Invite" plus 1.
			m_Game.Reply(nActionSuc, w => { w.PutByte((byte)AmuseActionType.GetRequest); w.PutUInt(OtherID); w.PutString("Tom"); w.PutByte(1); w.PutBool(false); w.PutUShort(0); w.PutByte(byte.Parse(request[0])); w.PutString("Amusement_Invite"); });
			UIWnd getRequest = UIMgr.GetUIWnd(UIFlag.UI_AmusementInviteDevice);
			Assert.Equal(request[1], Field<UILabel>(getRequest, "m_Info").text);
			nFrom = Count;
			getRequest.gameObject.SendMessage("OnClickCancelBtn");
			// Cancelling an invitation still answers the server, with a request whose first byte
			// is the Response action type.
			Assert.Equal(new AmusementActionParam_Response().ActionType, m_Game.WaitRequest(nAction, nFrom).Reader().GetByte());
		}

		// The player sits alone at the egg machine and invites Tom, a friend, from the invite list;
		// once Tom sits down the egg setting opens for the two, both commit a message, and once the
		// egg is made the player steps off the machine.
		Assert.True(Field<TimeEggBtn_Ctrl>(amuse, "m_TimeEggCtrl").gameObject.activeSelf);
		nFrom = Count;
		// Clicking scene object 5 asks to use item 5; the request carries the UseItem type and
		// then the item index.
		CSceneBehaviour.Current.GetSceneObjByIndex(5).gameObject.SendMessage("OnClick");
		NetReadBuffer use = m_Game.WaitRequest(nAction, nFrom).Reader();
		Assert.Equal((byte)AmuseActionType.UseItem, use.GetByte());
		Assert.Equal(5, use.GetByte());
		// Once the reply seats the player's own RoleID on item 5, a cost prompt appears and must
		// be confirmed before inviting.
		m_Game.Reply(nActionSuc, w => { w.PutByte(1); w.PutUInt(GameFixture.RoleID); w.PutByte(5); w.PutByte(0); w.PutInt(0); w.PutBool(true); w.PutUShort(0); });
		Assert.Equal("Burying a time egg has a cost. Go on?", TipsBoxControl.LastTips);
		PressYes();
		// Tom's record is delivered before the invite button is pressed; the list built on the
		// next frame holds exactly one item, whose checkbox the test ticks.
		m_Game.Reply(2320, w => { w.PutUInt(OtherID); w.PutString("Tom"); w.PutString(""); w.PutUShort(12); w.PutByte(1); w.PutByte(1); w.PutByte(0); w.PutByte(0); w.PutBool(false); w.PutUShort(0); });
		amuse.gameObject.SendMessage("OnClickInviteBtn");
		// One frame lets the invite list build its items before they are searched.
		m_Game.Frames(1);
		Field<UIMultiCheckbox>(amuse.GetComponentsInChildren<AmusementUI_InviteItem>().Single(), "m_CheckBox").gameObject.SendMessage("OnClick");
		nFrom = Count;
		Field<AmusementUI_Invite>(amuse, "m_Invite").gameObject.SendMessage("OnClickConfimInvite");
		NetReadBuffer invite = m_Game.WaitRequest(nAction, nFrom).Reader();
		// The confirmed invite carries the Invite action type followed by the invited player's
		// role id.
		Assert.Equal(new object[] { new AmusementActionParam_Invite().ActionType, OtherID }, new object[] { invite.GetByte(), invite.GetUInt() });
		m_Game.Reply(2325, w => w.PutUInt(OtherID));
		// Only after Tom is seated on item 5 as well does the egg setting window open for the two,
		// and its EggParam names Tom as the partner.
		m_Game.Reply(nActionSuc, w => { w.PutByte(1); w.PutUInt(OtherID); w.PutByte(5); w.PutByte(0); w.PutInt(0); w.PutBool(false); w.PutUShort(0); });
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_TimeEggSetting)));
		UIWnd setting = UIMgr.GetUIWnd(UIFlag.UI_TimeEggSetting);
		Assert.Equal(OtherID, Field<EggParam>(setting, "m_EggParam").m_nRoleID);
		// Tom's commit arrives before the player's own, so the player's single confirm click sends
		// both the commit and the CreateEgg request.
		m_Game.Reply(nActionSuc, w => { w.PutByte((byte)AmuseActionType.CommitTimeEggInfo); w.PutUInt(OtherID); });
		Field<UIInput>(setting, "m_InputMsg").text = "in a year";
		nFrom = Count;
		setting.gameObject.SendMessage("OnClickConfirmBtn");
		Assert.Equal((byte)AmuseActionType.CreateEgg, m_Game.WaitRequest(nAction, nFrom).Reader().GetByte());
		// WaitRequest returned the CreateEgg request, so the commit is looked up separately among
		// the same new requests; it holds the commit type and then the message as a prefixed
		// string.
		NetReadBuffer commit = m_Game.Server.Requests.Skip(nFrom).First(r => r.m_nMsgType == nAction).Reader();
		Assert.Equal((byte)AmuseActionType.CommitTimeEggInfo, commit.GetByte());
		Assert.Equal("in a year", commit.GetPerfixString());
		// The count is taken before the CreateEgg reply because that reply itself makes the client
		// ask to stop using the item.
		nFrom = Count;
		m_Game.Reply(nActionSuc, w => w.PutByte((byte)AmuseActionType.CreateEgg));
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_TimeEggSetting));
		Assert.Equal((byte)AmuseActionType.StopUseItem, m_Game.WaitRequest(nAction, nFrom).Reader().GetByte());
		m_Game.Reply(nActionSuc, w => { w.PutByte((byte)AmuseActionType.StopUseItem); w.PutUInt(GameFixture.RoleID); });
		// After the StopUseItem reply for the player's own id the player's item index goes back to
		// 0, meaning off any device.
		Assert.Equal(0, AmusementData.m_MeItemIndex);

		// On the love seat beside Tom, the player, who has no couple, can propose to him.
		nFrom = Count;
		CSceneBehaviour.Current.GetSceneObjByIndex(6).gameObject.SendMessage("OnClick");
		use = m_Game.WaitRequest(nAction, nFrom).Reader();
		Assert.Equal((byte)AmuseActionType.UseItem, use.GetByte());
		Assert.Equal(6, use.GetByte());
		// Tom is seated on item 6 before the player, so when the player sits down the propose
		// button is shown and enabled.
		m_Game.Reply(nActionSuc, w => { w.PutByte(1); w.PutUInt(OtherID); w.PutByte(6); w.PutByte(0); w.PutInt(0); w.PutBool(false); w.PutUShort(0); });
		m_Game.Reply(nActionSuc, w => { w.PutByte(1); w.PutUInt(GameFixture.RoleID); w.PutByte(6); w.PutByte(0); w.PutInt(0); w.PutBool(false); w.PutUShort(0); });
		UIImageButton propose = Field<UIImageButton>(amuse, "m_RequestCoupleBtn");
		Assert.True(propose.gameObject.activeSelf);
		Assert.True(propose.isEnabled);
		// The player stands up again so the next seat starts from no item in use.
		m_Game.Reply(nActionSuc, w => { w.PutByte((byte)AmuseActionType.StopUseItem); w.PutUInt(GameFixture.RoleID); });

		// The swing seat invites players of the player's own sex, which Tom is not.
		m_Game.Reply(nActionSuc, w => { w.PutByte(1); w.PutUInt(GameFixture.RoleID); w.PutByte(2); w.PutByte(0); w.PutInt(0); w.PutBool(false); w.PutUShort(0); });
		amuse.gameObject.SendMessage("OnClickInviteBtn");
		m_Game.Frames(1);
		// No invite items are built at all, because the only other player does not match the
		// seat's rule.
		Assert.Empty(amuse.GetComponentsInChildren<AmusementUI_InviteItem>());
		Field<AmusementUI_Invite>(amuse, "m_Invite").gameObject.SendMessage("OnClickCloseInvite");
		// Closing the list and standing up leaves the player free for the pose action.
		m_Game.Reply(nActionSuc, w => { w.PutByte((byte)AmuseActionType.StopUseItem); w.PutUInt(GameFixture.RoleID); });

		nFrom = Count;
		amuse.gameObject.SendMessage("OnClickActionBtn");
		NetReadBuffer pose = m_Game.WaitRequest(new GameMsg_C2S_DoAmusementAction().getMsgType(), nFrom).Reader();
		Assert.Equal((byte)AmuseActionType.UsePose, pose.GetByte());
		// The action button sends the UsePose type and pose 1; AmusementData.m_MePoseID changes
		// only when the reply echoes the player's own id.
		Assert.Equal(1, pose.GetByte());
		m_Game.Reply(new GameMsg_S2C_DoAmusementActionSuc().getMsgType(), w => { w.PutByte((byte)AmuseActionType.UsePose); w.PutUInt(GameFixture.RoleID); w.PutByte(1); });
		Assert.Equal(1, AmusementData.m_MePoseID);

		// The host taps a guest in the guest list and gets the host's options for him.
		amuse.gameObject.SendMessage("OnClickGuestBtn");
		AmusementUI_GuestItem tom = amuse.GetComponentsInChildren<AmusementUI_GuestItem>().Single(g => g.m_GuestId == OtherID);
		Field<UIButtonMessage>(tom, "m_Button").gameObject.SendMessage("OnClick");
		// Selecting a guest opens the option list, and the kick button in it is shown because the
		// player is the host.
		Assert.True(Field<UIImageButton>(amuse, "m_OptionList/m_KickBtn").gameObject.activeInHierarchy);

		nFrom = Count;
		amuse.gameObject.SendMessage("OnClickBackBtn");
		PressYes();
		m_Game.WaitRequest(new GameMsg_C2S_QuitAmusementRoom().getMsgType(), nFrom);
		// The last byte of the quit reply picks where the player goes; AmusementHall brings the
		// hall back and resets the room id to 0.
		m_Game.Reply(new GameMsg_S2C_QuitAmusementRoomSuc().getMsgType(), w => { w.PutByte(0); w.PutUInt(0); w.PutByte((byte)RoomQuitToOther.AmusementHall); });
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_AmusementHall)));
		Assert.Equal(0u, AmusementData.m_RoomId);
		// The closed park no longer answers the joystick.
		Assert.DoesNotContain(amuse, JoystickControl.Singletion.onMoved?.GetInvocationList().Select(d => d.Target) ?? new object[0]);
		UIMgr.GetUIWnd(UIFlag.UI_AmusementHall).gameObject.SendMessage("OnClickBackBtn");
		BackToWorld();
	}

	[Fact]
	public void LiveLobbyListsRoomsAndAnAudienceVotesForADancer()
	{
		int nFrom = Count;
		// Opening the lobby sends two requests, entering the lobby and asking for the room list,
		// and both come after the same start count.
		m_Game.ClickWorld("OnLivingRoomClick", UIFlag.UI_LiveLobby);
		m_Game.WaitRequest(new GameMsg_C2S_EnterLiveLobby().getMsgType(), nFrom);
		Assert.Equal(0, m_Game.WaitRequest(new GameMsg_C2S_GetLiveRoomList().getMsgType(), nFrom).Reader().GetUShort());
		LiveLobbyUI_Ctrl lobby = (LiveLobbyUI_Ctrl)UIMgr.GetUIWnd(UIFlag.UI_LiveLobby);
		// The first bool is false here, so the lobby's create button stays hidden; the last string
		// is empty, so no tip is shown.
		m_Game.Reply(new GameMsg_S2C_EnterLiveLobbyRes().getMsgType(), w => { w.PutBool(false); w.PutString("Moon Live"); w.PutString("Vote!"); w.PutUShort(0); w.PutUShort(0); w.PutString(""); });
		Assert.Equal("Moon Live", Part<UILabel>(lobby, "m_LabelTitle").text);
		m_Game.Reply(new GameMsg_S2C_GetLiveRoomListRes().getMsgType(), w =>
		{
			w.PutUShort(0); w.PutUShort(1); w.PutUShort(1);
			// One room record, id 61, with 12 in the audience and one dancer; the dancer fills
			// slot 0 and slot 1 stays hidden.
			w.PutUInt(61); w.PutString("Stage"); w.PutByte(0); w.PutByte(1); w.PutUShort(12); w.PutString(""); w.PutUShort(1); w.PutString("Ann");
		});
		LiveLobbyUI_DRoomItem room = lobby.GetComponentsInChildren<LiveLobbyUI_DRoomItem>().Single();
		Assert.Equal("Stage", Part<UILabel>(room, "m_RoomName").text);
		Assert.Equal("12", Part<UILabel>(room, "mLabelAudienceCount").text);
		LiveLobbyUI_DRoomPlayerItem[] slots = Field<LiveLobbyUI_DRoomPlayerItem[]>(room, "mPlayerItem");
		Assert.Equal("Ann", Field<UILabel>(slots[0], "mRoleName").text);
		Assert.False(Field<GameObject>(slots[1], "mParent").activeSelf);

		nFrom = Count;
		room.gameObject.SendMessage("OnRoomClick");
		// Clicking the room sends the enter request with room id 61; the entry itself comes from
		// the room reply written by EnterLiveRoom.
		Assert.Equal(61u, m_Game.WaitRequest(new GameMsg_C2S_EnterLiveRoom().getMsgType(), nFrom).Reader().GetUInt());
		EnterLiveRoom(61);
		Assert.Equal(61u, RoomData.RoomID);
		Assert.Equal(RoleRoomType.Audience, RoomData.SelfRoomType);

		ushort nCard = StaticData.SysMgr.m_VoteCard;
		// Setting the vote card type to the prop type given to the bag next makes those three
		// props count as vote cards; the finally block restores both the setting and the bag.
		StaticData.SysMgr.m_VoteCard = 30002;
		try
		{
			m_Game.Reply(1291, w => PutItem(w, 30002, 3));
			LiveRoomVoteUI_Ctrl vote = OpenVote();
			// The count typed into the window is 2 of the 3 cards held, which passes the checks.
			Part<UILabel>(vote, "m_VoteCount").text = "2";
			nFrom = Count;
			vote.gameObject.SendMessage("OnClickSureBtn");
			PressYes();
			NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_Vote().getMsgType(), nFrom).Reader();
			Assert.Equal(OtherID, req.GetUInt());
			// The vote request carries the voted dancer's role id and then the number of votes.
			Assert.Equal(2u, req.GetUInt());
			// The vote window closes as soon as the request is sent, before any reply.
			Assert.False(vote.gameObject.activeSelf);
			m_Game.Reply(new GameMsg_S2C_VoteSuc().getMsgType(), w => { });
			Assert.Equal("Vote sent.", TipsBoxControl.LastTips);
		}
		finally
		{
			// Emptying the slot and restoring the card type keeps later tests from seeing these
			// vote cards.
			m_Game.Reply(1291, w => PutItem(w, 0, 0));
			StaticData.SysMgr.m_VoteCard = nCard;
		}
		LeaveLiveRoom();
	}

	[Fact]
	public void EncounterMatchFailsWithItsTipThenARematchSucceeds()
	{
		ActivityXuliangUI_Control fest = m_Game.Show<ActivityXuliangUI_Control>(UIFlag.UI_ActivityXuliang);
		int nFrom = Count;
		fest.gameObject.SendMessage("OnGotoEncounterClickEvent");
		m_Game.WaitRequest(new GameMsg_C2S_RequestEncounterMatch().getMsgType(), nFrom);
		// The fail reply carries a text key, which is shown as the tip; after Yes the match panel
		// offers a rematch.
		m_Game.Reply(new GameMsg_S2C_RequestEncounterMatchFail().getMsgType(), w => w.PutString("Encounter_NoPartner"));
		Assert.Equal("Encounter_NoPartner", TipsBoxControl.LastTips);
		PressYes();
		UI_EncounterMatch_Ctrl match = fest.GetComponentInChildren<UI_EncounterMatch_Ctrl>();
		Assert.True(Part<Transform>(match, "m_RematchBtn").gameObject.activeSelf);

		nFrom = Count;
		match.gameObject.SendMessage("OnClickRematchBtn");
		m_Game.WaitRequest(new GameMsg_C2S_RequestEncounterMatch().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_RequestEncounterMatchSuc().getMsgType(), w =>
		{
			w.PutUShort(2);
			PutEncounterPlayer(w, GameFixture.RoleID, "Tess", 2, true);
			PutEncounterPlayer(w, OtherID, "Tom", 1, false);
		});
		// The success reply's two player records become the guest list in reply order.
		Assert.Equal(new[] { "Tess", "Tom" }, EncounterData.m_GuestList.Select(g => g.m_RoleName));
		// The encounter scene takes longer to load, so up to 600 frames are allowed.
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_EncounterStart), 600));

		nFrom = Count;
		UIMgr.GetUIWnd(UIFlag.UI_EncounterStart).gameObject.SendMessage("OnClickBackBtn");
		m_Game.WaitRequest(new GameMsg_C2S_LeaveEncounterRoom().getMsgType(), nFrom);
		BackToWorld();
		// Leaving the encounter room clears both the encounter player and guest lists, so a later
		// encounter starts empty.
		Assert.Empty(EncounterData.m_EncounterPlayer);
		Assert.Empty(EncounterData.m_GuestList);
	}

	[Fact]
	public void EncounterEndsWithTheRewardOfItsTwoPhotosThenGoesToAnAmusementRoom()
	{
		ActivityXuliangUI_Control fest = m_Game.Show<ActivityXuliangUI_Control>(UIFlag.UI_ActivityXuliang);
		int nFrom = Count;
		fest.gameObject.SendMessage("OnGotoEncounterClickEvent");
		m_Game.WaitRequest(new GameMsg_C2S_RequestEncounterMatch().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_RequestEncounterMatchSuc().getMsgType(), w =>
		{
			w.PutUShort(2);
			PutEncounterPlayer(w, GameFixture.RoleID, "Tess", 2, true);
			PutEncounterPlayer(w, OtherID, "Tom", 1, false);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_EncounterStart), 600));

		// The scene prompts two photos and ends the encounter.
		EncounterScene scene = CSceneBehaviour.Current.GetComponent<EncounterScene>();
		// Each call with true adds one photo entry; the wait for each count checks that the photos
		// are added one at a time.
		scene.OnShowPhoto(true);
		Assert.True(m_Game.RunUntil(() => EncounterData.m_EncounterPhotoDataDic.Count == 1));
		scene.OnShowPhoto(true);
		Assert.True(m_Game.RunUntil(() => EncounterData.m_EncounterPhotoDataDic.Count == 2));
		nFrom = Count;
		// The scene's end event asks the server to end the encounter, and the reward reply
		// follows.
		scene.SendMessage("OnEncounterEndEvent");
		m_Game.WaitRequest(new GameMsg_C2S_EndEncounter().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_GetEncounterReward().getMsgType(), w =>
		{
			w.PutUShort(2);
			w.PutInt(1); w.PutString("Bridge"); w.PutBool(true); w.PutBool(true);
			w.PutInt(2); w.PutString("Lake"); w.PutBool(true); w.PutBool(false);
			// After the two photo records: one reward, an item id and a count of 1, then -1.
			w.PutUShort(1); w.PutUShort(10101); w.PutUShort(1); w.PutInt(-1);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_EncounterReward)));
		UIWnd reward = UIMgr.GetUIWnd(UIFlag.UI_EncounterReward);
		// The photos replay (longer than the 20 s countdown here) before the countdown starts.
		nFrom = Count;
		// 21 * 30 = 630 frames pass; since no EnterEncounterRoom request, which the continue
		// button sends, has gone out in that time, the countdown cannot have ended and moved on.
		m_Game.Frames(21 * 30);
		Assert.DoesNotContain(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_EnterEncounterRoom().getMsgType());
		Assert.All(Field<object[]>(reward, "m_EncounterPhotos"), p => Assert.True(Field<GameObject>(p, "m_Root").activeSelf));
		Assert.All(Field<UITexture[]>(reward, "m_ShowTex"), t => Assert.NotNull(t.mainTexture));
		GlobUI_GoodsItem goods = Field<RewardUI_RewardList>(reward, "m_RewardList").GetComponentInChildren<GlobUI_GoodsItem>();
		// The reward item's name label is filled on a later frame, so it is polled.
		Assert.True(m_Game.RunUntil(() => Field<UILabel>(goods, "m_NameLabel").text == "White T-Shirt"));
		nFrom = Count;
		reward.gameObject.SendMessage("OnContinueClickEvent");
		m_Game.WaitRequest(new GameMsg_C2S_EnterEncounterRoom().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_RequestCreateAmusementRoomSuc().getMsgType(), w =>
		{
			w.PutUInt(41); w.PutString("Fair"); w.PutString(""); w.PutBool(false); w.PutBool(true);
			w.PutByte(1); w.PutByte(1); w.PutByte(8); w.PutByte(1);
			w.PutUShort(1);
			PutAmusementPlayer(w, GameFixture.RoleID, "Tess", true, 2);
			// The room reply holds one player, the player as host, and empty remaining lists.
			w.PutUShort(0); w.PutUShort(0); w.PutUShort(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_AmusementRoom), 600));
		nFrom = Count;
		UIMgr.GetUIWnd(UIFlag.UI_AmusementRoom).gameObject.SendMessage("OnClickBackBtn");
		PressYes();
		m_Game.WaitRequest(new GameMsg_C2S_QuitAmusementRoom().getMsgType(), nFrom);
		// This time the quit reply's last byte is World, so the player goes straight back to the
		// world, not to the hall.
		m_Game.Reply(new GameMsg_S2C_QuitAmusementRoomSuc().getMsgType(), w => { w.PutByte(0); w.PutUInt(0); w.PutByte((byte)RoomQuitToOther.World); });
		BackToWorld();
	}

	[Fact]
	public void StudioThemesCheckTheCoupleAndTheLicenceBeforeTheCreateRequest()
	{
		m_Game.ClickWorld("OnStudioClick", UIFlag.UI_Studio_Create);
		// StudioType.None means the player has no studio open yet, so each theme runs its own
		// checks.
		m_Game.Reply(new GameMsg_S2C_GetMyStudioInfoSuc().getMsgType(), w => w.PutByte((byte)StudioType.None));
		UIWnd create = UIMgr.GetUIWnd(UIFlag.UI_Studio_Create);
		StudioUI_CreateItem[] themes = Field<StudioUI_CreateItem[]>(create, "m_CreateItems");
		int nFrom = Count;
		// Both refused themes stop at a tip; the count taken before them lets the test check
		// afterwards that neither sent a create request.
		themes[2].gameObject.SendMessage("OnBtnClickEvent");
		Assert.Equal("You need a partner for this.", TipsBoxControl.LastTips);
		themes[0].gameObject.SendMessage("OnBtnClickEvent");
		Assert.Equal("You have no Studio Licence. Buy one?", TipsBoxControl.LastTips);
		m_Game.Frames(5);
		Assert.DoesNotContain(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_CreateStudio().getMsgType());

		// With one prop of type 31020 in the bag, theme 1 gets past its checks to the cost prompt;
		// the finally block empties the slot.
		m_Game.Reply(1291, w => PutItem(w, 31020, 1));
		try
		{
			themes[1].gameObject.SendMessage("OnBtnClickEvent");
			Assert.Equal("Creating a studio takes 1 cards. Go on?", TipsBoxControl.LastTips);
			PressYes();
			// The same start count still works here because no create request was sent before; the
			// request's byte is the Multiple type of theme 1.
			Assert.Equal((byte)StudioType.Multiple, m_Game.WaitRequest(new GameMsg_C2S_CreateStudio().getMsgType(), nFrom).Reader().GetByte());
			m_Game.Reply(new GameMsg_S2C_CreateStudioFail().getMsgType(), w => w.PutByte(3));
			// An unknown fail code is shown as a key made from it: code 3 gives
			// "Studio_CreateFail_3".
			Assert.Equal("Studio_CreateFail_3", TipsBoxControl.LastTips);
			m_Game.Reply(new GameMsg_S2C_TryEnterMyStudioFail().getMsgType(), w => w.PutByte(2));
			Assert.Equal("You are already in a studio.", TipsBoxControl.LastTips);
			// With the created theme open, another theme only tells so.
			m_Game.Reply(new GameMsg_S2C_GetMyStudioInfoSuc().getMsgType(), w => w.PutByte((byte)StudioType.Multiple));
			themes[0].gameObject.SendMessage("OnBtnClickEvent");
			Assert.Equal("You already have a studio open.", TipsBoxControl.LastTips);
		}
		finally
		{
			m_Game.Reply(1291, w => PutItem(w, 0, 0));
		}
		create.gameObject.SendMessage("OnBackBtnClickEvent");
		BackToWorld();
	}

	[Fact]
	public void StudioOutsideItsActivityTimeOnlyTellsSo()
	{
		// A non-zero activity time keeps the studio closed for this test; the finally block sets
		// it back to 0.
		StaticData.SysMgr.m_StudioActivityTime = 60;
		try
		{
			// The click goes to the scene directly because no window should open, which ClickWorld
			// would wait for.
			CSceneBehaviour.Current.gameObject.SendMessage("OnStudioClick");
			m_Game.Frames(5);
			Assert.Equal("The studio is not open now.", TipsBoxControl.LastTips);
			Assert.False(UIMgr.IsUIShowing(UIFlag.UI_Studio_Create));
			Assert.True(UIMgr.IsUIShowing(UIFlag.UI_World));
		}
		finally
		{
			StaticData.SysMgr.m_StudioActivityTime = 0;
		}
	}

	[Fact]
	public void AmusementHallCreatesARoomAndAsksForAPassword()
	{
		m_Game.ClickWorld("OnAmusementClick", UIFlag.UI_AmusementHall);
		UIWnd hall = UIMgr.GetUIWnd(UIFlag.UI_AmusementHall);
		hall.gameObject.SendMessage("OnClickCreateBtn");
		AmusementHall_Create create = hall.GetComponentInChildren<AmusementHall_Create>();
		// A room type is chosen from the types, which drag their list.
		AmusementHall_TypeItem type = create.GetComponentsInChildren<AmusementHall_TypeItem>().Single();
		// Dragging a type item moves the whole type list: a drag of 30 up moves the drag panel's
		// local y to 30.
		type.gameObject.SendMessage("OnDrag", new Vector2(0f, 30f));
		Assert.Equal(30f, Field<UIDraggablePanel>(create, "m_TypeList/m_DragPanel").transform.localPosition.y);
		type.gameObject.SendMessage("OnClick");
		Part<UIInput>(create, "m_RoomName").text = "Picnic";
		Part<UIInput>(create, "m_InputPwd").text = "77";
		int nFrom = Count;
		create.gameObject.SendMessage("OnClickConfirmBtn");
		NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_RequestCreateAmusementRoom().getMsgType(), nFrom).Reader();
		// The create request carries two byte settings, both 1 here, then the room name and the
		// password as prefixed strings.
		Assert.Equal(1, req.GetByte());
		Assert.Equal(1, req.GetByte());
		Assert.Equal("Picnic", req.GetPerfixString());
		Assert.Equal("77", req.GetPerfixString());
		m_Game.Reply(new GameMsg_S2C_RequestCreateAmusementRoomFail().getMsgType(), w => w.PutString("Amuse_NameInvalid"));
		Assert.Equal("Amuse_NameInvalid", TipsBoxControl.LastTips);

		// A password request for room 42 opens the hall's password box, whose confirm sends the
		// room id and then the typed password.
		m_Game.Reply(new GameMsg_S2C_RequestAmusementRoomPwd().getMsgType(), w => w.PutUInt(42));
		AmusementHall_Password pwd = hall.GetComponentInChildren<AmusementHall_Password>();
		Assert.True(pwd.gameObject.activeSelf);
		Part<UIInput>(pwd, "m_InputPwd").text = "12";
		nFrom = Count;
		pwd.gameObject.SendMessage("OnClickConfirmBtn");
		NetReadBuffer enter = m_Game.WaitRequest(new GameMsg_C2S_RequestEnterAmusementRoom().getMsgType(), nFrom).Reader();
		Assert.Equal(42u, enter.GetUInt());
		Assert.Equal("12", enter.GetPerfixString());
		m_Game.Reply(new GameMsg_S2C_EnterAmusementRoomFail().getMsgType(), w => w.PutString("Amuse_WrongPwd"));
		Assert.Equal("Amuse_WrongPwd", TipsBoxControl.LastTips);
		hall.gameObject.SendMessage("OnClickBackBtn");
		BackToWorld();
	}

	[Fact]
	public void AVoteNeedsAPositiveNumberAndEnoughCards()
	{
		m_Game.ClickWorld("OnLivingRoomClick", UIFlag.UI_LiveLobby);
		EnterLiveRoom(62);
		LiveRoomVoteUI_Ctrl vote = OpenVote();
		Assert.Equal("Ann", Part<UILabel>(vote, "m_VoteRoleName").text);
		int nFrom = Count;
		// Four inputs hit four checks in order: not a number, 0 and -2 below one vote, and 3 more
		// than the cards held in this test.
		foreach (string[] input in new[] { new[] { "many", "Please enter a number." }, new[] { "0", "Vote at least once." }, new[] { "-2", "Vote at least once." }, new[] { "3", "Not enough vote cards. Buy some?" } })
		{
			Part<UILabel>(vote, "m_VoteCount").text = input[0];
			vote.gameObject.SendMessage("OnClickSureBtn");
			Assert.Equal(input[1], TipsBoxControl.LastTips);
		}
		m_Game.Frames(5);
		// None of the four refused inputs may have sent a vote request.
		Assert.DoesNotContain(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_Vote().getMsgType());
		// A server refusal shows its reason key as the tip.
		m_Game.Reply(new GameMsg_S2C_VoteFail().getMsgType(), w => w.PutString("LiveRoom_VoteClosed"));
		Assert.Equal("LiveRoom_VoteClosed", TipsBoxControl.LastTips);
		vote.gameObject.SendMessage("OnClickBackBtn");
		LeaveLiveRoom();
	}

	[Fact]
	public void LiveRoomSearchShowsTheFoundPlayersType()
	{
		m_Game.ClickWorld("OnLivingRoomClick", UIFlag.UI_LiveLobby);
		EnterLiveRoom(63);
		LiveRoomUI_Ctrl.roomcontrol.gameObject.SendMessage("OnClickSearch");
		LiveRoomUI_SearchCtrl search = Field<LiveRoomUI_SearchCtrl>(LiveRoomUI_Ctrl.roomcontrol, "m_SearchCtrl");
		// The role id is typed into the search box; the found player is shown by name and by room
		// role, where a dancer reads "On stage".
		Field<UIInput>(search, "m_InputRoleID").text = OtherID.ToString();
		search.gameObject.SendMessage("OnClickFind");
		Assert.Equal("Ann", Field<UILabel>(search, "m_LabelRoleName").text);
		Assert.Equal("On stage", Field<UILabel>(search, "m_LabelRoleType").text);
		search.gameObject.SendMessage("OnClickClose");
		LeaveLiveRoom();
	}

	[Fact]
	public void ALiveRoomDancerTurnsReadyAndBackWithTheReadyButton()
	{
		m_Game.ClickWorld("OnLivingRoomClick", UIFlag.UI_LiveLobby);
		EnterLiveRoom(64, RoleRoomType.Dancer);
		// The ready button toggles: the first click asks for Ready, the second for Wait.
		foreach (RoleRoomState state in new[] { RoleRoomState.Ready, RoleRoomState.Wait })
		{
			int nFrom = Count;
			LiveRoomUI_Ctrl.roomcontrol.gameObject.SendMessage("OnClickReadyBtn");
			NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_ChangeRoleRoomState().getMsgType(), nFrom).Reader();
			// The first byte of the request is skipped; the second is the state asked for.
			req.GetByte();
			Assert.Equal((byte)state, req.GetByte());
			// The reply names the player at dancer position 1, where EnterLiveRoom put the player.
			m_Game.Reply(new GameMsg_S2C_ChangeRoleRoomStateSuc().getMsgType(), w => { w.PutByte((byte)RoleRoomType.Dancer); w.PutByte(1); w.PutByte((byte)state); });
		}
		LeaveLiveRoom();
	}

	[Fact]
	public void AGameMasterCreatesALiveRoomForADanceGroup()
	{
		m_Game.ClickWorld("OnLivingRoomClick", UIFlag.UI_LiveLobby);
		UIWnd lobby = UIMgr.GetUIWnd(UIFlag.UI_LiveLobby);
		// The first bool is true this time, which shows the lobby's create button.
		m_Game.Reply(new GameMsg_S2C_EnterLiveLobbyRes().getMsgType(), w => { w.PutBool(true); w.PutString("Moon Live"); w.PutString(""); w.PutUShort(0); w.PutUShort(0); w.PutString(""); });
		Assert.True(Field<GameObject>(lobby, "m_BtnCreateRoom").activeSelf);
		lobby.gameObject.SendMessage("OnClickCreate");
		m_Game.Frames(2);
		LiveLobbyUI_DMatchModeItem[] modes = lobby.GetComponentsInChildren<LiveLobbyUI_DMatchModeItem>();
		Assert.Equal(new[] { CreateRoomType.Personal, CreateRoomType.DanceGroup, CreateRoomType.Other }, modes.Select(m => m.Mode));
		// The second mode item is DanceGroup, so choosing it makes the room a dance group room.
		modes[1].gameObject.SendMessage("OnChangeClickEvent");

		UIInput[] ids = Field<UIInput[]>(lobby, "mCreateUI/mPersonlInput");
		ids[0].text = "21";
		ids[2].text = "22";
		int nFrom = Count;
		Field<Component>(lobby, "mCreateUI").gameObject.SendMessage("OnConfirmClick");
		NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_CreateLiveRoom().getMsgType(), nFrom).Reader();
		Assert.Equal((byte)CreateRoomType.DanceGroup, req.GetByte());
		// Input fields left empty are sent as 0: ids typed into fields 0 and 2 give 21, 0, 22, 0.
		Assert.Equal(new[] { 21u, 0u, 22u, 0u }, new[] { req.GetUInt(), req.GetUInt(), req.GetUInt(), req.GetUInt() });
		Assert.False(Field<Component>(lobby, "mCreateUI").gameObject.activeSelf);
		lobby.gameObject.SendMessage("OnClickBack");
		BackToWorld();
	}

	[Fact]
	public void LiveLobbyShowsTheDancersHotAndAuditionScoreLists()
	{
		m_Game.ClickWorld("OnLivingRoomClick", UIFlag.UI_LiveLobby);
		UIWnd lobby = UIMgr.GetUIWnd(UIFlag.UI_LiveLobby);
		int nFrom = Count;
		lobby.gameObject.SendMessage("OnClickShowHot");
		NetReadBuffer hotReq = m_Game.WaitRequest(new GameMsg_C2S_GetLiveRoomHotList().getMsgType(), nFrom).Reader();
		// The hot list is first asked for across all servers.
		Assert.Equal((byte)HotType.AllServer, hotReq.GetByte());
		m_Game.Reply(new GameMsg_S2C_GetLiveRoomHotListRes().getMsgType(), w =>
		{
			w.PutUShort(0); w.PutUShort(1); w.PutUShort(2);
			w.PutUInt(OtherID); w.PutString("Ann"); w.PutUShort(2); w.PutUInt(80);
			w.PutUInt(22); w.PutString("Bob"); w.PutUShort(1); w.PutUInt(95);
		});
		UIWnd hot = UIMgr.GetUIWnd(UIFlag.UI_LiveRoomDancerHot);
		// The window shows Bob before Ann although the reply lists Ann first, so it orders the
		// entries itself rather than keeping reply order.
		Assert.Equal(new[] { "Bob", "Ann" }, hot.GetComponentsInChildren<LiveRoomDancerHotItem>().Select(i => Part<UILabel>(i, "m_LabelRoleName").text));
		hot.gameObject.SendMessage("OnClickCloseBtn");

		nFrom = Count;
		lobby.gameObject.SendMessage("OnClickShowAuditionScore");
		m_Game.WaitRequest(new GameMsg_C2S_GetLiveRoomAuditionScoreList().getMsgType(), nFrom);
		m_Game.Reply(new GameMsg_S2C_GetLiveRoomAuditionScoreListRes().getMsgType(), w =>
		{
			w.PutUShort(0); w.PutUShort(1); w.PutUShort(1);
			w.PutUInt(OtherID); w.PutString("Ann"); w.PutUShort(1); w.PutUInt(990); w.PutByte(0);
		});
		UIWnd score = UIMgr.GetUIWnd(UIFlag.UI_LiveRoomAuditionScore);
		LiveRoomAuditionScoreItem ann = score.GetComponentsInChildren<LiveRoomAuditionScoreItem>().Single();
		// The audition score record's uint is shown as the score label, 990.
		Assert.Equal("990", Part<UILabel>(ann, "m_LabelAuditionScore").text);
		score.gameObject.SendMessage("OnClickCloseBtn");
		lobby.gameObject.SendMessage("OnClickBack");
		BackToWorld();
	}

	[Fact]
	public void LiveLobbyKeepsOutLowLevelsAndAServerRefusalSendsThePlayerBack()
	{
		int nLevel = StaticData.SysMgr.m_RequiredLevelToLive;
		StaticData.SysMgr.m_RequiredLevelToLive = 20;
		CSceneBehaviour.Current.gameObject.SendMessage("OnLivingRoomClick");
		// The level check runs at the click, so the setting can be restored at once; the tip names
		// the required level, 20.
		StaticData.SysMgr.m_RequiredLevelToLive = nLevel;
		m_Game.Frames(5);
		Assert.Equal("You need level 20 for the live lobby.", TipsBoxControl.LastTips);
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_LiveLobby));

		m_Game.ClickWorld("OnLivingRoomClick", UIFlag.UI_LiveLobby);
		// A non-empty last string in the lobby reply is a refusal: it shows as a tip over the
		// still-open lobby, and after Yes the player is sent back to the world.
		m_Game.Reply(new GameMsg_S2C_EnterLiveLobbyRes().getMsgType(), w => { w.PutBool(false); w.PutString(""); w.PutString(""); w.PutUShort(0); w.PutUShort(0); w.PutString("LiveLobby_Closed"); });
		Assert.Equal("LiveLobby_Closed", TipsBoxControl.LastTips);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_LiveLobby));
		PressYes();
		BackToWorld();
	}

	[Fact]
	public void ServerMessagesOfTheGroupAreMadeFromTheirOwnIds()
	{
		string[] features = { "Studio", "Amusement", "LiveRoom", "LiveLobby", "Vote", "Encounter" };
		System.Type[] types = typeof(GameMsgBase).Assembly.GetTypes()
			.Where(t => t.Name.StartsWith("GameMsg_S2C_") && features.Any(f => t.Name.Contains(f)) && t.GetMethod("CreateMsg") != null).ToArray();
		// More than 40 matches guards against the filter quietly finding nothing.
		Assert.True(types.Length > 40);
		foreach (System.Type t in types)
		{
			// Each type's own id is read from a fresh instance and must make MsgFactory create
			// that same type; a type missing from the factory or sharing an id fails with its name
			// and id.
			ushort nType = (ushort)((GameMsgBase)System.Activator.CreateInstance(t)).getMsgType();
			GameMsgBase made = MsgFactory.CreateMsg(nType);
			Assert.True(made != null && made.GetType() == t, t.Name + " (" + nType + ") is made as " + (made == null ? "nothing" : made.GetType().Name));
		}
	}

	[Fact]
	public void EncounterRewardDecodesItsPhotosAndRewards()
	{
		NetWriteBuffer w = new NetWriteBuffer();
		w.PutUShort(1); w.PutInt(2); w.PutString("Bridge"); w.PutBool(true); w.PutBool(false);
		// One photo record (index 2, stage name, male flag true, female flag false), then one
		// reward: item 10101, count 3, then -1.
		w.PutUShort(1); w.PutUShort(10101); w.PutUShort(3); w.PutInt(-1);
		GameMsg_S2C_GetEncounterReward reward = new GameMsg_S2C_GetEncounterReward();
		reward.doDecode(new NetReadBuffer(w.ToArray()));
		EncounterPhotoInfo photo = reward.m_EncounterPhotoInfoList.Single();
		Assert.Equal(2, photo.m_PhotoIndex);
		Assert.Equal("Bridge", photo.m_StageName);
		Assert.True(photo.m_bMalePhoto && !photo.m_bFemalePhoto);
		Assert.Equal(10101, reward.m_RewardList.Single().m_nItemID);
		Assert.Equal(3, reward.m_RewardList.Single().m_nCount);
	}

	#region helpers
	/// <summary>
	/// Role id of the other player in these scenes, written into many replies and requests.
	/// </summary>
	private const uint OtherID = 21;

	private int Count
	{
		// Size of the request log; tests take it as the start point for WaitRequest.
		get { return m_Game.Server.Requests.Count; }
	}

	private void BackToWorld()
	{
		// Allows up to 600 frames for the world to come back, then 5 more so it settles before the
		// next step.
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World), 600), "the world did not come back");
		m_Game.Frames(5);
	}

	private void PressYes()
	{
		// Yes goes to the first tips box found, then two frames let the choice take effect.
		Object.FindObjectOfType<TipsBoxControl>().gameObject.SendMessage("OnClickYes");
		m_Game.Frames(2);
	}

	/// <summary>
	/// The server puts the player in the live room as audience, watching Ann dance.
	/// </summary>
	private void EnterLiveRoom(uint nRoomID, RoleRoomType eSelf = RoleRoomType.Audience)
	{
		m_Game.Reply(new GameMsg_S2C_CreateLiveRoomSuc().getMsgType(), w =>
		{
			w.PutUInt(nRoomID); w.PutString("Stage"); w.PutByte((byte)CreateRoomType.Personal); w.PutByte(0); w.PutByte(1); w.PutShort(1);
			w.PutByte((byte)SongMode.Rhythm); w.PutByte(1); w.PutBool(true); w.PutBool(false); w.PutByte((byte)eSelf);
			// Ann is always at dancer position 0; when the player joins as a dancer the count
			// becomes 2 and the player takes position 1.
			w.PutUShort((ushort)(eSelf == RoleRoomType.Dancer ? 2 : 1));
			PutRoomPlayer(w, OtherID, "Ann", RoleRoomType.Dancer, 0);
			if (eSelf == RoleRoomType.Dancer)
			{
				PutRoomPlayer(w, GameFixture.RoleID, "Tess", RoleRoomType.Dancer, 1);
			}
			w.PutUShort(0);
			w.PutBool(false);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_LiveRoom), 600));
	}

	private LiveRoomVoteUI_Ctrl OpenVote()
	{
		// Opens the vote window for the dancer at position 0, who is Ann in every room made by
		// EnterLiveRoom.
		LiveRoomUI_Ctrl.roomcontrol.OnVotePlayer(RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 0));
		return LiveRoomUI_Ctrl.roomcontrol.GetComponentInChildren<LiveRoomVoteUI_Ctrl>();
	}

	private void LeaveLiveRoom()
	{
		int nFrom = Count;
		LiveRoomUI_Ctrl.roomcontrol.gameObject.SendMessage("OnClickBackBtn");
		PressYes();
		// The quit request asks to go back to the live lobby; the reply does the same and resets
		// RoomData.RoomID to 0.
		Assert.Equal((byte)RoomQuitTo.LiveLobby, m_Game.WaitRequest(new GameMsg_C2S_QuitLiveRoom().getMsgType(), nFrom).Reader().GetByte());
		m_Game.Reply(new GameMsg_S2C_QuitLiveRoomSuc().getMsgType(), w =>
		{
			w.PutUInt(GameFixture.RoleID); w.PutByte((byte)RoomQuitType.Active); w.PutByte((byte)RoomQuitTo.LiveLobby);
			w.PutUInt(0); w.PutByte((byte)RoleRoomType.Audience); w.PutByte(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_LiveLobby), 600));
		Assert.Equal(0u, RoomData.RoomID);
		UIMgr.GetUIWnd(UIFlag.UI_LiveLobby).gameObject.SendMessage("OnClickBack");
		BackToWorld();
	}

	private static void PutRoomPlayer(NetWriteBuffer w, uint nRoleID, string strName, RoleRoomType type, byte nPos)
	{
		// The player record written in the decoder's order: id, name, a flag, room role, position,
		// Wait state, no team color, and zeroed remaining fields.
		w.PutUInt(nRoleID); w.PutString(strName); w.PutBool(false); w.PutByte((byte)type); w.PutByte(nPos);
		w.PutByte((byte)RoleRoomState.Wait); w.PutByte((byte)RoomTeamColor.NONE); w.PutByte(0); w.PutByte(0);
		w.PutString(""); w.PutByte(0); w.PutUShort(0); w.PutUShort(0); w.PutBool(false); w.PutUShort(0);
		w.PutFixLenBytes(new byte[] { 0, 0 }); w.PutFixLenBytes(new byte[] { 0, 0 });
	}

	private static void PutAmusementPlayer(NetWriteBuffer w, uint nRoleID, string strName, bool bHost, byte nSex)
	{
		// The amusement player record: the bHost flag and sex come right after the name; the four
		// floats and the other fields are zeroed.
		w.PutUInt(nRoleID); w.PutString(strName); w.PutBool(bHost); w.PutByte(nSex); w.PutByte(1); w.PutByte(0); w.PutString("");
		w.PutUShort(0); w.PutUShort(0); w.PutBool(false); w.PutUShort(0); w.PutByte(0);
		w.PutFloat(0f); w.PutFloat(0f); w.PutFloat(0f); w.PutFloat(0f);
		w.PutFixLenBytes(new byte[] { 0, 0 }); w.PutFixLenBytes(new byte[] { 0, 0 });
	}

	private static void PutEncounterPlayer(NetWriteBuffer w, uint nRoleID, string strName, byte nSex, bool bHost)
	{
		// The encounter player record, with sex right after the name and the bHost flag further
		// on.
		w.PutUInt(nRoleID); w.PutString(strName); w.PutByte(nSex); w.PutByte(1); w.PutString(""); w.PutByte(0); w.PutUShort(0); w.PutUShort(0);
		w.PutBool(bHost); w.PutByte(0); w.PutBool(false); w.PutUShort(0); w.PutByte(0);
		w.PutFixLenBytes(new byte[] { 0, 0 }); w.PutFixLenBytes(new byte[] { 0, 0 });
	}

	/// <summary>
	/// One prop in the bag's first props slot; type 0 empties the slot.
	/// </summary>
	internal static void PutItem(NetWriteBuffer w, ushort nType, ushort nCount)
	{
		// The column and slot 5 are written first; only a non-zero type adds a second block with
		// the count and -1, so PutItem(w, 0, 0) writes just three ushorts.
		ushort nColumn = (ushort)Item_Column.ItemBagColumn_Expandable;
		w.PutUShort(nColumn); w.PutUShort(5); w.PutUShort(nType);
		if (nType != 0)
		{
			w.PutUShort(nColumn); w.PutUShort(5); w.PutUShort(nCount); w.PutInt(-1);
		}
	}
	#endregion
}
