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
		GameServerRequest login = m_Game.Server.Requests.First(r => r.m_nMsgType == (ushort)GameMsgType.EMSG_LOGIN);
		Assert.Equal(GameFixture.Account, login.Reader().GetPerfixString());
		Assert.Equal("Tess", NewPlayer.MainPlayer.RoleAttr.RoleName);
		Assert.True(UIMgr.IsUIShowing(UIFlag.UI_World));
	}
}
