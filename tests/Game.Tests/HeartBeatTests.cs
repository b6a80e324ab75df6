using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;
using static RoomDriver;

/// <summary>
/// The heart-beat match as a dancer in a room of four (Tess, Bob, Ann, Ken): the server prepares
/// and starts it with a heart-beat stage, the traditional round is judged on its time line, the
/// drum round on the drum track, the partners are chosen in the select time, and the end shows
/// the winning team and the results. Also the traditional match's drum hit.
/// </summary>
[Collection("Game")]
public class HeartBeatTests
{
	private const int EndRoom = 5144;

	/// <summary>
	/// Round time 1 s, first round at 2 s: the traditional round 1 (one double note) is open from 2.2
	/// to 3.2 and its cursor crosses the check line at 2.8; the select time runs from 3.2 to 4.2; the
	/// red drum ball of round 4 arrives at 5; the show time runs from 6.2 to 7.2; the match ends at 8.
	/// </summary>
	private const string Stage = "RoundTime 1\nOffset 2\nOffset2 4\nDanceTime 2\nMatchTime 8\nTranditionalRound 1 1,2*\nTranditionalTime 1 1\n"
		+ "SelectTime 2 3\nTaiguRound 4 1 0\nTaiguTime 4 4\nShowTime 5 6\n";

	private readonly GameFixture m_Game;
	private readonly RoomDriver m_Room;

	public HeartBeatTests(GameFixture game)
	{
		m_Game = game;
		m_Room = new RoomDriver(game);
	}

