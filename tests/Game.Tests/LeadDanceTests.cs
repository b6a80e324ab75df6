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

	public LeadDanceTests(GameFixture game)
	{
		m_Game = game;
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
	/// The stage's scene carries its StageScene and stand points 4 apart; the scene sends
	/// PlayerEnterScene to it as it does on loading. Then the server prepares and starts a rhythm
	/// match of one long round (no round of Tess's ends before the checks).
	/// </summary>
	private void StartRhythm()
	{
		RhythmArt();
		Transform[] points = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition;
		for (int i = 0; i < points.Length; i++)
		{
			points[i].position = new Vector3(4 * i - 6, 0, 3 + i);
		}
		if (CSceneBehaviour.Current.GetComponent<StageScene>() == null)
		{
			CSceneBehaviour.Current.gameObject.AddComponent<StageScene>();
		}
		CSceneBehaviour.Current.gameObject.SendMessage("PlayerEnterScene", true);
		Assert.Equal(RoomData.DancerCount(), CSceneBehaviour.Current.GetComponent<StageScene>().DancerCount);

		int nFrom = m_Game.Server.Requests.Count;
		m_Game.Reply(new GameMsg_S2C_PrepareRoom().getMsgType(), w =>
		{
			w.PutByte(1);
			w.PutShort(1);
			w.PutByte((byte)SongMode.Rhythm);
			w.PutByte(1);
			w.PutString("key");
			w.PutFixLenBytes(System.Text.Encoding.UTF8.GetBytes("RoundTime 0.5\nOffset 2\nKSpeed 0.25\nDanceTime 2\nMatchTime 3\nRound 1 0 0 0\n"));
			w.PutUShort(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Rhythm)));
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == 5184 && r.m_Body[0] == 100)));
		m_Game.Reply(5141, w => { });
		Assert.True(UIMgr.GetUIWnd(UIFlag.UI_Rhythm).GetComponent<CRhythmMatch>().IsStart);
	}

	/// <summary>
	/// What the rhythm window's prefab carries: the click effects, one ball a ball type, the track
	/// and the touch area on the window's animation; and the results window's four rank rows.
	/// </summary>
	private void RhythmArt()
	{
		GameObject prefab = LoadPrefab(UIFlag.UI_Rhythm);
		RhythmAnimation anim = Field<RhythmAnimation>(prefab.GetComponent<CRhythmMatch>(), "m_Animation");
		if (Field<GameObject[]>(anim, "m_ClickEffects").Length > 0)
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
		Field<Transform>(anim, "m_TrackBegin").position = new Vector3(-540, 0, 0);
		RhythmTouch touch = prefab.transform.Find("m_Touch").gameObject.GetComponent<RhythmTouch>();
		UnityEngine.Object.DestroyImmediate(Field<RhythmAnimation>(touch, "m_Animation").transform.parent.gameObject, true);
		SetField(touch, "m_Animation", anim);
		MatchResultUI_Control score = LoadPrefab(UIFlag.UI_Score).GetComponent<MatchResultUI_Control>();
		if (Field<MatchResultUI_Rank[]>(score, "m_MatchRank").Length == 0)
		{
			SetField(score, "m_MatchRank", Enumerable.Range(0, 4).Select(i => score.transform.Find("m_Rank" + i).gameObject.GetComponent<MatchResultUI_Rank>()).ToArray());
		}
	}

	private GameObject LoadPrefab(UIFlag flag)
	{
		MainGame.maingame.StartCoroutine(UIWndLoader.LoadWndAsync(flag.ToString()));
		m_Game.RunUntil(() => UIWndLoader.GetWnd(flag.ToString()) != null);
		return UIWndLoader.GetWnd(flag.ToString());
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
		UIMgr.GetUIWnd(UIFlag.UI_Score).gameObject.SendMessage("OnBackClick", (GameObject)null);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Room)));
		Assert.False(RoomData.HasInMatch);

		nFrom = m_Game.Server.Requests.Count;
		RoomUI_Control.roomcontrol.gameObject.SendMessage("ClickWorldBtn");
		m_Game.WaitRequest(new GameMsg_C2S_QuitRoom().getMsgType(), nFrom);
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
	/// The server puts the player in a room as its host at dancer position 0, with Bob, Ann and Ken
	/// at 1 to 3 (or the first two of them); in a team room Tess and Bob are red, Ann and Ken blue.
	/// </summary>
	private void EnterRoom(uint nRoomID, RoomDanceMode mode, int nDancers = 4)
	{
		bool bTeam = mode == RoomDanceMode.TEAM;
		m_Game.Reply(new GameMsg_S2C_CreateRoomSuc().getMsgType(), w =>
		{
			w.PutUInt(nRoomID);
			w.PutString("Lead");
			w.PutString("");
			w.PutBool(false);
			w.PutByte((byte)CreateRoomType.Normal);
			w.PutByte(0);
			w.PutByte(1);
			w.PutShort(1);
			w.PutByte((byte)SongMode.Rhythm);
			w.PutByte(1);
			w.PutByte((byte)mode);
			w.PutFixLenBytes(new byte[] { 1, 1, 1, 1 });
			w.PutFixLenBytes(new byte[] { 1, 1, 1, 1 });
			w.PutUShort((ushort)nDancers);
			string[] names = { "Tess", "Bob", "Ann", "Ken" };
			uint[] ids = { GameFixture.RoleID, 21, 22, 23 };
			for (int i = 0; i < nDancers; i++)
			{
				RoomTeamColor color = !bTeam ? RoomTeamColor.NONE : (i < 2 ? RoomTeamColor.RED : RoomTeamColor.BLUE);
				PutPlayer(w, ids[i], names[i], (byte)i, color);
			}
			w.PutUShort(0);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Room)));
		Assert.Equal(mode, RoomData.DanceMode);
	}

	private static void PutPlayer(NetWriteBuffer w, uint nRoleID, string strName, byte nPos, RoomTeamColor color)
	{
		w.PutUInt(nRoleID);
		w.PutString(strName);
		w.PutBool(nPos == 0);
		w.PutByte((byte)RoleRoomType.Dancer);
		w.PutByte(nPos);
		w.PutByte((byte)(nPos == 0 ? RoleRoomState.Ready : RoleRoomState.Wait));
		w.PutByte((byte)color);
		w.PutByte((byte)(nPos % 2 == 0 ? Sex_Type.Female : Sex_Type.Male));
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
	#endregion
}
