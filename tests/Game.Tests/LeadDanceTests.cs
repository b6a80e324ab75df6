using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// The lead dance of the matches: in a room of four (Tess, Bob, Ann, Ken at positions 0 to 3) on a
/// stage whose StageScene stands them on its points, the dancer with the top mark (or, in a team
/// match, the leading team) walks to the front points and the others make room.
/// </summary>
[Collection("Game")]
public class LeadDanceTests
{
	private const int SyncRoundMark = (int)GameMsgType.S2C_SyncRoundMark;

	private readonly GameFixture m_Game;
	private readonly RoomDriver m_Room;

	public LeadDanceTests(GameFixture game)
	{
		m_Game = game;
		m_Room = new RoomDriver(game);
	}

	/// <summary>
	/// Ann (position 2) takes the top mark from the server: she walks to the lead point 0 and Tess,
	/// the old leader, to Ann's point 2, both within 0.4 s; Bob and Ken stay.
	/// </summary>
	[Fact]
	public void TopMarkDancerTakesTheLeadPointAndTheOldLeaderHerPoint()
	{
		EnterRoom(1301, RoomDanceMode.SINGLE);
		StartRhythm();
		PutMark(2, 500, 3);
		Assert.Equal(500u, RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 2).MarkInfo.Mark);
		Assert.InRange(DancerAt(2).x, StandPoint(0).x + 1, StandPoint(2).x - 1);
		m_Game.Frames(12);
		Assert.Equal(new[] { StandPoint(2), StandPoint(1), StandPoint(0), StandPoint(3) }, Enumerable.Range(0, 4).Select(DancerAt));
		EndAndLeave();
	}

	/// <summary>
	/// In a team match the red team (Tess, Bob) leads first; when Ann's mark puts the blue team
	/// ahead, Ann and Ken take points 0 and 1 and the red team points 2 and 3. A single dancer's
	/// mark that leaves the red team ahead moves nobody.
	/// </summary>
	[Fact]
	public void TeamMatchPutsTheLeadingTeamOnTheFrontPoints()
	{
		EnterRoom(1302, RoomDanceMode.TEAM);
		StartRhythm();
		PutMark(1, 300);
		Assert.Equal(Enumerable.Range(0, 4).Select(StandPoint), Enumerable.Range(0, 4).Select(DancerAt));
		PutMark(2, 500);
		m_Game.Frames(15);
		Assert.Equal(new[] { StandPoint(2), StandPoint(3), StandPoint(0), StandPoint(1) }, Enumerable.Range(0, 4).Select(DancerAt));
		UILabel[] teams = Field<UILabel[]>(UIMgr.GetUIWnd(UIFlag.UI_Rhythm).GetComponent<CRhythmMatch>(), "m_MarkBoard/m_TeamLabels");
		Assert.Equal(new[] { "300", "500" }, new[] { teams[(int)RoomTeamColor.RED].text, teams[(int)RoomTeamColor.BLUE].text });
		EndAndLeave();
	}

	/// <summary>
	/// With only two dancers (Tess, Bob) on the stage there is no lead dance: Bob's top mark moves
	/// nobody.
	/// </summary>
	[Fact]
	public void TwoDancersKeepTheirPointsWhateverTheMarks()
	{
		EnterRoom(1303, RoomDanceMode.SINGLE, 2);
		StartRhythm();
		PutMark(1, 500, 20);
		Assert.Equal(500u, RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1).MarkInfo.Mark);
		Assert.Equal(new[] { StandPoint(0), StandPoint(1) }, Enumerable.Range(0, 2).Select(DancerAt));
		EndAndLeave();
	}

	#region helpers
	private static Vector3 StandPoint(int nPoint)
	{
		return CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition[nPoint].position;
	}

	private static Vector3 DancerAt(int nPos)
	{
		return RoomData.GetRoomPlayerByPos(nPos).transform.position;
	}

	/// <summary>
	/// The server reports a dancer's round mark, as it does for every dancer of the match.
	/// </summary>
	private void PutMark(byte nPos, uint nMark, int nFrames = 10)
	{
		m_Game.Reply(SyncRoundMark, w =>
		{
			w.PutByte(nPos);
			w.PutByte(1);
			w.PutUInt(nMark);
			w.PutByte((byte)BeatResultRank.Perfect);
			w.PutInt(0);
		}, nFrames);
	}

	/// <summary>
	/// The room's scene is the stage, which stood the dancers on its points as they entered. Then
	/// the server prepares and starts a rhythm match of one long round (no round of Tess's ends
	/// before the checks).
	/// </summary>
	private void StartRhythm()
	{
		Assert.Equal(RoomData.DancerCount(), CSceneBehaviour.Current.GetComponent<StageScene>().DancerCount);

		Assert.True(m_Room.StartMatch(SongMode.Rhythm, UIFlag.UI_Rhythm, "RoundTime 0.5\nOffset 2\nKSpeed 0.25\nDanceTime 2\nMatchTime 3\nRound 1 0 0 0\n").GetComponent<CRhythmMatch>().IsStart);
	}

	/// <summary>
	/// The client ends the match; the server sends the end with the four dancers' marks (and the team marks), and the
	/// player goes back from the results to the room and on to the world.
	/// </summary>
	private void EndAndLeave()
	{
		int nFrom = m_Game.Server.Requests.Count;
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == new GameMsg_C2S_EndRoom().getMsgType()), 300));
		m_Game.Reply(5144, w =>
		{
			w.PutFixLenBytes(new byte[] { 2, 3, 1, 4 });
			w.PutFixLenBytes(new byte[] { 3, 3, 3, 3 });
			foreach (int i in Enumerable.Range(0, 8))
			{
				w.PutUShort(4);
				foreach (int j in Enumerable.Range(0, 4))
				{
					if (i < 2)
					{
						w.PutUInt(i == 0 ? 100u * (uint)j : 10u);
					}
					else
					{
						w.PutUShort(0);
					}
				}
			}
			bool bTeam = RoomData.DanceMode == RoomDanceMode.TEAM;
			w.PutUShort((ushort)(bTeam ? 2 : 0));
			if (bTeam)
			{
				w.PutByte((byte)RoomTeamColor.BLUE);
				w.PutInt(500);
				w.PutByte((byte)RoomTeamColor.RED);
				w.PutInt(300);
			}
			w.PutUShort(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Score)));
		if (RoomData.DanceMode == RoomDanceMode.TEAM)
		{
			UILabel[] teamScores = Field<UILabel[]>(UIMgr.GetUIWnd(UIFlag.UI_Score), "mTeamMatchResultCtrl/mLabelTeamScore");
			Assert.Equal(new[] { "300", "500" }, teamScores.Select(l => l.text));
			// The player's own red team is marked, though blue won.
			Assert.Equal(new Vector3(-200, 0, 0), Field<GameObject>(UIMgr.GetUIWnd(UIFlag.UI_Score), "mTeamMatchResultCtrl/mOwnGo").transform.localPosition);
		}
		m_Room.LeaveScore();
	}

	/// <summary>
	/// The server puts the player in a room as its host at dancer position 0, with Bob, Ann and Ken
	/// at 1 to 3 (or the first two of them); in a team room Tess and Bob are red, Ann and Ken blue.
	/// </summary>
	private void EnterRoom(uint nRoomID, RoomDanceMode mode, int nDancers = 4)
	{
		m_Room.EnterRoomOfFour(nRoomID, "Lead", SongMode.Rhythm, mode, nDancers);
		Assert.Equal(mode, RoomData.DanceMode);
	}
	#endregion
}
