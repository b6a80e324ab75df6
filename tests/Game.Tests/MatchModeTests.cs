using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;
using static RoomDriver;

/// <summary>
/// The dance matches as a dancer: the server prepares and starts the match in a room, the
/// timeline runs against the song clock, presses are judged, and the end shows the results.
/// </summary>
[Collection("Game")]
public class MatchModeTests
{
	private readonly GameFixture m_Game;
	private readonly RoomDriver m_Room;

	public MatchModeTests(GameFixture game)
	{
		m_Game = game;
		m_Room = new RoomDriver(game);
	}

	/// <summary>
	/// Two rounds of one click each: the first pressed on its beat, the second let run past.
	/// </summary>
	[Fact]
	public void RhythmMatchJudgesPressesReportsRoundsAndEndsOnTheResults()
	{
		m_Room.EnterRoom(601, "Rhythm");
		int nFrom = m_Game.Server.Requests.Count;
		CRhythmMatch match = m_Room.StartMatch(SongMode.Rhythm, UIFlag.UI_Rhythm, "RoundTime 0.5\nOffset 3\nKSpeed 0.25\nDanceTime 3\nMatchTime 5\nRound 1 0 0 0\nRound 1 0 0 0\n").GetComponent<CRhythmMatch>();
		Assert.True(match.IsDancer);
		PressRhythmAt(match, 3f);
		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)BeatResultRank.Perfect, 300u }, new object[] { round.GetByte(), round.GetByte(), round.GetUInt() });
		Assert.Equal(300u, RoomData.Me.MarkInfo.Mark);
		UILabel[] marks = Field<UILabel[]>(match, "m_MarkBoard/m_MarkLabels");
		Assert.Equal(new[] { true, true, false, false }, marks.Select(l => l.gameObject.activeSelf));
		Assert.Equal(new[] { "300", "0" }, marks.Take(2).Select(l => l.text));

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType())));
		NetReadBuffer miss = m_Game.Server.Requests.Skip(nFrom).Last(r => r.m_nMsgType == ReportRoundMark).Reader();
		miss.GetByte();
		Assert.Equal(new object[] { (byte)2, (byte)BeatResultRank.Miss, 0u }, new object[] { miss.GetByte(), miss.GetByte(), miss.GetUInt() });

		// Ann has an experience gene of 20%, which her results row shows.
		m_Game.Reply(new GameMsg_S2C_AddGene().getMsgType(), w =>
		{
			w.PutUInt(21);
			w.PutUShort(1001);
			w.PutByte(1);
			w.PutInt(20);
			w.PutInt(600);
			w.PutString("");
		});
		m_Room.EndMatch(new uint[] { 300, 500 }, new byte[] { 2, 1 });
		MatchResultUI_Control score = (MatchResultUI_Control)UIMgr.GetUIWnd(UIFlag.UI_Score);
		MatchResultUI_Rank[] ranks = Field<MatchResultUI_Rank[]>(score, "m_MatchRank");
		Assert.Equal(new[] { "Ann", "Tess" }, ranks.Take(2).Select(r => Label(r, "m_LabelName")).ToArray());
		Assert.Equal("300", Label(ranks[1], "m_LabelTotalPoint"));
		Assert.Equal("1", Label(Field<MatchResultUI_Detail>(score, "m_MatchDetail"), "m_MyPerfect"));
		Assert.Equal(new[] { true, false }, Field<GameObject[]>(ranks[0], "m_BuffGo").Select(g => g.activeSelf));
		Assert.Equal("20%", Field<UILabel[]>(ranks[0], "m_BuffEffect")[0].text);
		Assert.False(Field<GameObject[]>(ranks[1], "m_BuffGo")[0].activeSelf);
		m_Room.LeaveScore();
	}

	/// <summary>
	/// The track runs 270 a second here: a tap on the beat is Perfect, 2 frames late (18) Cool,
	/// 4 frames early (36) Good, 6 late (54) Bad; a long ball held to its end keeps its press rank.
	/// Bad breaks the combo, and the fifth hit after it shows the combo in digits; each round
	/// reports its key ball's rank and mark.
	/// </summary>
	[Fact]
	public void RhythmPressesAreJudgedByTheirDistanceFromTheCheckPoint()
	{
		m_Room.EnterRoom(602, "Judge");
		int nFrom = m_Game.Server.Requests.Count;
		CRhythmMatch match = m_Room.StartMatch(SongMode.Rhythm, UIFlag.UI_Rhythm, "RoundTime 0.5\nOffset 3\nKSpeed 0.25\nDanceTime 3\nMatchTime 7\n"
			+ "Round 1 0 0 0\nRound 1 0 0 0\nRound 1 0 0 0\nRound 1 0 0 0\nRound 1 0 0 0\nRound 5 0 9 0\n").GetComponent<CRhythmMatch>();
		float fFrame = EngineLoop.Step;
		PressRhythmAt(match, 3f + 6 * fFrame);
		PressRhythmAt(match, 3.5f);
		PressRhythmAt(match, 4f + 2 * fFrame);
		PressRhythmAt(match, 4.5f - 4 * fFrame);
		PressRhythmAt(match, 5f);
		PressRhythmAt(match, 5.5f, false);
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Count(r => r.m_nMsgType == ReportRoundMark) == 6));
		Touch().SendMessage("OnPress", false);
		var rounds = m_Game.Server.Requests.Skip(nFrom).Where(r => r.m_nMsgType == ReportRoundMark).Select(r => r.Reader()).Select(r => new { Room = r.GetByte(), Round = r.GetByte(), Rank = r.GetByte(), Mark = r.GetUInt() }).ToArray();
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, rounds.Select(r => (int)r.Round));
		Assert.Equal(new[] { BeatResultRank.Bad, BeatResultRank.Perfect, BeatResultRank.Cool, BeatResultRank.Good, BeatResultRank.Perfect, BeatResultRank.Perfect }, rounds.Select(r => (BeatResultRank)r.Rank));
		Assert.Equal(new uint[] { 50, 300, 200, 100, 300, 300 }, rounds.Select(r => r.Mark));
		Assert.Equal(1250u, RoomData.Me.MarkInfo.Mark);
		Assert.Equal(5, Field<RhythmCombo>(match, "m_Animation/m_Combo").ComboCount);
		UISprite[] digits = Field<UISprite[]>(match, "m_Animation/m_Combo/m_SpriteNumber/m_Digits");
		Assert.Equal(new[] { true, false, false }, digits.Select(d => d.gameObject.activeSelf));
		Assert.EndsWith("5", digits[0].spriteName);
		// Each judgement pops its rank's effect up at the check point.
		RhythmRankFx[] fx = Field<RhythmRankFx[]>(match, "m_Animation/m_RankFx");
		Assert.Equal(new[] { 0, 1, 1, 1, 3 }, fx.Select(f => Field<PlayMakerFSM>(f, "m_FSM").Fsm.m_SentEvents.Count(e => e == "effectin")));
		Assert.Equal(Field<Transform>(match, "m_Animation/m_CheckPoint").position + new Vector3(0f, 0.2f, 0f), fx[(int)BeatResultRank.Perfect - 1].transform.position);

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType()), 600));
		m_Room.EndMatch(new uint[] { 1250, 500 }, new byte[] { 1, 2 });
		m_Room.LeaveScore();
	}

	/// <summary>
	/// Two clicks and a press-on note (two ticks of 0.1 s) in one round: the first click tapped on
	/// its beat, the second left to time out, the press-on note pressed on its beat and held. The
	/// round's end reports its mark, not all-combo (2), and every rank.
	/// </summary>
	[Fact]
	public void OsuMatchJudgesTapsOnTheRingAndReportsTheRound()
	{
		m_Room.EnterRoom(603, "Osu");
		int nFrom = m_Game.Server.Requests.Count;
		COsuMatch match = m_Room.StartMatch(SongMode.Osu, UIFlag.UI_Osu, "RoundTime 0.5\nOffset 2\nMatchTime 4\nClick 2 256 192\nClick 2.5 100 100\nPressOn 2.75 300 200 0 2 0.1\nRoundTag 3 1 1 0\n").GetComponent<COsuMatch>();
		Assert.True(m_Game.RunUntil(() => match.CurrentTime >= 2f - 0.005f));
		UIMgr.GetUIWnd(UIFlag.UI_Osu).GetComponentsInChildren<COsuClickMono>().Single(o => !o.IsEnd && o.Operator.BeginTime == 2f).gameObject.SendMessage("OnPress", true);
		Assert.True(m_Game.RunUntil(() => match.CurrentTime >= 2.75f - 0.005f));
		UIMgr.GetUIWnd(UIFlag.UI_Osu).GetComponentsInChildren<COsuPressOnMono>().Single(o => !o.IsEnd).gameObject.SendMessage("OnPress", true);
		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)2, 600u, (ushort)3, (byte)BeatResultRank.Perfect, (byte)BeatResultRank.Miss, (byte)BeatResultRank.Perfect },
			new object[] { round.GetByte(), round.GetByte(), round.GetUInt(), round.GetUShort(), round.GetByte(), round.GetByte(), round.GetByte() });
		Assert.Equal(600u, RoomData.Me.MarkInfo.Mark);
		Assert.Equal("600", Field<UILabel[]>(match, "m_MarkBoard/m_MarkLabels")[0].text);

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType())));
		m_Room.EndMatch(new uint[] { 600, 500 }, new byte[] { 1, 2 });
		m_Room.LeaveScore();
	}

	/// <summary>
	/// One round on the traditional time line (100 long, check line at 80) shows its two notes at
	/// their positions; beaten on the check line with its notes not entered, it closes as a Miss
	/// with no mark, and the match still ends on the results.
	/// </summary>
	[Fact]
	public void TraditionalRoundBeatenWithoutItsNotesIsAMiss()
	{
		m_Room.EnterRoom(604, "Tradition");
		int nFrom = m_Game.Server.Requests.Count;
		CTranditionalMatch match = m_Room.StartMatch(SongMode.Tradition, UIFlag.UI_Tranditional, "RoundTime 1\nOffset 2\nDanceTime 2\nMatchTime 5\nRound 1 1,2 3,4\n").GetComponent<CTranditionalMatch>();
		TranditionalBall[] balls = m_Room.TapNotes(match, 2.8f);
		Assert.Equal(new[] { new Vector3(1, 2, 0), new Vector3(3, 4, 0) }, balls.Select(b => b.transform.localPosition));
		match.transform.Find("m_Drum").gameObject.SendMessage("OnPress", true);
		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)BeatResultRank.Miss, 0u }, new object[] { round.GetByte(), round.GetByte(), round.GetUInt() });
		Assert.Empty(match.GetComponentsInChildren<TranditionalBall>());

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType())));
		m_Room.EndMatch(new uint[] { 0, 500 }, new byte[] { 2, 1 });
		m_Room.LeaveScore();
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
	/// Waits for the song clock to reach the time, then taps the touch area.
	/// </summary>
	private void PressRhythmAt(CRhythmMatch match, float fTime, bool bRelease = true)
	{
		m_Room.WaitSongTime(match, fTime);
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
	#endregion
}
