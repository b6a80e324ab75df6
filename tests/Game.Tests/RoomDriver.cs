using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// The room and match steps the room, match and dance tests share: the server's replies that put
/// the player in a room, prepare, start and end a match and take the player out again.
/// </summary>
public class RoomDriver
{
	public const int ReportRoundMark = 5176;

	private const uint OtherID = 21;

	private readonly GameFixture m_Game;

	public RoomDriver(GameFixture game)
	{
		m_Game = game;
	}

	/// <summary>
	/// The server puts the player in a room as its host at dancer position 0, with a second dancer
	/// (Ann) at position 1; as audience, the player watches Ann, the host.
	/// </summary>
	public RoomUI_Control EnterRoom(uint nRoomID, string strName, SongMode song = SongMode.Rhythm, RoleRoomType selfType = RoleRoomType.Dancer)
	{
		return EnterRoom(nRoomID, strName, song, RoomDanceMode.SINGLE, w =>
		{
			bool bDancer = selfType == RoleRoomType.Dancer;
			w.PutUShort((ushort)(bDancer ? 2 : 1));
			if (bDancer)
			{
				PutPlayer(w, GameFixture.RoleID, "Tess", RoleRoomType.Dancer, true, 0, RoleRoomState.Ready, RoomTeamColor.NONE, Sex_Type.None);
			}
			PutPlayer(w, OtherID, "Ann", RoleRoomType.Dancer, !bDancer, 1, RoleRoomState.Wait, RoomTeamColor.NONE, Sex_Type.None);
			w.PutUShort((ushort)(bDancer ? 0 : 1));
			if (!bDancer)
			{
				PutPlayer(w, GameFixture.RoleID, "Tess", RoleRoomType.Audience, false, 0, RoleRoomState.Wait, RoomTeamColor.NONE, Sex_Type.None);
			}
		});
	}

	/// <summary>
	/// The server puts the player in a room as its host at dancer position 0, with Bob, Ann and Ken
	/// at 1 to 3 (or only the first of them); in a team room Tess and Bob are red, Ann and Ken blue.
	/// </summary>
	public RoomUI_Control EnterRoomOfFour(uint nRoomID, string strName, SongMode song, RoomDanceMode mode = RoomDanceMode.SINGLE, int nDancers = 4)
	{
		return EnterRoom(nRoomID, strName, song, mode, w =>
		{
			w.PutUShort((ushort)nDancers);
			string[] names = { "Tess", "Bob", "Ann", "Ken" };
			uint[] ids = { GameFixture.RoleID, 21, 22, 23 };
			for (int i = 0; i < nDancers; i++)
			{
				RoomTeamColor color = mode != RoomDanceMode.TEAM ? RoomTeamColor.NONE : (i < 2 ? RoomTeamColor.RED : RoomTeamColor.BLUE);
				PutPlayer(w, ids[i], names[i], RoleRoomType.Dancer, i == 0, (byte)i, i == 0 ? RoleRoomState.Ready : RoleRoomState.Wait, color, i % 2 == 0 ? Sex_Type.Female : Sex_Type.Male);
			}
			w.PutUShort(0);
		});
	}

	/// <summary>
	/// The server's create-room reply; the players write the dancers and then the audience.
	/// </summary>
	private RoomUI_Control EnterRoom(uint nRoomID, string strName, SongMode song, RoomDanceMode mode, Action<NetWriteBuffer> writePlayers)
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
			w.PutByte((byte)song);
			w.PutByte(1);
			w.PutByte((byte)mode);
			w.PutFixLenBytes(new byte[] { 1, 1, 1, 1 });
			w.PutFixLenBytes(new byte[] { 1, 1, 1, 1 });
			writePlayers(w);
		});
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Room)));
		return RoomUI_Control.roomcontrol;
	}

	private static void PutPlayer(NetWriteBuffer w, uint nRoleID, string strName, RoleRoomType type, bool bHost, byte nPos, RoleRoomState state, RoomTeamColor color, Sex_Type sex)
	{
		w.PutUInt(nRoleID);
		w.PutString(strName);
		w.PutBool(bHost);
		w.PutByte((byte)type);
		w.PutByte(nPos);
		w.PutByte((byte)state);
		w.PutByte((byte)color);
		w.PutByte((byte)sex);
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

	/// <summary>
	/// Out of the room (through its world button if it shows) to the world; bCheckQuitTo also
	/// checks that the quit request asks for the world.
	/// </summary>
	public void LeaveRoom(bool bCheckQuitTo = false)
	{
		int nFrom = m_Game.Server.Requests.Count;
		if (UIMgr.IsUIShowing(UIFlag.UI_Room))
		{
			RoomUI_Control.roomcontrol.gameObject.SendMessage("ClickWorldBtn");
			GameServerRequest quit = m_Game.WaitRequest(new GameMsg_C2S_QuitRoom().getMsgType(), nFrom);
			if (bCheckQuitTo)
			{
				Assert.Equal((byte)RoomQuitTo.World, quit.Reader().GetByte());
			}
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

	/// <summary>
	/// Back from the results to the room, which the match no longer holds, and out to the world.
	/// </summary>
	public void LeaveScore(bool bCheckQuitTo = false)
	{
		UIMgr.GetUIWnd(UIFlag.UI_Score).gameObject.SendMessage("OnBackClick", (GameObject)null);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Room)));
		Assert.False(RoomData.HasInMatch);
		LeaveRoom(bCheckQuitTo);
	}

	/// <summary>
	/// The server prepares the room with the stage.
	/// </summary>
	public void Prepare(SongMode mode, string strStage)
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
	/// The server prepares the room with the stage; once the client has loaded, it starts it.
	/// </summary>
	public UIWnd StartMatch(SongMode mode, UIFlag flag, string strStage)
	{
		int nFrom = m_Game.Server.Requests.Count;
		Prepare(mode, strStage);
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(flag)));
		Assert.True(m_Game.RunUntil(() => m_Game.Server.Requests.Skip(nFrom).Any(r => r.m_nMsgType == 5184 && r.m_Body[0] == 100)));
		m_Game.Reply(5141, w => { });
		return UIMgr.GetUIWnd(flag);
	}

	/// <summary>
	/// The server ends the room with each dancer's mark and place (Tess at 0, Ann at 1); Tess has
	/// one Perfect and one Miss.
	/// </summary>
	public void EndMatch(uint[] marks, byte[] places)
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
	/// Waits for the song clock to reach the time.
	/// </summary>
	public void WaitSongTime(CMatchBase match, float fTime)
	{
		Assert.True(m_Game.RunUntil(() => match.CurrentTime >= fTime - 0.005f, 600));
	}

	/// <summary>
	/// Waits for the song clock, then taps the match's note balls shown, each by its place among them.
	/// </summary>
	public TranditionalBall[] TapNotes(CMatchBase match, float fTime, params int[] order)
	{
		WaitSongTime(match, fTime);
		TranditionalBall[] balls = match.GetComponentsInChildren<TranditionalBall>();
		foreach (int i in order)
		{
			balls[i].gameObject.SendMessage("OnPress", true);
		}
		return balls;
	}

	public static string Label(Component owner, string strField)
	{
		return Field<UILabel>(owner, strField).text;
	}
}
