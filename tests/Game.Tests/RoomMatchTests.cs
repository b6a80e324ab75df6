using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// Lobby, rooms and the dance matches, driven from the world through the lobby and room windows
/// and the server's room replies.
/// </summary>
[Collection("Game")]
public class RoomMatchTests
{
	private const uint OtherID = 21;

	private readonly GameFixture m_Game;

	public RoomMatchTests(GameFixture game)
	{
		m_Game = game;
	}

	[Fact]
	public void LobbyListsTheRoomsOfTheFirstPage()
	{
		int nFrom = m_Game.Server.Requests.Count;
		LobbyUI_Ctrl lobby = OpenLobby();
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_EnterLobby().getMsgType(), nFrom));
		NetReadBuffer list = m_Game.WaitRequest(new GameMsg_C2S_GetRoomList().getMsgType(), nFrom).Reader();
		Assert.True(list.GetBool());
		Assert.Equal(0, list.GetByte());
		Assert.Equal(0, list.GetByte());

		m_Game.Reply(new GameMsg_S2C_GetRoomListRes().getMsgType(), w =>
		{
			w.PutUShort(0);
			w.PutUShort(2);
			w.PutUShort(2);
			PutBrief(w, 12, "Night Owls", true, 4);
			PutBrief(w, 15, "Sunny", false, 1);
		});
		LobbyUI_DRoomItem[] rooms = lobby.GetComponentsInChildren<LobbyUI_DRoomItem>().Where(r => r.gameObject.activeSelf).ToArray();
		Assert.Equal(2, rooms.Length);
		Assert.Equal(new[] { "012", "015" }, rooms.Select(r => Label(r, "m_RoomID")).ToArray());
		Assert.Equal("Rhythm", Label(rooms[0], "m_RoomMode"));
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

		NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_CreateRoom().getMsgType(), nFrom).Reader();
		Assert.Equal("Tess room", req.GetPerfixString());
		Assert.Equal("123", req.GetPerfixString());
		Assert.Equal((byte)CreateRoomType.Normal, req.GetByte());
		EnterRoom(501, "Tess room", false);
		Assert.Equal(501u, RoomData.RoomID);
		Assert.True(RoomData.IsHost);
		Assert.Equal(RoleRoomType.Dancer, RoomData.SelfRoomType);
		Assert.Equal(2, RoomData.DancerCount());
		LeaveRoom();
	}

	[Fact]
	public void FindingARoomByIdAsksToEnterItAndShowsWhyEntryFailed()
	{
		LobbyUI_Ctrl lobby = OpenLobby();
		int nFrom = m_Game.Server.Requests.Count;
		lobby.gameObject.SendMessage("OnFindRoomById", 512u);
		NetReadBuffer tryEnter = m_Game.WaitRequest(new GameMsg_C2S_TryEnterRoom().getMsgType(), nFrom).Reader();
		Assert.Equal(512u, tryEnter.GetUInt());
		Assert.False(tryEnter.GetBool());

		m_Game.Reply(new GameMsg_S2C_EnterRoomFail().getMsgType(), w => w.PutString("Room_Full"));
		Assert.Equal("Room_Full", TipsBoxControl.LastTips);
		LeaveLobby(lobby);
	}

	[Fact]
	public void HostKicksADancerAndTheRoomDropsIt()
	{
		RoomUI_Control room = EnterRoom(502, "Kick", false);
		RoomUI_PlayerAction act = room.GetComponentInChildren<RoomUI_PlayerAction>();
		act.ClickPlayer(RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1), RoomData.IsHost);
		int nFrom = m_Game.Server.Requests.Count;
		act.gameObject.SendMessage("OnKickBtnClick");
		NetReadBuffer kick = m_Game.WaitRequest(new GameMsg_C2S_KickPlayer().getMsgType(), nFrom).Reader();
		Assert.Equal((byte)RoleRoomType.Dancer, kick.GetByte());
		Assert.Equal(1, kick.GetByte());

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
		LeaveRoom();
	}

	[Fact]
	public void InvitingAFriendSendsTheChosenIds()
	{
		RoomUI_Control room = EnterRoom(503, "Invite", false);
		int nFrom = m_Game.Server.Requests.Count;
		room.GetComponentInChildren<RoomUI_StartAreaControl>().gameObject.SendMessage("OnClickInviteBtn");
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_GetInviteeList().getMsgType(), nFrom));
		room.gameObject.SendMessage("RequestInvite", new object[] { new System.Collections.Generic.List<uint> { 31, 32 }, (byte)1 });
		NetReadBuffer invite = m_Game.WaitRequest(new GameMsg_C2S_InvitePlayer().getMsgType(), nFrom).Reader();
		Assert.Equal(1, invite.GetByte());
		Assert.Equal(2, invite.GetUShort());
		Assert.Equal(31u, invite.GetUInt());
		Assert.Equal(32u, invite.GetUInt());

		m_Game.Reply(new GameMsg_S2C_InvitePlayerFail().getMsgType(), w => w.PutString("Room_InviteOffline"));
		Assert.Equal("Room_InviteOffline", TipsBoxControl.LastTips);
		LeaveRoom();
	}

	[Fact]
	public void HostPicksATeamAndTheRoomTurnsToTeamMode()
	{
		RoomUI_Control room = EnterRoom(504, "Teams", false);
		RoomUI_TeamSelect team = room.GetComponentInChildren<RoomUI_TeamSelect>();
		int nFrom = m_Game.Server.Requests.Count;
		team.gameObject.SendMessage("OnSelectRed");
		NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_SwitchRoomTeamMode().getMsgType(), nFrom).Reader();
		Assert.Equal((byte)RoomDanceMode.TEAM, req.GetByte());
		Assert.Equal((byte)RoomTeamColor.RED, req.GetByte());

		m_Game.Reply(new GameMsg_S2C_SwitchRoomTeamModeSuc().getMsgType(), w => w.PutByte((byte)RoomDanceMode.TEAM));
		m_Game.Reply(new GameMsg_S2C_JoinRoomTeamSuc().getMsgType(), w => w.PutByte((byte)RoomTeamColor.RED));
		Assert.Equal(RoomDanceMode.TEAM, RoomData.DanceMode);
		Assert.Equal(RoomTeamColor.RED, RoomData.Me.TeamColor);
		LeaveRoom();
	}

	[Fact]
	public void ChoosingAnotherSongChangesTheRoomMusic()
	{
		EnterRoom(505, "Music", false);
		MusicChooseUI_Control choose = m_Game.Show<MusicChooseUI_Control>(UIFlag.UI_MusicChoose);
		m_Game.Frames(5);
		choose.mTempSong = 2;
		int nFrom = m_Game.Server.Requests.Count;
		choose.gameObject.SendMessage("OnClickConfirmBtn");
		NetReadBuffer req = m_Game.WaitRequest(new GameMsg_C2S_ChangeMusicInfo().getMsgType(), nFrom).Reader();
		req.GetByte();
		Assert.Equal(2, req.GetShort());

		m_Game.Reply(new GameMsg_S2C_ChangeMusicInfoSuc().getMsgType(), w =>
		{
			w.PutByte(1);
			w.PutShort(2);
			w.PutByte((byte)SongMode.Osu);
			w.PutByte(2);
		});
		Assert.False(UIMgr.IsUIShowing(UIFlag.UI_MusicChoose));
		Assert.Equal(2, RoomData.ChoosedSongID);
		Assert.Equal(SongMode.Osu, RoomData.ChoosedSongMode);
		Assert.Equal("Night Lights", RoomData.ChoosedSongName);
		LeaveRoom();
	}

	/// <summary>
	/// The player watches the match as audience: the server prepares and starts it, and its end
	/// closes the match and shows the score. The dancers' timeline does not run here: the rhythm
	/// track's click effects are art of the match prefab (see the report).
	/// </summary>
	[Fact]
	public void RhythmMatchPreparedAndStartedByTheServerEndsOnTheScoreWindow()
	{
		EnterRoom(506, "Dance", false, RoleRoomType.Audience);
		int nFrom = m_Game.Server.Requests.Count;
		Prepare(SongMode.Rhythm, "RoundTime 0.5\nOffset 1\nDanceTime 1.5\nMatchTime 2\nRound 1 0 0 0\n");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Rhythm)));
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == 5184 && r.m_Body[0] == 100)));
		CRhythmMatch match = UIMgr.GetUIWnd(UIFlag.UI_Rhythm).GetComponent<CRhythmMatch>();
		Assert.Equal(1.5f, match.StageInfo.mDanceTime);
		Assert.Single(match.StageDatail.RoundInfoList);
		Assert.False(match.IsDancer);
		m_Game.Reply(5141, w => { });
		Assert.True(match.IsStart && match.MatchOpen);

		m_Game.Reply(5144, w =>
		{
			w.PutFixLenBytes(new byte[] { 2, 1 });
			w.PutFixLenBytes(new byte[] { 3, 5 });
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
		UIMgr.GetUIWnd(UIFlag.UI_Score).gameObject.SendMessage("OnBackClick", (GameObject)null);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Room)));
		Assert.False(RoomData.HasInMatch);
		LeaveRoom();
	}

	[Fact]
	public void ScoringGivesEachRankItsMarkAndMissOrBadBreaksTheCombo()
	{
		COsuResult result = new COsuResult();
		result.InitOsuResult();
		foreach (BeatResultRank rank in new[] { BeatResultRank.Perfect, BeatResultRank.Cool, BeatResultRank.Good, BeatResultRank.Bad })
		{
			result.AddRank(rank);
		}
		Assert.Equal(300 + 200 + 100 + 50, result.LatestRoundMark.Value);
		Assert.Equal(0, result.ComboCount.Value);
		result.AddRank(BeatResultRank.Perfect);
		result.AddRank(BeatResultRank.Miss);
		Assert.Equal(0, result.LatestBeatMark.Value);
		Assert.Equal(0, result.ComboCount.Value);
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
		Assert.Equal(bonus, CRhythmMatch.CalcComboBonus_RhythmMode(nCombo));
	}

	#region helpers
	private void Prepare(SongMode mode, string strStage)
	{
		m_Game.Reply(new GameMsg_S2C_PrepareRoom().getMsgType(), w =>
		{
			w.PutByte(1);
			w.PutShort(1);
			w.PutByte((byte)mode);
			w.PutByte(1);
			w.PutString("key");
			w.PutFixLenBytes(System.Text.Encoding.UTF8.GetBytes(strStage));
			w.PutUShort(0);
		});
	}


	/// <summary>
	/// Opens the lobby from the world's button. The room list's cell comes from the lobby prefab,
	/// which is absent here; its blank stand-in is given the cell component the prefab carries.
	/// </summary>
	private LobbyUI_Ctrl OpenLobby()
	{
		m_Game.PrepareCell<LobbyUI_DRoomUnit>(UIFlag.UI_Lobby);
		UIMgr.GetUIWnd(UIFlag.UI_World).gameObject.SendMessage("ClickLobbyBtn");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Lobby)));
		return (LobbyUI_Ctrl)UIMgr.GetUIWnd(UIFlag.UI_Lobby);
	}

	private void LeaveLobby(LobbyUI_Ctrl lobby)
	{
		lobby.gameObject.SendMessage("OnBackBtnClick", lobby.gameObject);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));
	}

	/// <summary>
	/// The server puts the player in a room as its host at dancer position 0, with a second dancer
	/// at position 1.
	/// </summary>
	private RoomUI_Control EnterRoom(uint nRoomID, string strName, bool bTeam, RoleRoomType selfType = RoleRoomType.Dancer)
	{
		m_Game.Reply(new GameMsg_S2C_CreateRoomSuc().getMsgType(), w =>
		{
			w.PutUInt(nRoomID);
			w.PutString(strName);
			w.PutString("");
			w.PutBool(false);
			w.PutByte((byte)CreateRoomType.Normal);
			w.PutByte(0);
			w.PutByte(1);
			w.PutShort(1);
			w.PutByte((byte)SongMode.Rhythm);
			w.PutByte(1);
			w.PutByte((byte)(bTeam ? RoomDanceMode.TEAM : RoomDanceMode.SINGLE));
			w.PutFixLenBytes(new byte[] { 1, 1, 1, 1 });
			w.PutFixLenBytes(new byte[] { 1, 1, 1, 1 });
			bool bDancer = selfType == RoleRoomType.Dancer;
			w.PutUShort((ushort)(bDancer ? 2 : 1));
			if (bDancer)
			{
				PutPlayer(w, GameFixture.RoleID, "Tess", RoleRoomType.Dancer, true, 0, RoleRoomState.Ready);
			}
			PutPlayer(w, OtherID, "Ann", RoleRoomType.Dancer, !bDancer, 1, RoleRoomState.Wait);
			w.PutUShort((ushort)(bDancer ? 0 : 1));
			if (!bDancer)
			{
				PutPlayer(w, GameFixture.RoleID, "Tess", RoleRoomType.Audience, false, 0, RoleRoomState.Wait);
			}
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Room)));
		return RoomUI_Control.roomcontrol;
	}

	private void LeaveRoom()
	{
		int nFrom = m_Game.Server.Requests.Count;
		if (UIMgr.IsUIShowing(UIFlag.UI_Room))
		{
			RoomUI_Control.roomcontrol.gameObject.SendMessage("ClickWorldBtn");
			Assert.Equal((byte)RoomQuitTo.World, m_Game.WaitRequest(new GameMsg_C2S_QuitRoom().getMsgType(), nFrom).Reader().GetByte());
		}
		m_Game.Reply(new GameMsg_S2C_QuitRoomSuc().getMsgType(), w =>
		{
			w.PutByte((byte)RoomQuitType.Active);
			w.PutByte((byte)RoomQuitTo.World);
			w.PutUInt(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));
		Assert.Equal(0u, RoomData.RoomID);
	}

	private static void PutPlayer(NetWriteBuffer w, uint nRoleID, string strName, RoleRoomType type, bool bHost, byte nPos, RoleRoomState state)
	{
		w.PutUInt(nRoleID);
		w.PutString(strName);
		w.PutBool(bHost);
		w.PutByte((byte)type);
		w.PutByte(nPos);
		w.PutByte((byte)state);
		w.PutByte((byte)RoomTeamColor.NONE);
		w.PutByte(0);
		w.PutByte(0);
		w.PutString("");
		w.PutByte(0);
		w.PutUShort(0);
		w.PutUShort(0);
		w.PutBool(false);
		w.PutUShort(0);
		w.PutFixLenBytes(new byte[] { 0, 0 });
		w.PutFixLenBytes(new byte[] { 0, 0 });
	}

	private static void PutBrief(NetWriteBuffer w, uint nRoomID, string strName, bool bHasPwd, byte nMode)
	{
		w.PutUInt(nRoomID);
		w.PutString(strName);
		w.PutBool(bHasPwd);
		w.PutBool(false);
		w.PutBool(false);
		w.PutByte(nMode);
		w.PutByte(0);
		w.PutByte(4);
		w.PutFixLenBytes(new byte[0]);
	}

	private static string Label(Component owner, string strField)
	{
		return Field<UILabel>(owner, strField).text;
	}
	#endregion
}