	/// <summary>
	/// The traditional round's double note tapped twice and the round beaten on the check line, the
	/// partner chosen in the select time (the teams and heart values then come from the server), the
	/// drum ball hit on its beat with the left pad, the show time of the leading team, and the end
	/// with Tess's team winning.
	/// </summary>
	[Fact]
	public void HeartBeatMatchJudgesBothRoundsChoosesPartnersAndEndsOnTheWinningTeam()
	{
		m_Room.EnterRoomOfFour(701, "Heart", SongMode.HeartBeat);
		int nFrom = m_Game.Server.Requests.Count;
		CHeartBeatMatch match = StartHeartBeat(Stage);
		Assert.True(match.IsDancer);

		m_Room.TapNotes(match, 2.5f, 0, 0);
		DrumAt(match, 2.8f, match.transform.Find("m_Drum").gameObject, "OnClick", null);
		NetReadBuffer tra = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		tra.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)BeatResultRank.Perfect, 300u, (ushort)1 }, new object[] { tra.GetByte(), tra.GetByte(), tra.GetUInt(), tra.GetUShort() });
		Assert.Equal(300u, RoomData.Me.MarkInfo.Mark);

		Assert.True(m_Game.RunUntil(() => match.IsSelectTime, 100));
		m_Game.Reply(new GameMsg_S2C_BeginToSelectPartner().getMsgType(), w => { });
		HeartBeatSelectItem bob = Field<HeartBeatSelectItem[]>(Field<HeartBeatSelectControl>(match, "m_SelectControl"), "m_SelectBoy")[0];
		Assert.True(bob.gameObject.activeSelf);
		bob.gameObject.SendMessage("OnClick");
		Assert.Equal(21u, m_Game.WaitRequest(new GameMsg_C2S_SelectPartner().getMsgType(), nFrom).Reader().GetUInt());
		Assert.False(bob.gameObject.activeSelf);
		m_Game.Reply(new GameMsg_S2C_SelectPartner().getMsgType(), w => { w.PutUInt(GameFixture.RoleID); w.PutUInt(21); });
		EndSelect();
		PutHeartMarks(900, 700);
		Assert.Equal(HeartBeatTeam.LEFT, RoomData.Me.HBTeam);
		Assert.Equal("520", Field<UILabel[]>(Field<HeartBeatMark>(match, "m_HeartBeatMark"), "m_TeamLabels")[1].text);

		int nDrum = m_Game.Server.Requests.Count;
		DrumAt(match, 5f, Pad(match, TaiguBeatType.Left), "OnPress", true);
		NetReadBuffer tg = m_Game.WaitRequest(ReportRoundMark, nDrum).Reader();
		tg.GetByte();
		Assert.Equal(new object[] { (byte)4, (byte)BeatResultRank.Perfect, 300u, (ushort)1 }, new object[] { tg.GetByte(), tg.GetByte(), tg.GetUInt(), tg.GetUShort() });
		Assert.Equal(600u, RoomData.Me.MarkInfo.Mark);
		// The show-time effects show only the leading team's in the show time, the winner's only at the end.
		GameObject[] showTime = Field<GameObject[]>(match, "m_EffectControl/m_ShowTimeEffects");
		GameObject[] winner = Field<GameObject[]>(match, "m_EffectControl/m_WinnerEffects");
		Assert.DoesNotContain(showTime.Concat(winner), e => e.activeSelf);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		bool bShowTime = m_Game.RunUntil(() => match.CurrentTime > 6.3f, 100);
		Console.SetOut(console);
		Assert.True(bShowTime);
		Assert.DoesNotContain("OnShowTimeBegin", log.ToString());
		Assert.Equal(new[] { false, true, false }, showTime.Select(e => e.activeSelf));

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType()), 100));
		Assert.DoesNotContain(showTime, e => e.activeSelf);
		EndHeartBeat(900, 700);
		Assert.True(match.IsShowWinner);
		Assert.Equal(new[] { false, true, false }, winner.Select(e => e.activeSelf));
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Score)));
		HeartBeatScoreUI_Control result = Field<HeartBeatScoreUI_Control>(UIMgr.GetUIWnd(UIFlag.UI_Score), "m_HeartBeatResult");
		Assert.Equal(new[] { "900", "520", "700", "300" }, new[] { "m_WinScore", "m_WinHeartValue", "m_LoseScore", "m_LoseHeartValue" }.Select(f => Field<UILabel>(result, f).text));
		Assert.Equal(new[] { "Tess", "Bob" }, Field<TeamMatchResultUI_Rank[]>(result, "m_WinTeamRank").Select(r => Field<UILabel>(r, "m_LabelName").text));
		m_Room.LeaveScore();
	}

	/// <summary>
	/// One drum round (red, blue, red; the last red is the key ball) with the red arrival at 3: a
	/// hit far from any ball is ignored, the red hit with the right pad is a Miss, the blue hit 3
	/// frames late is Cool, the last red left to pass is a Miss that closes the round. The end with
	/// the right team ahead shows it as the winner.
	/// </summary>
	[Fact]
	public void DrumTrackJudgesThePadAndTheTimeOffTheCheckPointAndTheOtherTeamCanWin()
	{
		m_Room.EnterRoomOfFour(702, "Drums", SongMode.HeartBeat);
		int nFrom = m_Game.Server.Requests.Count;
		CHeartBeatMatch match = StartHeartBeat("RoundTime 1\nOffset 2\nOffset2 3\nDanceTime 2\nMatchTime 5\nTaiguRound 1 1 2 1 0\nTaiguTime 1 1\n");
		EndSelect();
		DrumAt(match, 2.5f, Pad(match, TaiguBeatType.Left), "OnPress", true);
		DrumAt(match, 3f, Pad(match, TaiguBeatType.Right), "OnPress", true);
		DrumAt(match, 3.25f + 3 * EngineLoop.Step, Pad(match, TaiguBeatType.Right), "OnPress", true);
		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)BeatResultRank.Miss, 200u, (ushort)3, (byte)BeatResultRank.Miss, (byte)BeatResultRank.Cool, (byte)BeatResultRank.Miss },
			new object[] { round.GetByte(), round.GetByte(), round.GetUInt(), round.GetUShort(), round.GetByte(), round.GetByte(), round.GetByte() });
		Assert.Equal(200u, RoomData.Me.MarkInfo.Mark);
		Assert.Equal(new[] { "200", "0", "0", "0" }, Field<UILabel[]>(match, "m_MarkBoard/m_MarkLabels").Select(l => l.text));

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType()), 200));
		EndHeartBeat(600, 800);
		Assert.False(match.IsShowWinner);
		Assert.True(Field<GameObject[]>(Field<HeartBeatEffectControl>(match, "m_EffectControl"), "m_WinnerEffects")[(int)HeartBeatTeam.RIGHT].activeSelf);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Score)));
		HeartBeatScoreUI_Control result = Field<HeartBeatScoreUI_Control>(UIMgr.GetUIWnd(UIFlag.UI_Score), "m_HeartBeatResult");
		Assert.Equal(new[] { "800", "600" }, new[] { "m_WinScore", "m_LoseScore" }.Select(f => Field<UILabel>(result, f).text));
		Assert.Equal(new[] { "Ann", "Ken" }, Field<TeamMatchResultUI_Rank[]>(result, "m_WinTeamRank").Select(r => Field<UILabel>(r, "m_LabelName").text));
		m_Room.LeaveScore();
	}

	/// <summary>
	/// The traditional match (time line 100 long, check line at 80, one sweep a second): round 1's
	/// notes (two of one beat, joined by a line, and a double) entered in order and beaten as the
	/// cursor crosses the check line (2.8) are Perfect; round 2's beaten five frames after (0.17 s
	/// off) Good, and a second beat in it is not judged again; round 3's second note tapped first
	/// is a Miss.
	/// </summary>
	[Fact]
	public void TraditionalNotesEnteredInOrderAreJudgedByTheDrumBeatAndAWrongNoteIsAMiss()
	{
		m_Room.EnterRoomOfFour(703, "Tradition", SongMode.HeartBeat);
		int nFrom = m_Game.Server.Requests.Count;
		CTranditionalMatch match = (CTranditionalMatch)m_Room.StartMatch(SongMode.Tradition, UIFlag.UI_Tranditional, "RoundTime 1\nOffset 2\nDanceTime 2\nMatchTime 5\nRound 1 1,2+3,4 5,6*\nRound 2 3,4\nRound 3 1,2 3,4\n").GetComponent<CMatchBase>();
		GameObject drum = match.transform.Find("m_Drum").gameObject;
		Assert.Equal(3, m_Room.TapNotes(match, 2.3f, 0, 1, 2, 2).Length);
		Assert.Contains("OnAccomplish", Field<PlayMakerFSM>(match.GetComponentInChildren<TranditionalLine>(), "m_FSM").Fsm.m_SentEvents);
		DrumAt(match, 2.8f, drum, "OnPress", true);
		m_Room.TapNotes(match, 3.3f, 0);
		DrumAt(match, 3.8f + 5 * EngineLoop.Step, drum, "OnPress", true);
		drum.SendMessage("OnPress", true);
		m_Room.TapNotes(match, 4.3f, 1);
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType()), 200));
		var rounds = m_Game.Server.Requests.Skip(nFrom).Where(r => r.m_nMsgType == ReportRoundMark).Select(r => r.Reader()).Select(r => new { Room = r.GetByte(), Round = r.GetByte(), Rank = r.GetByte(), Mark = r.GetUInt() }).ToArray();
		Assert.Equal(new[] { 1, 2, 3 }, rounds.Select(r => (int)r.Round));
		Assert.Equal(new[] { BeatResultRank.Perfect, BeatResultRank.Good, BeatResultRank.Miss }, rounds.Select(r => (BeatResultRank)r.Rank));
		Assert.Equal(new uint[] { 300, 100, 0 }, rounds.Select(r => r.Mark));
		Assert.Equal(400u, RoomData.Me.MarkInfo.Mark);
		Assert.Equal("400", Field<UILabel[]>(match, "m_MarkBoard/m_MarkLabels")[0].text);

		EndHeartBeat(0, 0);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Score)));
		m_Room.LeaveScore();
	}

	/// <summary>
	/// The heart-beat stage text: drum rounds list their slots (all-empty rounds are marked so),
	/// traditional rounds their beats ("+" joins notes of one beat, "*" marks a double note), and
	/// each phase its first and last round.
	/// </summary>
	[Fact]
	public void HeartBeatStageReadsRoundsOfBothKindsAndThePhases()
	{
		CHeartBeatStageInfo stage = new CHeartBeatStageInfo();
		stage.Load(System.Text.Encoding.UTF8.GetBytes("RoundTime 1.5\nOffset2 7.25\nTaiguRound 3 0 0\nTaiguRound 4 0 3 1\nTranditionalRound 2 1,2+3,4* 5,6\n"
			+ "SelectTime 5 6\nTranditionalTime 1 2\nTaiguTime 3 4\nShowTime 7 8\n"));
		Assert.Equal(new[] { 2, 3, 4 }, stage.RoundInfoMap.Keys);
		Assert.Equal(new[] { 2, 1, 1 }, stage.RoundInfoMap.Values.Select(r => r.m_RoundType));
		Assert.True(stage.RoundInfoMap[3].m_TaiguInfo.m_bAllEmpty);
		Assert.False(stage.RoundInfoMap[4].m_TaiguInfo.m_bAllEmpty);
		Assert.Equal(new[] { TaiguBallType.None, TaiguBallType.RBMix, TaiguBallType.Red }, stage.RoundInfoMap[4].m_TaiguInfo.BallList);
		TranditionalSubNote[][] beats = stage.RoundInfoMap[2].m_TranditionalInfo.BallList.ToArray();
		Assert.Equal(new[] { 2, 1 }, beats.Select(b => b.Length));
		Assert.Equal(new[] { false, true }, beats[0].Select(n => n.Double));
		Assert.Equal(new[] { 3, 4 }, beats[0][1].Position);
		Assert.Equal(new object[] { 1.5f, 7.25f, 5, 6, 1, 2, 3, 4, 7, 8 }, new object[] { stage.RoundTime, stage.mOffset_2, stage.SelectTimeList[0].BeginTime, stage.SelectTimeList[0].EndTime,
			stage.TranditionalTimeList[0].BeginTime, stage.TranditionalTimeList[0].EndTime, stage.TaiguTimeList[0].BeginTime, stage.TaiguTimeList[0].EndTime, stage.ShowTimeList[0].BeginTime, stage.ShowTimeList[0].EndTime });
	}

	#region helpers
	/// <summary>
	/// The server closes the select time: Tess and Bob chose each other (left team), Ann and Ken
	/// are the right team.
	/// </summary>
	private void EndSelect()
	{
		m_Game.Reply(new GameMsg_S2C_EndToSelectPartner().getMsgType(), w =>
		{
			w.PutUShort(2);
			foreach (uint[] team in new[] { new uint[] { GameFixture.RoleID, 21 }, new uint[] { 22, 23 } })
			{
				w.PutByte(team[0] == GameFixture.RoleID ? (byte)HeartBeatTeam.LEFT : (byte)HeartBeatTeam.RIGHT);
				w.PutBool(team[0] == GameFixture.RoleID);
				w.PutUShort(2);
				Array.ForEach(team, id => w.PutUInt(id));
			}
		});
	}

	/// <summary>
	/// Each team's heart value (520 left, 300 right) and team mark.
	/// </summary>
	private static void WriteHeartMarks(NetWriteBuffer w, uint nLeft, uint nRight)
	{
		w.PutUShort(2);
		w.PutByte((byte)HeartBeatTeam.LEFT);
		w.PutUInt(520);
		w.PutUInt(nLeft);
		w.PutByte((byte)HeartBeatTeam.RIGHT);
		w.PutUInt(300);
		w.PutUInt(nRight);
	}

	private void PutHeartMarks(uint nLeft, uint nRight)
	{
		m_Game.Reply(new GameMsg_S2C_UpdateHeartBeatMark().getMsgType(), w => WriteHeartMarks(w, nLeft, nRight));
	}

	/// <summary>
	/// The server ends the room: places by position, and the heart-beat team marks.
	/// </summary>
	private void EndHeartBeat(uint nLeft, uint nRight)
	{
		m_Game.Reply(EndRoom, w =>
		{
			w.PutFixLenBytes(new byte[] { 1, 2, 3, 4 });
			w.PutFixLenBytes(new byte[] { 3, 3, 3, 3 });
			foreach (int i in Enumerable.Range(0, 8))
			{
				w.PutUShort(4);
				foreach (int j in Enumerable.Range(0, 4))
				{
					if (i < 2)
					{
						w.PutUInt(i == 0 ? 600u - (uint)j * 100 : 10u);
					}
					else
					{
						w.PutUShort(0);
					}
				}
			}
			w.PutUShort(0);
			WriteHeartMarks(w, nLeft, nRight);
		});
	}

	/// <summary>
	/// The drum pad of this beat type; it sends its beat to the drum track.
	/// </summary>
	private static GameObject Pad(CHeartBeatMatch match, TaiguBeatType beat)
	{
		return match.transform.Find("m_Pad" + beat).gameObject;
	}

	private CHeartBeatMatch StartHeartBeat(string strStage)
	{
		return m_Room.StartMatch(SongMode.HeartBeat, UIFlag.UI_HeartBeat, strStage).GetComponent<CHeartBeatMatch>();
	}

	/// <summary>
	/// Waits for the song clock, then sends the pad's message to its target as the pad does.
	/// </summary>
	private void DrumAt(CMatchBase match, float fTime, GameObject target, string strMsg, object value)
	{
		m_Room.WaitSongTime(match, fTime);
		target.SendMessage(strMsg, value);
	}
	#endregion
}
