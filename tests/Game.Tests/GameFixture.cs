using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The client, started once for every test as the example starts it, and logged in to the world as
/// a role that has done its guides; the game-server stand-in is the other end. The app folder is a
/// copy of example/app whose Servers.ini names free ports.
/// </summary>
public class GameFixture : IDisposable
{
	public const string Account = "tester";
	public const uint RoleID = 7;

	public readonly string AppDir;
	public readonly GameServer Server;

	public GameFixture()
	{
		AppDir = CopyApp();
		Server = Example.Start(AppDir);
		PlayerAttr role = new PlayerAttr();
		role.RoleID = RoleID;
		role.RoleName = "Tess";
		role.IsBoy = false;
		role.Level = 10;
		role.Money = 5000;
		role.Pt = 300;
		role.CompleteTeachGuide = true;
		role.CompleteDanceAni = true;
		role.CompleteProcGuide = ProcGuide.Finish;
		role.CurLineID = 1;
		role.CurLineName = "Line 1";
		Server.AddRole(Account, role);
		if (!Example.LogIn(Server, Account, role.RoleName, false))
		{
			throw new InvalidOperationException("the client did not reach the world");
		}
	}

	public void Dispose()
	{
		Server.Stop();
	}

	/// <summary>
	/// Runs frames, letting the server's replies arrive, until the condition holds or the limit.
	/// </summary>
	public bool RunUntil(Func<bool> done, int nFrameLimit = 300)
	{
		for (int i = 0; i < nFrameLimit; i++)
		{
			if (done())
			{
				return true;
			}
			EngineLoop.RunFrame();
			Thread.Sleep(2);
		}
		return done();
	}

	public void Frames(int nCount)
	{
		RunUntil(() => false, nCount);
	}

	/// <summary>
	/// The last request of this id that reached the server after nFrom requests, waiting for it.
	/// </summary>
	public GameServerRequest WaitRequest(int nMsgType, int nFrom)
	{
		GameServerRequest found = null;
		RunUntil(() => (found = Server.Requests.Skip(nFrom).LastOrDefault(r => r.m_nMsgType == nMsgType)) != null);
		return found;
	}

	/// <summary>
	/// Sends a reply body written by the test, then runs frames until the client has it.
	/// </summary>
	public void Reply(int nMsgType, Action<NetWriteBuffer> write, int nFrames = 10)
	{
		NetWriteBuffer body = new NetWriteBuffer();
		write(body);
		Server.Send((ushort)nMsgType, body.ToArray());
		Frames(nFrames);
	}

	/// <summary>
	/// A world building clicked (its handler on the world scene) opens the window.
	/// </summary>
	public void ClickWorld(string strHandler, UIFlag flag)
	{
		CSceneBehaviour.Current.gameObject.SendMessage(strHandler);
		Assert.True(RunUntil(() => UIMgr.IsUIShowing(flag)), flag + " did not open");
	}

	public T Show<T>(UIFlag flag, object data = null) where T : UIWnd
	{
		UIMgr.ShowUISync(flag, data);
		Frames(2);
		return (T)UIMgr.GetUIWnd(flag);
	}

	/// <summary>
	/// A part of a window or other object through its fields; a path of field names goes deeper.
	/// </summary>
	public static T Field<T>(object owner, string strPath)
	{
		object part = owner;
		foreach (string strName in strPath.Split('/'))
		{
			part = FindField(part.GetType(), strName).GetValue(part);
		}
		return (T)part;
	}

	private static FieldInfo FindField(Type type, string strName)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(strName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null)
			{
				return f;
			}
		}
		throw new MissingFieldException(type.Name, strName);
	}

	/// <summary>
	/// The component of this name among the owner's children.
	/// </summary>
	public static T Part<T>(Component owner, string strName) where T : Component
	{
		return owner.GetComponentsInChildren<T>(true).Last(c => c.name == strName);
	}

	/// <summary>
	/// The yes button of the tips box that shows.
	/// </summary>
	public static void PressYes()
	{
		UnityEngine.Object.FindObjectOfType<TipsBoxControl>().gameObject.SendMessage("OnClickYes");
	}

	/// <summary>
	/// A finger pressed on the list, dragged it sideways by fDeltaX and lifted.
	/// </summary>
	public static void Drag(Component list, float fDeltaX)
	{
		list.gameObject.SendMessage("OnPress", true);
		list.gameObject.SendMessage("OnDrag", new Vector2(fDeltaX, 0f));
		list.gameObject.SendMessage("OnPress", false);
	}

	public static string CopyApp()
	{
		string strSource = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../example/app"));
		string strTarget = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		foreach (string strFile in Directory.GetFiles(strSource, "*", SearchOption.AllDirectories))
		{
			string strCopy = Path.Combine(strTarget, Path.GetRelativePath(strSource, strFile));
			Directory.CreateDirectory(Path.GetDirectoryName(strCopy));
			File.Copy(strFile, strCopy);
		}
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		TcpListener photoProbe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		photoProbe.Start();
		int nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
		int nPhotoPort = ((IPEndPoint)photoProbe.LocalEndpoint).Port;
		probe.Stop();
		photoProbe.Stop();
		string strIni = Path.Combine(strTarget, "config/Servers.ini");
		File.WriteAllText(strIni, File.ReadAllText(strIni).Replace("ServerPort=9600", "ServerPort=" + nPort).Replace("Port=9601", "Port=" + nPhotoPort));
		return strTarget;
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
