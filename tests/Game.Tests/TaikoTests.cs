using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;
using static RoomDriver;

/// <summary>
/// The taiko match as a dancer: the server prepares and starts it in a room, drum balls reach the
/// check point on their beats, the pads judge them, rounds are reported and the end shows the results.
/// </summary>
[Collection("Game")]
public class TaikoTests
{
	private readonly GameFixture m_Game;
	private readonly RoomDriver m_Room;

	public TaikoTests(GameFixture game)
	{
		m_Game = game;
		m_Room = new RoomDriver(game);
	}

	/// <summary>
	/// One round of four slots: a red ball at 2 hit with the left pad on its beat, a blue key ball at
	/// 2.5 left to run past its last window. The round reports both ranks; the end shows the results.
	/// </summary>
	[Fact]
	public void TaikoMatchJudgesDrumHitsReportsTheRoundAndEndsOnTheResults()
	{
		m_Room.EnterRoom(701, "Taiko", SongMode.Taiko);
		int nFrom = m_Game.Server.Requests.Count;
		CTaiguMatch match = m_Room.StartMatch(SongMode.Taiko, UIFlag.UI_TaiGu, "RoundTime 1\nOffset 2\nDanceTime 2\nMatchTime 4\nRound 1 1 0 2 0\n").GetComponent<CTaiguMatch>();
		Assert.True(match.IsDancer);
		Assert.Equal(new[] { TaiguBallType.Red, TaiguBallType.None, TaiguBallType.Blue, TaiguBallType.None }, match.StageDatail.RoundInfoMap[1].BallList);
		DrumAt(match, 2f, TaiguBeatType.Left);
		Assert.Equal(300u, RoomData.Me.MarkInfo.Mark);
		Assert.Equal("300", Field<UILabel[]>(match, "m_MarkBoard/m_MarkLabels")[0].text);

		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		Assert.True(match.CurrentTime > 2.8f);
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)BeatResultRank.Miss, 300u, (ushort)2, (byte)BeatResultRank.Perfect, (byte)BeatResultRank.Miss },
			new object[] { round.GetByte(), round.GetByte(), round.GetUInt(), round.GetUShort(), round.GetByte(), round.GetByte() });

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType())));
		m_Room.EndMatch(new uint[] { 300, 500 }, new byte[] { 2, 1 });
		MatchResultUI_Control score = (MatchResultUI_Control)UIMgr.GetUIWnd(UIFlag.UI_Score);
		MatchResultUI_Rank[] ranks = Field<MatchResultUI_Rank[]>(score, "m_MatchRank");
		Assert.Equal(new[] { "Ann", "Tess" }, ranks.Take(2).Select(r => Label(r, "m_LabelName")).ToArray());
		Assert.Equal("300", Label(ranks[1], "m_LabelTotalPoint"));
		Assert.Equal("Combo", Label(Field<MatchResultUI_Detail>(score, "m_MatchDetail"), "m_Static"));
		m_Room.LeaveScore(true);
	}

	/// <summary>
	/// Red, blue and mixed balls half a second apart: the right pad on the red ball is a Miss; a press
	/// 0.4 s before the blue ball is outside every window and ignored; the blue ball hit 0.1 s late is
	/// Cool; the mixed ball takes both pads (Perfect). An all-empty round brings no ball.
	/// </summary>
	[Fact]
	public void TaikoPadsMustFitTheBallAndPressesOutsideTheWindowsAreIgnored()
	{
		m_Room.EnterRoom(702, "Drums", SongMode.Taiko);
		int nFrom = m_Game.Server.Requests.Count;
		CTaiguMatch match = m_Room.StartMatch(SongMode.Taiko, UIFlag.UI_TaiGu, "RoundTime 2\nOffset 2\nDanceTime 2\nMatchTime 5.5\nRound 1 1 2 3 0\nRound 2 0 0 0 0\n").GetComponent<CTaiguMatch>();
		DrumAt(match, 2f, TaiguBeatType.Right);
		DrumAt(match, 2.1f, TaiguBeatType.Left);
		DrumAt(match, 2.6f, TaiguBeatType.Right);
		DrumAt(match, 3f, TaiguBeatType.LRMix);

		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)BeatResultRank.Perfect, 500u, (ushort)3, (byte)BeatResultRank.Miss, (byte)BeatResultRank.Cool, (byte)BeatResultRank.Perfect },
			new object[] { round.GetByte(), round.GetByte(), round.GetUInt(), round.GetUShort(), round.GetByte(), round.GetByte(), round.GetByte() });
		Assert.Equal(500u, RoomData.Me.MarkInfo.Mark);

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType())));
		Assert.Single(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == ReportRoundMark);
		m_Room.EndMatch(new uint[] { 500, 300 }, new byte[] { 1, 2 });
		m_Room.LeaveScore(true);
	}

	#region helpers
	/// <summary>
	/// Waits for the song clock to reach the time, then presses and releases the pad.
	/// </summary>
	private void DrumAt(CTaiguMatch match, float fTime, TaiguBeatType type)
	{
		m_Room.WaitSongTime(match, fTime);
		GameObject pad = UIMgr.GetUIWnd(UIFlag.UI_TaiGu).transform.Find("m_Drum" + type).gameObject;
		pad.SendMessage("OnPress", true);
		pad.SendMessage("OnPress", false);
	}
	#endregion
}
