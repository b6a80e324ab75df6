/*
 * Drives the running game client through its start-up flows and checks both the screens it reaches
 * and the requests it sends to the fixture's server. All tests share one GameFixture through the
 * "Game" collection, so they run one at a time against the same live game. Requests are recorded
 * in order, so a test notes the count before acting and inspects only the later ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class StartTests
{
	private readonly GameFixture m_Game;

	public StartTests(GameFixture game)
	{
		m_Game = game;
	}

	[Fact]
	public void LoginWithAKnownRoleReachesTheWorld()
	{
		// The recorded login request is read back to confirm that the fixture's account name is
		// the first string in its body.
		GameServerRequest login = m_Game.Server.Requests.First(r => r.m_nMsgType == (ushort)GameMsgType.EMSG_LOGIN);
		Assert.Equal(GameFixture.Account, login.Reader().GetPerfixString());
		Assert.Equal("Tess", NewPlayer.MainPlayer.RoleAttr.RoleName);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_World));
		Assert.False(GameFixture.Field<UIImageButton>(UIMgr.GetUIWnd(UIFlag.UI_World), "m_UCVIPRewardBtn").gameObject.activeSelf);
	}

	[Fact]
	public void ANewPlayersWelcomeEndsInTheTraditionGuideWhoseFinishIsReportedBeforeTheWorld()
	{
		// Clearing the flag makes the welcome treat the role as new, so it leads into the guide.
		NewPlayer.MainPlayer.RoleAttr.CompleteTeachGuide = false;
		NoviceTeachContr welcome = m_Game.Show<NoviceTeachContr>(UIFlag.UI_NoviceTeaching);
		int nFrom = m_Game.Server.Requests.Count;
		welcome.gameObject.SendMessage("OnWelcomEndEvent");
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_CompleteDanceAni().getMsgType(), nFrom));
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_Guide)));
		Assert.Equal(SystemTips.GetTipsContent("Guide_NpcName"), MainGame.NpcPlayer.RoleAttr.RoleName);

		UIMgr.GetUIWnd(UIFlag.UI_Guide).gameObject.SendMessage("OnClickFinish");
		// Both waits begin at nFrom, so only a finish request sent after the welcome ended is
		// counted.
		Assert.NotNull(m_Game.WaitRequest(new GameMsg_C2S_CompleteTeachGuide().getMsgType(), nFrom));
		// Reaching the world is given a limit of 600 here.
		Assert.True(m_Game.RunUntil(InTheWorld, 600));
		Assert.True(NewPlayer.MainPlayer.RoleAttr.CompleteTeachGuide);
		Assert.Null(MainGame.NpcPlayer);
	}

	[Fact]
	public void AGuideOpenedFromTheReviewListReturnsToTheWorld()
	{
		WorldUI_Control world = (WorldUI_Control)UIMgr.GetUIWnd(UIFlag.UI_World);
		world.gameObject.SendMessage("OnClick_ReviewTeaching");
		UIViewGuide_Ctrl review = GameFixture.Field<UIViewGuide_Ctrl>(world, "m_ViewGuide");
		Assert.True(review.gameObject.activeSelf);
		int nFrom = m_Game.Server.Requests.Count;
		review.transform.Find("ViewRhythm").gameObject.SendMessage("OnClick");
		Assert.True(m_Game.RunUntil(() => UIMgr.IsUIShowing(UIFlag.UI_GuideRhythm)));

		UIMgr.GetUIWnd(UIFlag.UI_GuideRhythm).gameObject.SendMessage("OnClickFinish");
		Assert.True(m_Game.RunUntil(InTheWorld, 600));
		// Finishing a guide opened from the review list must not send the teach-guide completion
		// request again.
		Assert.DoesNotContain(m_Game.Server.Requests.Skip(nFrom), r => r.m_nMsgType == new GameMsg_C2S_CompleteTeachGuide().getMsgType());
	}

	private static bool InTheWorld()
	{
		// The world counts as reached only when it is both showing and ready, not merely opened.
		return UIMgr.IsUIShowing(UIFlag.UI_World) && UIMgr.GetUIWnd(UIFlag.UI_World).ReadyShow;
	}
}
