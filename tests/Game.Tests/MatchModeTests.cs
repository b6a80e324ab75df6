using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The dance matches as a dancer: the server prepares and starts the match in a room, the
/// timeline runs against the song clock, presses are judged, and the end shows the results.
/// </summary>
[Collection("Game")]
public class MatchModeTests
{
	private const uint OtherID = 21;
	private const int ReportRoundMark = 5176;

	private readonly GameFixture m_Game;

	public MatchModeTests(GameFixture game)
	{
		m_Game = game;
	}

	/// <summary>
	/// Two rounds of one click each: the first pressed on its beat, the second let run past.
	/// </summary>
	[Fact]
	public void RhythmMatchJudgesPressesReportsRoundsAndEndsOnTheResults()
	{
		RhythmArt();
		EnterRoom(601, "Rhythm");
		int nFrom = m_Game.Server.Requests.Count;
		CRhythmMatch match = StartMatch(SongMode.Rhythm, UIFlag.UI_Rhythm, "RoundTime 0.5\nOffset 3\nKSpeed 0.25\nDanceTime 3\nMatchTime 5\nRound 1 0 0 0\nRound 1 0 0 0\n").GetComponent<CRhythmMatch>();
		Assert.True(match.IsDancer);
		PressRhythmAt(match, 3f);
		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)BeatResultRank.Perfect, 300u }, new object[] { round.GetByte(), round.GetByte(), round.GetUInt() });
		Assert.Equal(300u, RoomData.Me.MarkInfo.Mark);

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType())));
		NetReadBuffer miss = m_Game.Server.Requests.Skip(nFrom).Last(r => r.m_nMsgType == ReportRoundMark).Reader();
		miss.GetByte();
		Assert.Equal(new object[] { (byte)2, (byte)BeatResultRank.Miss, 0u }, new object[] { miss.GetByte(), miss.GetByte(), miss.GetUInt() });

		EndMatch(new uint[] { 300, 500 }, new byte[] { 2, 1 });
		MatchResultUI_Control score = (MatchResultUI_Control)UIMgr.GetUIWnd(UIFlag.UI_Score);
		MatchResultUI_Rank[] ranks = (MatchResultUI_Rank[])Field(score, "m_MatchRank");
		Assert.Equal(new[] { "Ann", "Tess" }, ranks.Take(2).Select(r => Label(r, "m_LabelName")).ToArray());
		Assert.Equal("300", Label(ranks[1], "m_LabelTotalPoint"));
		Assert.Equal("1", Label((Component)Field(score, "m_MatchDetail"), "m_MyPerfect"));
		LeaveScore();
	}

	/// <summary>
	/// The track runs 270 a second here: a tap on the beat is Perfect, 2 frames late (18) Cool,
	/// 4 frames early (36) Good, 6 late (54) Bad; a long ball held to its end keeps its press rank.
	/// Bad breaks the combo; each round reports its key ball's rank and mark.
	/// </summary>
	[Fact]
	public void RhythmPressesAreJudgedByTheirDistanceFromTheCheckPoint()
	{
		RhythmArt();
		EnterRoom(602, "Judge");
		int nFrom = m_Game.Server.Requests.Count;
		CRhythmMatch match = StartMatch(SongMode.Rhythm, UIFlag.UI_Rhythm, "RoundTime 0.5\nOffset 3\nKSpeed 0.25\nDanceTime 3\nMatchTime 7\n"
			+ "Round 1 0 0 0\nRound 1 0 0 0\nRound 1 0 0 0\nRound 1 0 0 0\nRound 5 0 9 0\n").GetComponent<CRhythmMatch>();
		float fFrame = EngineLoop.Step;
		PressRhythmAt(match, 3f);
		PressRhythmAt(match, 3.5f + 2 * fFrame);
		PressRhythmAt(match, 4f - 4 * fFrame);
		PressRhythmAt(match, 4.5f + 6 * fFrame);
		PressRhythmAt(match, 5f, false);
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Count(r => r.m_nMsgType == ReportRoundMark) == 5));
		Touch().SendMessage("OnPress", false);
		var rounds = m_Game.Server.Requests.Skip(nFrom).Where(r => r.m_nMsgType == ReportRoundMark).Select(r => r.Reader()).Select(r => new { Room = r.GetByte(), Round = r.GetByte(), Rank = r.GetByte(), Mark = r.GetUInt() }).ToArray();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, rounds.Select(r => (int)r.Round));
		Assert.Equal(new[] { BeatResultRank.Perfect, BeatResultRank.Cool, BeatResultRank.Good, BeatResultRank.Bad, BeatResultRank.Perfect }, rounds.Select(r => (BeatResultRank)r.Rank));
		Assert.Equal(new uint[] { 300, 200, 100, 50, 300 }, rounds.Select(r => r.Mark));
		Assert.Equal(950u, RoomData.Me.MarkInfo.Mark);
		Assert.Equal(1, ((RhythmCombo)Field(Field(match, "m_Animation"), "m_Combo")).ComboCount);

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType()), 600));
		EndMatch(new uint[] { 950, 500 }, new byte[] { 1, 2 });
		LeaveScore();
	}

	/// <summary>
	/// Two clicks in one round: the first tapped on its beat, the second left to time out. The
	/// round's end reports its mark, not all-combo (2), and every rank.
	/// </summary>
	[Fact]
	public void OsuMatchJudgesTapsOnTheRingAndReportsTheRound()
	{
		OsuArt();
		EnterRoom(603, "Osu");
		int nFrom = m_Game.Server.Requests.Count;
		COsuMatch match = StartMatch(SongMode.Osu, UIFlag.UI_Osu, "RoundTime 0.5\nOffset 2\nMatchTime 4\nClick 2 256 192\nClick 2.5 100 100\nRoundTag 3 1 1 0\n").GetComponent<COsuMatch>();
		Assert.True(m_Game.RunUntil(() => match.CurrentTime >= 2f - 0.005f));
		UIMgr.GetUIWnd(UIFlag.UI_Osu).GetComponentsInChildren<COsuClickMono>().Single(o => !o.IsEnd && o.Operator.BeginTime == 2f).gameObject.SendMessage("OnPress", true);
		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)2, 300u, (ushort)2, (byte)BeatResultRank.Perfect, (byte)BeatResultRank.Miss },
			new object[] { round.GetByte(), round.GetByte(), round.GetUInt(), round.GetUShort(), round.GetByte(), round.GetByte() });
		Assert.Equal(300u, RoomData.Me.MarkInfo.Mark);

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType())));
		EndMatch(new uint[] { 300, 500 }, new byte[] { 2, 1 });
		LeaveScore();
	}

	/// <summary>
	/// One round on the traditional time line (100 long, check line at 80): left unbeaten, it
	/// closes as a Miss with no mark, and the match still ends on the results.
	/// </summary>
	[Fact]
	public void TraditionalRoundLeftUnbeatenIsReportedAsAMiss()
	{
		TraditionalArt();
		EnterRoom(604, "Tradition");
		int nFrom = m_Game.Server.Requests.Count;
		CTranditionalMatch match = StartMatch(SongMode.Tradition, UIFlag.UI_Tranditional, "RoundTime 1\nOffset 2\nDanceTime 2\nMatchTime 5\nRound 1 1,2 3,4\n").GetComponent<CTranditionalMatch>();
		Assert.Single(((CTranditionalStageInfo)match.StageInfo).RoundInfoMap[1].BallList[1]);
		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)BeatResultRank.Miss, 0u }, new object[] { round.GetByte(), round.GetByte(), round.GetUInt() });
		Assert.True(match.CurrentTime >= 3.2f);

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType())));
		EndMatch(new uint[] { 0, 500 }, new byte[] { 2, 1 });
		LeaveScore();
	}

	[Theory]
	[InlineData(0.08f, BeatResultRank.Perfect)]
	[InlineData(0.14f, BeatResultRank.Cool)]
	[InlineData(0.2f, BeatResultRank.Good)]
	[InlineData(0.3f, BeatResultRank.Bad)]
	[InlineData(0.31f, BeatResultRank.Miss)]
	public void TraditionalBeatRankFollowsItsSecondsOffTheCheckLine(float fOffset, BeatResultRank rank)
	{
		Assert.Equal(rank, CTranditionalAnimation.CalcRank(fOffset));
	}

	#region helpers
	/// <summary>
	/// What the rhythm window's prefab carries: the click effects, one ball a ball type, a track
	/// 540 long and the touch area. The window is built from this prefab at every match.
	/// </summary>
	private void RhythmArt()
	{
		GameObject prefab = LoadPrefab(UIFlag.UI_Rhythm);
		RhythmAnimation anim = (RhythmAnimation)Field(prefab.GetComponent<CRhythmMatch>(), "m_Animation");
		if (((GameObject[])Field(anim, "m_ClickEffects")).Length > 0)
		{
			return;
		}
		SetField(anim, "m_ClickEffects", Enumerable.Range(0, 3).Select(i => anim.transform.Find("m_Effect" + i).gameObject).ToArray());
		SetField(anim, "m_BallPrefabs", Enumerable.Range(1, 8).Select(i =>
		{
			RhythmBall ball = anim.transform.Find("m_Ball" + i).gameObject.GetComponent<RhythmBall>();
			SetField(ball, "m_BallType", (RhythmBallType)i);
			return ball;
		}).ToArray());
		((Transform)Field(anim, "m_TrackBegin")).position = new Vector3(-540, 0, 0);
		RhythmTouch touch = prefab.transform.Find("m_Touch").gameObject.GetComponent<RhythmTouch>();
		UnityEngine.Object.DestroyImmediate(((RhythmAnimation)Field(touch, "m_Animation")).transform.parent.gameObject, true);
		SetField(touch, "m_Animation", anim);
		ScoreArt();
	}

	/// <summary>
	/// What the osu window's prefab carries: one rank popup a rank, and the click and short-slide
	/// notes with their scripts.
	/// </summary>
	private void OsuArt()
	{
		GameObject prefab = LoadPrefab(UIFlag.UI_Osu);
		COsuAnimation anim = (COsuAnimation)Field(prefab.GetComponent<COsuMatch>(), "m_Ani");
		if (((RhythmRankFx[])Field(anim, "m_Ranks")).Length > 0)
		{
			return;
		}
		SetField(anim, "m_Ranks", Enumerable.Range(1, 5).Select(i =>
		{
			RhythmRankFx fx = anim.transform.Find("m_Rank" + i).gameObject.GetComponent<RhythmRankFx>();
			SetField(fx, "m_ResultRank", (BeatResultRank)i);
			return fx;
		}).ToArray());
		((GameObject)Field(anim, "m_Click")).GetComponent<COsuClickMono>();
		((GameObject)Field(anim, "m_ShortSlide")).GetComponent<COsuShortSliderMono>();
		ScoreArt();
	}

	/// <summary>
	/// The traditional window's time line: begin at 0, end at 100, the check line at 80.
	/// </summary>
	private void TraditionalArt()
	{
		CTranditionalMatch match = LoadPrefab(UIFlag.UI_Tranditional).GetComponent<CTranditionalMatch>();
		foreach (object owner in new object[] { match, Field(match, "m_Ani") })
		{
			((Transform)Field(owner, "m_TimeLineEnd")).position = new Vector3(100, 0, 0);
			((Transform)Field(owner, "m_CheckLine")).position = new Vector3(80, 0, 0);
		}
		((Transform)Field(match, "m_CheckEdgeRight")).position = new Vector3(100, 0, 0);
		ScoreArt();
	}

	/// <summary>
	/// The results window's prefab carries four rank rows.
	/// </summary>
	private void ScoreArt()
	{
		GameObject prefab = LoadPrefab(UIFlag.UI_Score);
		MatchResultUI_Control score = prefab.GetComponent<MatchResultUI_Control>();
		if (((MatchResultUI_Rank[])Field(score, "m_MatchRank")).Length > 0)
		{
			return;
		}
		SetField(score, "m_MatchRank", Enumerable.Range(0, 4).Select(i => prefab.transform.Find("m_Rank" + i).gameObject.GetComponent<MatchResultUI_Rank>()).ToArray());
	}

	private GameObject LoadPrefab(UIFlag flag)
	{
		MainGame.maingame.StartCoroutine(UIWndLoader.LoadWndAsync(flag.ToString()));
		m_Game.RunUntil(() => UIWndLoader.GetWnd(flag.ToString()) != null);
		return UIWndLoader.GetWnd(flag.ToString());
	}

	/// <summary>
	/// Waits for the song clock to reach the time, then taps the touch area.
	/// </summary>
	private void PressRhythmAt(CRhythmMatch match, float fTime, bool bRelease = true)
	{
		Assert.True(m_Game.RunUntil(() => match.CurrentTime >= fTime - 0.005f, 600));
		Touch().SendMessage("OnPress", true);
		if (bRelease)
		{
			Touch().SendMessage("OnPress", false);
		}
	}

	private GameObject Touch()
	{
		return UIMgr.GetUIWnd(UIFlag.UI_Rhythm).transform.Find("m_Touch").gameObject;
	}

	/// <summary>
	/// The server prepares the room with the stage; once the client has loaded, it starts it.
	/// </summary>
	private UIWnd StartMatch(SongMode mode, UIFlag flag, string strStage)
	{
		int nFrom = m_Game.Server.Requests.Count;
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
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(flag)));
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == 5184 && r.m_Body[0] == 100)));
		m_Game.Reply(5141, w => { });
		return UIMgr.GetUIWnd(flag);
	}

	/// <summary>
	/// The server ends the room with each dancer's mark and place (Tess at 0, Ann at 1); Tess
	/// has one Perfect and one Miss.
	/// </summary>
	private void EndMatch(uint[] marks, byte[] places)
	{
		m_Game.Reply(5144, w =>
		{
			w.PutFixLenBytes(places);
			w.PutFixLenBytes(new byte[] { 3, 3 });
			foreach (uint[] values in new[] { marks, new uint[] { 10, 10 } })
			{
				w.PutUShort(2);
				Array.ForEach(values, v => w.PutUInt(v));
			}
			foreach (ushort[] counts in new[] { new ushort[] { 1, 0 }, new ushort[] { 0, 0 }, new ushort[] { 0, 0 }, new ushort[] { 0, 0 }, new ushort[] { 1, 0 }, new ushort[] { 0, 0 } })
			{
				w.PutUShort(2);
				Array.ForEach(counts, v => w.PutUShort(v));
			}
			w.PutUShort(0);
			w.PutUShort(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Score)));
	}

	private void LeaveScore()
	{
		UIMgr.GetUIWnd(UIFlag.UI_Score).gameObject.SendMessage("OnBackClick", (GameObject)null);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Room)));
		Assert.False(RoomData.HasInMatch);
		LeaveRoom();
	}

	/// <summary>
	/// The server puts the player in a room as its host at dancer position 0, with a second dancer
	/// at position 1.
	/// </summary>
	private void EnterRoom(uint nRoomID, string strName)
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
			w.PutByte((byte)RoomDanceMode.SINGLE);
			w.PutFixLenBytes(new byte[] { 1, 1, 1, 1 });
			w.PutFixLenBytes(new byte[] { 1, 1, 1, 1 });
			w.PutUShort(2);
			PutPlayer(w, GameFixture.RoleID, "Tess", true, 0, RoleRoomState.Ready);
			PutPlayer(w, OtherID, "Ann", false, 1, RoleRoomState.Wait);
			w.PutUShort(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Room)));
	}

	private void LeaveRoom()
	{
		int nFrom = m_Game.Server.Requests.Count;
		if (UIMgr.IsUIShowing(UIFlag.UI_Room))
		{
			RoomUI_Control.roomcontrol.gameObject.SendMessage("ClickWorldBtn");
			m_Game.WaitRequest(new GameMsg_C2S_QuitRoom().getMsgType(), nFrom);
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

	private static void PutPlayer(NetWriteBuffer w, uint nRoleID, string strName, bool bHost, byte nPos, RoleRoomState state)
	{
		w.PutUInt(nRoleID);
		w.PutString(strName);
		w.PutBool(bHost);
		w.PutByte((byte)RoleRoomType.Dancer);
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

	private static object Field(object owner, string strField)
	{
		return FieldOf(owner, strField).GetValue(owner);
	}

	private static void SetField(object owner, string strField, object value)
	{
		FieldOf(owner, strField).SetValue(owner, value);
	}

	private static FieldInfo FieldOf(object owner, string strField)
	{
		for (Type t = owner.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				return f;
			}
		}
		throw new MissingFieldException(owner.GetType().Name, strField);
	}

	private static string Label(Component owner, string strField)
	{
		return ((UILabel)Field(owner, strField)).text;
	}
	#endregion
}
