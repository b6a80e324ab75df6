using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;
using static RoomDriver;

/// <summary>
/// Lobby, rooms and the dance matches, driven from the world through the lobby and room windows
/// and the server's room replies.
/// </summary>
[Collection("Game")]
public class RoomMatchTests
{
	private readonly GameFixture m_Game;
	private readonly RoomDriver m_Room;

	public RoomMatchTests(GameFixture game)
	{
		m_Game = game;
		// The driver shares this fixture, so its replies and waits act on the same running client
		// and server log.
		m_Room = new RoomDriver(game);
	}

	[Fact]
	public void LobbyListsTheRoomsOfTheFirstPage()
	{
		// Counted before the lobby opens, so the enter-lobby request is found whether opening or
		// the refresh below sent it.
		int nFrom = m_Game.Server.Requests.Count;
		// The client's console output while the lobby opens is captured and checked for
		// "Exception". Console.Out is restored before the assertion.
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		Console.SetOut(log);
		LobbyUI_Ctrl lobby = OpenLobby();
		Console.SetOut(console);
		Assert.DoesNotContain("Exception", log.ToString());
		// A lobby held from an earlier test shows its page without asking; its refresh asks again.
		lobby.gameObject.SendMessage("OnRefreshClick", lobby.gameObject);
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_EnterLobby().getMsgType(), nFrom));
		// The room-list request carries a bool and two bytes. ReplyRooms checks the second byte as
		// the page, so page 0 is asked here.
		NetReadBuffer list = m_Game.WaitRequest(new GameMsg_C2S_GetRoomList().getMsgType(), nFrom).Reader();
		Assert.True(list.GetBool());
		Assert.Equal(0, list.GetByte());
		Assert.Equal(0, list.GetByte());

		// The header is page, room total, and the count of briefs that follow. A total of 3 gives
		// the "1/1" label below, while ReplyRooms' total of 7 gives "1/2".
		m_Game.Reply(new GameMsg_S2C_GetRoomListRes().getMsgType(), w =>
		{
			w.PutUShort(0);
			w.PutUShort(3);
			w.PutUShort(3);
			// Room 12 has a password, mode byte 4 and two seated players with sex bytes 1 and 2.
			// The assertions below expect that mode byte to read "Rhythm".
			PutBrief(w, 12, "Night Owls", true, 4, 1, 2);
			PutBrief(w, 15, "Sunny", false, 1, 2);
			PutBrief(w, 16, "Duo", false, 4, 1, 1);
		});
		// Inactive items are left out, so only rows filled by this reply are compared.
		LobbyUI_DRoomItem[] rooms = lobby.GetComponentsInChildren<LobbyUI_DRoomItem>().Where(r => r.gameObject.activeSelf).ToArray();
		// Ids show as three digits, so 12 reads "012".
		Assert.Equal(new[] { "012", "015", "016" }, rooms.Select(r => Label(r, "m_RoomID")).ToArray());
		Assert.Equal("Rhythm", Label(rooms[0], "m_RoomMode"));
		// The two seated sexes give the first two sprites, and the remaining two of the four slots
		// show the same empty sprite.
		Assert.Equal(new[] { "dating_nan", "dating_nv", "dating_huiren", "dating_huiren" }, Field<UISprite[]>(rooms[0], "m_RoomPlayer").Select(s => s.spriteName).ToArray());
		Assert.Equal("1/1", Label(lobby, "m_PageLabel"));
		LeaveLobby(lobby);
	}

	[Fact]
	public void DraggingTheLobbyListTurnsItsPages()
	{
		LobbyUI_Ctrl lobby = OpenLobby();
		UIOverlappedGrid grid = Field<UIOverlappedGrid>(lobby, "m_RoomList/m_RoomGrid");
		// A lobby held from an earlier test asks for its page again through its refresh.
		int nFrom = m_Game.Server.Requests.Count;
		lobby.gameObject.SendMessage("OnRefreshClick", lobby.gameObject);
		// Six rooms on page 0 out of a total of 7 make two pages.
		ReplyRooms(nFrom, 0, 1, 2, 3, 4, 5, 6);
		Assert.Equal("1/2", Label(lobby, "m_PageLabel"));

		nFrom = m_Game.Server.Requests.Count;
		// A leftward drag asks for the next page, which ReplyRooms checks is page 1.
		Drag(grid, -100f);
		ReplyRooms(nFrom, 1, 7);
		Assert.Equal(new[] { "007" }, lobby.GetComponentsInChildren<LobbyUI_DRoomItem>().Where(r => r.gameObject.activeSelf).Select(r => Label(r, "m_RoomID")).ToArray());
		Assert.Equal("2/2", Label(lobby, "m_PageLabel"));
		// The last page turns no further; a drag to the right goes back to the first.
		nFrom = m_Game.Server.Requests.Count;
		Drag(grid, -100f);
		Drag(grid, 100f);
		ReplyRooms(nFrom, 0, 1, 2, 3, 4, 5, 6);
		Assert.Equal("1/2", Label(lobby, "m_PageLabel"));
		LeaveLobby(lobby);
	}

	[Fact]
	public void CreatingARoomPutsThePlayerInTheRoomAsHost()
	{
		LobbyUI_Ctrl lobby = OpenLobby();
		lobby.gameObject.SendMessage("OnCreateBtnClick", lobby.gameObject);
		LobbyUI_DCreateRoom create = lobby.transform.Find("m_CreateRoomUI").GetComponentInChildren<LobbyUI_DCreateRoom>();
		create.transform.Find("m_RoomName").GetComponentInChildren<UIInput>().text = "Tess room";
		create.transform.Find("m_RoomPwd").GetComponentInChildren<UIInput>().text = "123";
		int nFrom = m_Game.Server.Requests.Count;
		create.gameObject.SendMessage("OnConfirmClick", create.gameObject);

		// The create request carries name, then password, each as a prefixed string, then the room
		// type.
		NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_CreateRoom().getMsgType(), nFrom).Reader();
		Assert.Equal("Tess room", req.GetPerfixString());
		Assert.Equal("123", req.GetPerfixString());
		Assert.Equal((byte)CreateRoomType.Normal, req.GetByte());
		// The reply lists Tess as host dancer and Ann, so two dancers are expected.
		m_Room.EnterRoom(501, "Tess room");
		Assert.Equal(501u, RoomData.RoomID);
		Assert.True(RoomData.IsHost);
		Assert.Equal(RoleRoomType.Dancer, RoomData.SelfRoomType);
		Assert.Equal(2, RoomData.DancerCount());
		// Passing true also checks that the quit request names the world.
		m_Room.LeaveRoom(true);
	}

	[Fact]
	public void ARoomFoundByItsNumberIsEnteredWithTheTypedPassword()
	{
		LobbyUI_Ctrl lobby = OpenLobby();
		lobby.gameObject.SendMessage("OnFindRoomBtnClick", lobby.gameObject);
		LobbyUI_DFindRoom find = Field<LobbyUI_DFindRoom>(lobby, "m_FindRoomUI");
		find.GetComponentInChildren<UIInput>().text = "512";
		int nFrom = m_Game.Server.Requests.Count;
		find.gameObject.SendMessage("OnIdFindClickEvent");
		// A lookup by number sends the id with a false flag and no password.
		NetReadBuffer tryEnter = m_Game.WaitRequest(new GameMsg_C2S_TryEnterRoom().getMsgType(), nFrom).Reader();
		Assert.Equal(512u, tryEnter.GetUInt());
		Assert.False(tryEnter.GetBool());

		// The server demands a password for 512, which opens the password window.
		m_Game.Reply(new GameMsg_S2C_RoomRequriePwd().getMsgType(), w => w.PutUInt(512));
		LobbyUI_DRoomPwd pwd = Field<LobbyUI_DRoomPwd>(lobby, "m_RoomPwdUI");
		pwd.GetComponentInChildren<UIInput>().text = "777";
		pwd.gameObject.SendMessage("OnConfirmClick", pwd.gameObject);
		// Still searched from the same nFrom, because the message type differs from the lookup.
		NetReadBuffer enter = m_Game.WaitRequest(new GameMsg_C2S_EnterRoom().getMsgType(), nFrom).Reader();
		Assert.Equal(512u, enter.GetUInt());
		Assert.False(enter.GetBool());
		Assert.Equal("777", enter.GetPerfixString());
		m_Room.EnterRoom(512, "Locked");
		Assert.Equal(512u, RoomData.RoomID);
		m_Room.LeaveRoom(true);
	}

	[Fact]
	public void HostKicksADancerAndTheRoomDropsIt()
	{
		RoomUI_Control room = m_Room.EnterRoom(502, "Kick");
		// Position 1 holds Ann, and tapping her opens the host's action panel.
		Tap(Field<RoomUI_PlayerPosition[]>(room, "m_PlayerPos")[1]);
		RoomUI_PlayerAction act = room.GetComponentInChildren<RoomUI_PlayerAction>();
		Assert.True(act.gameObject.activeSelf);
		int nFrom = m_Game.Server.Requests.Count;
		act.gameObject.SendMessage("OnKickBtnClick");
		NetReadBuffer kick = m_Game.WaitRequest(new GameMsg_C2S_KickPlayer().getMsgType(), nFrom).Reader();
		Assert.Equal((byte)RoleRoomType.Dancer, kick.GetByte());
		// The kick names the dancer type and position 1.
		Assert.Equal(1, kick.GetByte());

		// Dropping dancer 1 leaves only Tess, so the count falls from 2 to 1.
		m_Game.Reply(new GameMsg_S2C_QuitPlayer().getMsgType(), w =>
		{
			w.PutByte((byte)RoleRoomType.Dancer);
			w.PutByte(1);
			w.PutByte(0);
			w.PutByte(0);
			w.PutByte(0);
			w.PutString("");
		});
		Assert.Equal(1, RoomData.DancerCount());
		Assert.Null(RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1));
		m_Room.LeaveRoom(true);
	}

	[Fact]
	public void InvitingAFriendSendsTheChosenIds()
	{
		RoomUI_Control room = m_Room.EnterRoom(503, "Invite");
		int nFrom = m_Game.Server.Requests.Count;
		room.GetComponentInChildren<RoomUI_StartAreaControl>().gameObject.SendMessage("OnClickInviteBtn");
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetInviteeList().getMsgType(), nFrom));
		// The invitee list names role ids 31 and 32.
		m_Game.Reply(new GameMsg_S2C_GetInviteeListSuc().getMsgType(), w =>
		{
			w.PutUShort(2);
			foreach (uint nRoleID in new uint[] { 31, 32 })
			{
				w.PutUInt(nRoleID);
				w.PutString("Guest" + nRoleID);
				w.PutByte(5);
				w.PutByte((byte)Sex_Type.Male);
				w.PutBool(false);
				w.PutUShort(0);
			}
		});
		RoomUI_Invite panel = room.GetComponentInChildren<RoomUI_Invite>();
		panel.gameObject.SendMessage("OnClickRandom", true);
		// Every row of the random tab is ticked, which chooses both players.
		foreach (RoomUI_InviteItems row in panel.GetComponentsInChildren<RoomUI_InviteItems>())
		{
			Field<UIMultiCheckbox>(row, "m_ChooseRadio").gameObject.SendMessage("OnClick");
		}
		// A look at the friend tab leaves the ticked lobby players chosen.
		panel.gameObject.SendMessage("OnClickFriend", true);
		panel.gameObject.SendMessage("OnClickRandom", true);
		panel.gameObject.SendMessage("OnClickInviteTick");
		NetReadBuffer invite = m_Game.WaitRequest(new GameMsg_C2S_InvitePlayer().getMsgType(), nFrom).Reader();
		// The invite carries a byte 1, then the count, then the ids in the order the list gave
		// them.
		Assert.Equal(1, invite.GetByte());
		Assert.Equal(2, invite.GetUShort());
		Assert.Equal(31u, invite.GetUInt());
		Assert.Equal(32u, invite.GetUInt());

		// A failure reply's text lands as the last tip shown.
		m_Game.Reply(new GameMsg_S2C_InvitePlayerFail().getMsgType(), w => w.PutString("Room_InviteOffline"));
		Assert.Equal("Room_InviteOffline", TipsBoxControl.LastTips);
		m_Room.LeaveRoom(true);
	}

	[Fact]
	public void HostPicksATeamAndTheRoomTurnsToTeamMode()
	{
		RoomUI_Control room = m_Room.EnterRoom(504, "Teams");
		RoomUI_TeamSelect team = room.GetComponentInChildren<RoomUI_TeamSelect>();
		int nFrom = m_Game.Server.Requests.Count;
		team.gameObject.SendMessage("OnSelectRed");
		// Picking red while in single mode asks to switch to team mode with red as the player's
		// side.
		NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_SwitchRoomTeamMode().getMsgType(), nFrom).Reader();
		Assert.Equal((byte)RoomDanceMode.TEAM, req.GetByte());
		Assert.Equal((byte)RoomTeamColor.RED, req.GetByte());

		// Both replies are needed: one sets the room's mode, the other the player's colour.
		m_Game.Reply(new GameMsg_S2C_SwitchRoomTeamModeSuc().getMsgType(), w => w.PutByte((byte)RoomDanceMode.TEAM));
		m_Game.Reply(new GameMsg_S2C_JoinRoomTeamSuc().getMsgType(), w => w.PutByte((byte)RoomTeamColor.RED));
		Assert.Equal(RoomDanceMode.TEAM, RoomData.DanceMode);
		Assert.Equal(RoomTeamColor.RED, RoomData.Me.TeamColor);
		m_Room.LeaveRoom(true);
	}

	[Fact]
	public void ChoosingAnotherSongChangesTheRoomMusic()
	{
		RoomUI_Control room = m_Room.EnterRoom(505, "Music");
		room.gameObject.SendMessage("OnClickSetBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_MusicChoose)));
		MusicChooseUI_Control choose = (MusicChooseUI_Control)UIMgr.GetUIWnd(UIFlag.UI_MusicChoose);
		// Two frames let the music window build its lists before they are searched.
		m_Game.Frames(2);
		// The room's stage and mode, docked in their lists, are taken as the player taps them; the songs follow.
		Tap(choose.GetComponentsInChildren<MusicChooseUI_SceneItem>().Single(s => s.SceneID == 1));
		Tap(choose.GetComponentsInChildren<MusicChooseUI_ModeItem>().Single(m => m.Mode == SongMode.Rhythm));
		m_Game.Frames(2);
		Assert.Contains("First Step", choose.GetComponentsInChildren<MusicChooseUI_SongItem>().Select(i => i.Song));

		// Scene 2 and mode Osu reload the song list that holds "Night Lights".
		Tap(choose.GetComponentsInChildren<MusicChooseUI_SceneItem>().Single(s => s.SceneID == 2));
		Tap(choose.GetComponentsInChildren<MusicChooseUI_ModeItem>().Single(m => m.Mode == SongMode.Osu));
		m_Game.Frames(2);
		Tap(choose.GetComponentsInChildren<MusicChooseUI_SongItem>().Single(i => i.Song == "Night Lights"));
		int nFrom = m_Game.Server.Requests.Count;
		choose.gameObject.SendMessage("OnClickConfirmBtn");
		NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_ChangeMusicInfo().getMsgType(), nFrom).Reader();
		// The request carries the scene, the song id as a short, the mode and the level.
		Assert.Equal(2, req.GetByte());
		Assert.Equal(2, req.GetShort());
		Assert.Equal((byte)SongMode.Osu, req.GetByte());
		Assert.Equal((byte)SongLevel.Easy, req.GetByte());

		m_Game.Reply(new GameMsg_S2C_ChangeMusicInfoSuc().getMsgType(), w =>
		{
			w.PutByte(2);
			w.PutShort(2);
			w.PutByte((byte)SongMode.Osu);
			w.PutByte((byte)SongLevel.Easy);
		});
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_MusicChoose));
		Assert.Equal(2, RoomData.ChoosedSongID);
		Assert.Equal(SongMode.Osu, RoomData.ChoosedSongMode);
		// The song name comes from the song id once the reply is taken in.
		Assert.Equal("Night Lights", RoomData.ChoosedSongName);
		m_Room.LeaveRoom(true);
	}

	/// <summary>
	/// The player watches the match as audience: the server prepares and starts it, Ann dancing in
	/// her stage style, and its end closes the match and shows the score.
	/// </summary>
	[Fact]
	public void RhythmMatchPreparedAndStartedByTheServerEndsOnTheScoreWindow()
	{
		// As audience, Ann at position 1 is the room's only dancer.
		m_Room.EnterRoom(506, "Dance", SongMode.Rhythm, RoleRoomType.Audience);
		int nFrom = m_Game.Server.Requests.Count;
		// The stage text sets the dance time read back below, and its single Round line gives one
		// round.
		m_Room.Prepare(SongMode.Rhythm, "RoundTime 0.5\nOffset 1\nDanceTime 1.5\nMatchTime 2\nRound 1 0 0 0\n");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Rhythm)));
		// The start reply is held back until the client sends this request, the same wait
		// RoomDriver.StartMatch uses.
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == 5184 && r.m_Body[0] == 100)));
		CRhythmMatch match = UIMgr.GetUIWnd(UIFlag.UI_Rhythm).GetComponent<CRhythmMatch>();
		Assert.Equal(1.5f, match.StageInfo.mDanceTime);
		Assert.Single(match.StageDatail.RoundInfoList);
		Assert.False(match.IsDancer);
		// The empty start reply opens the match.
		m_Game.Reply(5141, w => { });
		Assert.True(match.IsStart && match.MatchOpen);

		m_Game.Reply(5144, w =>
		{
			// Places come per dancer position, so Ann at 1 gets place 1.
			w.PutFixLenBytes(new byte[] { 2, 1 });
			w.PutFixLenBytes(new byte[] { 3, 5 });
			// The first two lists hold two four-byte values each, written here as four ushorts,
			// and the rest hold two ushorts. The 900 at i = 0 and j = 2 opens the second mark,
			// which is read back as Ann's.
			foreach (int i in Enumerable.Range(0, 8))
			{
				w.PutUShort(2);
				foreach (int j in Enumerable.Range(0, i < 2 ? 4 : 2))
				{
					w.PutUShort((ushort)(i == 0 && j == 2 ? 900 : 0));
				}
			}
			w.PutUShort(0);
			w.PutUShort(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Score)));
		Assert.Equal(1, RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1).MarkInfo.Place);
		Assert.Equal(900u, RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1).MarkInfo.Mark);
		Assert.Equal(PlayerStyleType.Stage, RoomData.GetRoomPlayerByPos(1).CurrentStyle);
		m_Room.LeaveScore(true);
	}

	[Fact]
	public void ScoringGivesEachRankItsMarkAndMissOrBadBreaksTheCombo()
	{
		// A fresh result is initialised before ranks are added.
		COsuResult result = new COsuResult();
		result.InitOsuResult();
		foreach (BeatResultRank rank in new[] { BeatResultRank.Perfect, BeatResultRank.Cool, BeatResultRank.Good, BeatResultRank.Bad })
		{
			result.AddRank(rank);
		}
		// Perfect, Cool, Good and Bad add 300, 200, 100 and 50 for 650, and the closing Bad leaves
		// the combo at 0.
		Assert.Equal(300 + 200 + 100 + 50, result.LatestRoundMark.Value);
		Assert.Equal(0, result.ComboCount.Value);
		result.AddRank(BeatResultRank.Perfect);
		result.AddRank(BeatResultRank.Miss);
		// Miss scores nothing and breaks the combo the Perfect started.
		Assert.Equal(0, result.LatestBeatMark.Value);
		Assert.Equal(0, result.ComboCount.Value);
		// Every rank added is kept for the round, six in all.
		Assert.Equal(6, result.LatestRoundRank.Count);
	}

	[Theory]
	[InlineData(4, ContinuousBeatBonus.None)]
	[InlineData(5, ContinuousBeatBonus.Lv1)]
	[InlineData(29, ContinuousBeatBonus.Lv2)]
	[InlineData(30, ContinuousBeatBonus.Lv3)]
	[InlineData(79, ContinuousBeatBonus.Lv4)]
	[InlineData(80, ContinuousBeatBonus.Lv5)]
	public void ComboBonusRisesAtFiveTenThirtyFiftyAndEighty(int nCombo, ContinuousBeatBonus bonus)
	{
		// The pairs of counts 4 and 5, 29 and 30, and 79 and 80 each sit on either side of a rise
		// in the bonus.
		Assert.Equal(bonus, CRhythmMatch.CalcComboBonus_RhythmMode(nCombo));
	}

	#region helpers
	/// <summary>
	/// Opens the lobby from the world's button.
	/// </summary>
	private LobbyUI_Ctrl OpenLobby()
	{
		// The world window must be showing, as each test leaves it.
		UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("ClickLobbyBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Lobby)));
		return (LobbyUI_Ctrl)UIMgr.GetUIWnd(UIFlag.UI_Lobby);
	}

	/// <summary>
	/// The server is asked for page nPage of the rooms and answers with the given rooms of seven.
	/// </summary>
	private void ReplyRooms(int nFrom, byte nPage, params uint[] roomIDs)
	{
		NetReadBuffer list = m_Game.WaitRequest(new GameMsg_C2S_GetRoomList().getMsgType(), nFrom).Reader();
		// The bool and first byte are skipped, and only the page is checked.
		list.GetBool();
		list.GetByte();
		Assert.Equal(nPage, list.GetByte());
		m_Game.Reply(new GameMsg_S2C_GetRoomListRes().getMsgType(), w =>
		{
			w.PutUShort(nPage);
			w.PutUShort(7);
			w.PutUShort((ushort)roomIDs.Length);
			foreach (uint nRoomID in roomIDs)
			{
				// Each room has no password, mode 1 and one seated player.
				PutBrief(w, nRoomID, "Room", false, 1, 1);
			}
		});
	}

	/// <summary>
	/// The click a player's tap sends to the item.
	/// </summary>
	private static void Tap(Component item)
	{
		item.gameObject.SendMessage("OnClick");
	}

	private void LeaveLobby(LobbyUI_Ctrl lobby)
	{
		// The back button returns to the world window, the state the next test starts from.
		lobby.gameObject.SendMessage("OnBackBtnClick", lobby.gameObject);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	/// <summary>
	/// Writes one room brief: id, name, password flag, two false flags, mode, a zero byte, a 4,
	/// then one sex byte per seated player.
	/// </summary>
	private static void PutBrief(NetWriteBuffer w, uint nRoomID, string strName, bool bHasPwd, byte nMode, params byte[] sexes)
	{
		w.PutUInt(nRoomID);
		w.PutString(strName);
		w.PutBool(bHasPwd);
		w.PutBool(false);
		w.PutBool(false);
		w.PutByte(nMode);
		w.PutByte(0);
		w.PutByte(4);
		w.PutFixLenBytes(sexes);
	}
	#endregion
}
