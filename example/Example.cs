using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start. It does Unity's part and no more: points the engine at example/app, starts the
/// game-server stand-in at the port config/Servers.ini gives, builds the scenes' objects and runs
/// frames, printing the requests the server got and the windows opened, until the client is in
/// the world or the frame limit. Where a phone has a player's finger or the platform SDK, it sends
/// the same messages they would.
/// </summary>
public static class Example
{
	public const int FrameLimit = 6000;
	private const string Account = "player1";
	private const string RoleName = "Anna";

	public static int Main(string[] args)
	{
		// GlobalValue.AppDir is dataPath + "/../", as on a desktop player.
		string strAppDir = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "../../../app"));
		GameServer server = Start(strAppDir);
		if (server == null)
		{
			Console.WriteLine("No config/Servers.ini or res/StaticData under " + strAppDir);
			return 1;
		}
		Console.WriteLine("server stand-in on 127.0.0.1:" + server.Port);

		bool bInGame = LogIn(server, Account, RoleName, true);
		PlayerAttr role = bInGame ? NewPlayer.MainPlayer.RoleAttr : null;
		Console.WriteLine(bInGame ? "in the world as " + role.RoleName + ", " + SystemTips.GetTipsContent(role.GetConstellationByID(role.Constellation)) : "not in the world after " + FrameLimit + " frames");
		server.Stop();
		return bInGame ? 0 : 1;
	}

	/// <summary>
	/// Points the engine at the app folder, starts the server and photo stand-ins at the ports its
	/// config/Servers.ini gives, and puts the start scene's first object in place.
	/// </summary>
	public static GameServer Start(string strAppDir)
	{
		Application.dataPath = Path.Combine(strAppDir, "Data");
		if (!File.Exists(GlobalValue.s_ConfDir + "Servers.ini") || !Directory.Exists(GlobalValue.s_StaDataDir))
		{
			return null;
		}

		GameServer server = new GameServer();
		server.Start(ServerSetting.ServerPort);
		new PhotoServer().Start(ServerSetting.UploadPort, ServerSetting.DownloadPort);

		Application.levelBuilder = BuildLevel;
		Place<LogoMoive>("LogoMoive");
		return server;
	}

	/// <summary>
	/// Runs frames, doing the player's and the platform's part of the login, until the client is in
	/// the world or the frame limit.
	/// </summary>
	public static bool LogIn(GameServer server, string strAccount, string strRoleName, bool bPrint)
	{
		int nRequests = 0;
		HashSet<UIFlag> showing = new HashSet<UIFlag>();
		bool bTapped = false;
		bool bSeenThirdLogin = false;
		bool bSignedIn = false;
		bool bRoleMade = false;
		bool bStyleChosen = false;
		bool bWelcomeEnded = false;
		bool bGuideFinished = false;
		bool bBoardPressed = false;
		int nSettledFrames = 0;
		bool bInGame = false;
		for (int nFrame = 0; nFrame < FrameLimit && !bInGame && !Application.quitRequested; nFrame++)
		{
			EngineLoop.RunFrame();
			// Lets the replies of the server's thread arrive.
			Thread.Sleep(2);

			// The player taps the login screen once its resources are loaded.
			if (!bTapped && MainGame.maingame != null && MainGame.maingame.AlreadyInitRequiredRes)
			{
				GameObject.Find("LoginUI").SendMessage("OnPress", true);
				bTapped = true;
			}
			// The platform SDK answers the sign-in request a frame after the login object started.
			GameObject thirdLogin = GameObject.Find("UI_ThirdLogin");
			if (!bSignedIn && bSeenThirdLogin && thirdLogin != null)
			{
				thirdLogin.SendMessage("OnMessageVietnam", "stand-in-token&@&" + strAccount + "&@&");
				bSignedIn = true;
			}
			bSeenThirdLogin = thirdLogin != null;
			// The player names the new role, picks a summer birthday in the phone's date picker, which
			// sends day, month and year, and presses create.
			if (!bRoleMade && UIMgr.IsUIShowing(UIFlag.UI_CreateRole))
			{
				UIWnd wnd = UIMgr.GetUIWnd(UIFlag.UI_CreateRole);
				wnd.transform.Find("m_InputNickName").GetComponentInChildren<UIInput>().text = strRoleName;
				wnd.gameObject.SendMessage("GetAndroidMsgDay", "1");
				wnd.gameObject.SendMessage("GetAndroidMsgMonth", "7");
				wnd.gameObject.SendMessage("GetAndroidMsgYear", "1990");
				wnd.gameObject.SendMessage("OnClickCreateBtn");
				bRoleMade = true;
			}
			// A new role is welcomed: the player taps a style once the welcome has started, and the
			// scene's FSM ends the welcome once the style's clothes are on.
			NoviceTeachSceneBehaviour welcome = CSceneBehaviour.Current as NoviceTeachSceneBehaviour;
			if (welcome != null && UIMgr.IsUIShowing(UIFlag.UI_NoviceTeaching))
			{
				GameObject teaching = UIMgr.GetUIWnd(UIFlag.UI_NoviceTeaching).gameObject;
				List<string> events = welcome.NoviceTeachCtrlFsm.Fsm.m_SentEvents;
				if (!bStyleChosen && events.Contains("start"))
				{
					teaching.SendMessage("OnSelectStyle", 1);
					bStyleChosen = true;
				}
				if (!bWelcomeEnded && events.Contains("finish_cloth"))
				{
					teaching.SendMessage("OnWelcomEndEvent");
					bWelcomeEnded = true;
				}
			}
			// The player goes through the dance guide to its end.
			if (!bGuideFinished && UIMgr.IsUIShowing(UIFlag.UI_Guide))
			{
				UIMgr.GetUIWnd(UIFlag.UI_Guide).gameObject.SendMessage("OnClickFinish");
				bGuideFinished = true;
			}
			// The world's procedural guide points at the personal board first; the player presses it.
			if (!bBoardPressed && MainLogic.ProcGuideStep == ProcGuide.World_ToPressBoard && UIMgr.IsUIShowing(UIFlag.UI_World) && UIMgr.GetUIWnd(UIFlag.UI_World).ReadyShow)
			{
				Transform board = UIMgr.GetUIWnd(UIFlag.UI_World).transform.Find("PersonalBoard");
				if (board != null)
				{
					board.gameObject.SendMessage("OnBoardClick", SendMessageOptions.DontRequireReceiver);
				}
				bBoardPressed = true;
			}
			// The first entry opens the activity building; the player returns from it to the world.
			if (NewPlayer.MainPlayer != null && UIMgr.IsUIShowing(UIFlag.UI_Activity))
			{
				UIMgr.GetUIWnd(UIFlag.UI_Activity).gameObject.SendMessage("OnClickReturn");
			}
			List<GameServerRequest> requests = server.Requests;
			for (; bPrint && nRequests < requests.Count; nRequests++)
			{
				ushort nMsgType = requests[nRequests].m_nMsgType;
				Console.WriteLine("frame " + nFrame + ": server got " + nMsgType + " " + Enum.GetName(typeof(GameMsgType), (int)nMsgType));
			}
			foreach (UIFlag flag in Enum.GetValues(typeof(UIFlag)))
			{
				if (bPrint && UIMgr.IsUIShowing(flag) != showing.Contains(flag))
				{
					Console.WriteLine("frame " + nFrame + ": window " + flag + (showing.Contains(flag) ? " closed" : " shown"));
					if (!showing.Remove(flag))
					{
						showing.Add(flag);
					}
				}
			}

			// In the world once its window is ready and the procedural guide's first step done or not
			// begun, with a few frames more for the last requests to arrive.
			bool bSettled = NewPlayer.MainPlayer != null && UIMgr.IsUIShowing(UIFlag.UI_World) && UIMgr.GetUIWnd(UIFlag.UI_World).ReadyShow
				&& (bBoardPressed || MainLogic.ProcGuideStep != ProcGuide.World_ToPressBoard);
			nSettledFrames = bSettled ? nSettledFrames + 1 : 0;
			bInGame = nSettledFrames > 10;
		}
		return bInGame;
	}

	// The objects of a scene, woken in the order Unity wakes them.
	private static void BuildLevel(string strLevel)
	{
		if (strLevel == "GameStart")
		{
			Place<GameStart>("GameStart");
			Place<MainGame>("MainGame");
			Place<MainLogic>("MainLogic");
			Place<LoginUI_Control>("LoginUI");
		}
	}

	// No scene files exist: an object is the blank placeholder of its name carrying its component.
	private static T Place<T>(string strName) where T : Component
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(strName));
		go.name = strName;
		return go.GetComponent<T>();
	}
}
