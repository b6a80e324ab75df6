using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// The taiko match as a dancer: the server prepares and starts it in a room, drum balls reach the
/// check point on their beats, the pads judge them, rounds are reported and the end shows the results.
/// </summary>
[Collection("Game")]
public class TaikoTests
{
	private const uint OtherID = 21;
	private const int ReportRoundMark = 5176;

	private readonly GameFixture m_Game;

	public TaikoTests(GameFixture game)
	{
		m_Game = game;
	}

	/// <summary>
	/// One round of four slots: a red ball at 2 hit with the left pad on its beat, a blue key ball at
	/// 2.5 left to run past its last window. The round reports both ranks; the end shows the results.
	/// </summary>
	[Fact]
	public void TaikoMatchJudgesDrumHitsReportsTheRoundAndEndsOnTheResults()
	{
		TaikoArt();
		EnterRoom(701, "Taiko");
		int nFrom = m_Game.Server.Requests.Count;
		CTaiguMatch match = StartMatch("RoundTime 1\nOffset 2\nDanceTime 2\nMatchTime 4\nRound 1 1 0 2 0\n");
		Assert.True(match.IsDancer);
		Assert.Equal(new[] { TaiguBallType.Red, TaiguBallType.None, TaiguBallType.Blue, TaiguBallType.None }, match.StageDatail.RoundInfoMap[1].BallList);
		DrumAt(match, 2f, TaiguBeatType.Left);
		Assert.Equal(300u, RoomData.Me.MarkInfo.Mark);

		NetReadBuffer round = m_Game.WaitRequest(ReportRoundMark, nFrom).Reader();
		Assert.True(match.CurrentTime > 2.8f);
		round.GetByte();
		Assert.Equal(new object[] { (byte)1, (byte)BeatResultRank.Miss, 300u, (ushort)2, (byte)BeatResultRank.Perfect, (byte)BeatResultRank.Miss },
			new object[] { round.GetByte(), round.GetByte(), round.GetUInt(), round.GetUShort(), round.GetByte(), round.GetByte() });

		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType())));
		EndMatch(new uint[] { 300, 500 }, new byte[] { 2, 1 });
		MatchResultUI_Control score = (MatchResultUI_Control)UIMgr.GetUIWnd(UIFlag.UI_Score);
		MatchResultUI_Rank[] ranks = Field<MatchResultUI_Rank[]>(score, "m_MatchRank");
		Assert.Equal(new[] { "Ann", "Tess" }, ranks.Take(2).Select(r => Label(r, "m_LabelName")).ToArray());
		Assert.Equal("300", Label(ranks[1], "m_LabelTotalPoint"));
		Assert.Equal("Combo", Label(Field<MatchResultUI_Detail>(score, "m_MatchDetail"), "m_Static"));
		LeaveScore();
	}

	/// <summary>
	/// Red, blue and mixed balls half a second apart: the right pad on the red ball is a Miss; a press
	/// 0.4 s before the blue ball is outside every window and ignored; the blue ball hit 0.1 s late is
	/// Cool; the mixed ball takes both pads (Perfect). An all-empty round brings no ball.
	/// </summary>
	[Fact]
	public void TaikoPadsMustFitTheBallAndPressesOutsideTheWindowsAreIgnored()
	{
		TaikoArt();
		EnterRoom(702, "Drums");
		int nFrom = m_Game.Server.Requests.Count;
		CTaiguMatch match = StartMatch("RoundTime 2\nOffset 2\nDanceTime 2\nMatchTime 5.5\nRound 1 1 2 3 0\nRound 2 0 0 0 0\n");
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
		EndMatch(new uint[] { 500, 300 }, new byte[] { 1, 2 });
		LeaveScore();
	}

	#region helpers
	/// <summary>
	/// What the taiko window's prefab carries: one drum ball a ball type, and the left, right and
	/// both-hands pads aimed at the window.
	/// </summary>
	private void TaikoArt()
	{
		GameObject prefab = LoadPrefab(UIFlag.UI_TaiGu);
		CTaiguMatch match = prefab.GetComponent<CTaiguMatch>();
		if (Field<TaiguDrumBall[]>(match, "m_BallPrefabs").Length > 0)
		{
			return;
		}
		SetField(match, "m_BallPrefabs", Enumerable.Range(1, 3).Select(i =>
		{
			TaiguDrumBall ball = prefab.transform.Find("m_Ball" + i).gameObject.GetComponent<TaiguDrumBall>();
			SetField(ball, "m_BallType", (TaiguBallType)i);
			return ball;
		}).ToArray());
		foreach (TaiguBeatType type in new[] { TaiguBeatType.Left, TaiguBeatType.Right, TaiguBeatType.LRMix })
		{
			TaiguDrumBeat pad = prefab.transform.Find("m_Drum" + type).gameObject.GetComponent<TaiguDrumBeat>();
			SetField(pad, "m_Target", prefab);
			SetField(pad, "m_BeatType", type);
		}
		GameObject scorePrefab = LoadPrefab(UIFlag.UI_Score);
		MatchResultUI_Control score = scorePrefab.GetComponent<MatchResultUI_Control>();
		if (Field<MatchResultUI_Rank[]>(score, "m_MatchRank").Length == 0)
		{
			SetField(score, "m_MatchRank", Enumerable.Range(0, 4).Select(i => scorePrefab.transform.Find("m_Rank" + i).gameObject.GetComponent<MatchResultUI_Rank>()).ToArray());
		}
	}

	private GameObject LoadPrefab(UIFlag flag)
	{
		MainGame.maingame.StartCoroutine(UIWndLoader.LoadWndAsync(flag.ToString()));
		m_Game.RunUntil(() => UIWndLoader.GetWnd(flag.ToString()) != null);
		return UIWndLoader.GetWnd(flag.ToString());
	}

	/// <summary>
	/// Waits for the song clock to reach the time, then presses and releases the pad.
	/// </summary>
	private void DrumAt(CTaiguMatch match, float fTime, TaiguBeatType type)
	{
		Assert.True(m_Game.RunUntil(() => match.CurrentTime >= fTime - 0.005f, 600));
		GameObject pad = UIMgr.GetUIWnd(UIFlag.UI_TaiGu).transform.Find("m_Drum" + type).gameObject;
		pad.SendMessage("OnPress", true);
		pad.SendMessage("OnPress", false);
	}

	/// <summary>
	/// The server prepares the room with a taiko stage; once the client has loaded, it starts it.
	/// </summary>
	private CTaiguMatch StartMatch(string strStage)
	{
		int nFrom = m_Game.Server.Requests.Count;
		m_Game.Reply(new GameMsg_S2C_PrepareRoom().getMsgType(), w =>
		{
			w.PutByte(1);
			w.PutShort(1);
			w.PutByte((byte)SongMode.Taiko);
			w.PutByte(1);
			w.PutString("key");
			w.PutFixLenBytes(System.Text.Encoding.UTF8.GetBytes(strStage));
			w.PutUShort(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_TaiGu)));
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == 5184 && r.m_Body[0] == 100)));
		m_Game.Reply(5141, w => { });
		return UIMgr.GetUIWnd(UIFlag.UI_TaiGu).GetComponent<CTaiguMatch>();
	}

	/// <summary>
	/// The server ends the room with each dancer's mark and place (Tess at 0, Ann at 1); Tess has
	/// one Perfect and one Miss.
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

	/// <summary>
	/// Back from the results to the room, which the match no longer holds, and out to the world.
	/// </summary>
	private void LeaveScore()
	{
		UIMgr.GetUIWnd(UIFlag.UI_Score).gameObject.SendMessage("OnBackClick", (GameObject)null);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Room)));
		Assert.False(RoomData.HasInMatch);
		int nFrom = m_Game.Server.Requests.Count;
		RoomUI_Control.roomcontrol.gameObject.SendMessage("ClickWorldBtn");
		Assert.Equal((byte)RoomQuitTo.World, m_Game.WaitRequest(new GameMsg_C2S_QuitRoom().getMsgType(), nFrom).Reader().GetByte());
		m_Game.Reply(new GameMsg_S2C_QuitRoomSuc().getMsgType(), w =>
		{
			w.PutByte((byte)RoomQuitType.Active);
			w.PutByte((byte)RoomQuitTo.World);
			w.PutUInt(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_World)));
		Assert.Equal(0u, RoomData.RoomID);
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
			w.PutByte((byte)SongMode.Taiko);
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

	private static string Label(Component owner, string strField)
	{
		return Field<UILabel>(owner, strField).text;
	}
	#endregion
}
