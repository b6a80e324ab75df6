using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the game-server stand-in on its own: GameServer APPDIR (the folder holding config/, by
/// default the current one) listens on 127.0.0.1 at the port APPDIR/config/Servers.ini gives, with
/// the photo stand-in at its upload and download ports, and prints each request until stopped.
/// </summary>
public static class GameServerProgram
{
	public static void Main(string[] args)
	{
		string strAppDir = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
		// GlobalValue.AppDir is dataPath + "/../", as on a desktop player.
		Application.dataPath = Path.Combine(strAppDir, "Data");

		GameServer server = new GameServer();
		server.Start(ServerSetting.ServerPort);
		new PhotoServer().Start(ServerSetting.UploadPort, ServerSetting.DownloadPort);
		Console.WriteLine("GameServer stand-in on 127.0.0.1:" + server.Port);

		bool bStop = false;
		Console.CancelKeyPress += (sender, e) => { e.Cancel = true; bStop = true; };
		int nPrinted = 0;
		while (!bStop)
		{
			List<GameServerRequest> requests = server.Requests;
			for (; nPrinted < requests.Count; nPrinted++)
			{
				Console.WriteLine("request " + requests[nPrinted].m_nMsgType + ", " + requests[nPrinted].m_Body.Length + " bytes");
			}
			Thread.Sleep(100);
		}
		server.Stop();
	}
}
