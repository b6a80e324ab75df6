using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// A stand-in for the game server, not the real one. It serves one client at a time on 127.0.0.1
/// in the client's own framing, records every request, answers the login sequence (account,
/// server lines, role creation and the role data the world entry waits for) and the novice guides'
/// steps from the requests' own fields, and sends whatever replies its driver queues with Send. No
/// game rules: the features are open (all by default) and the VIP levels are as its
/// config/GameServer.ini says, every other list empty; platform sign-in is taken on trust and nothing is ever paid.
/// </summary>
public class GameServer
{
	private const int LineId = 1;
	private const string LineName = "Line 1";
	private const int LineLimit = 1000;

	private static readonly ushort s_MsgLogin = new GameMsg_C2S_Login().getMsgType();
	private static readonly ushort s_MsgCreateAccount = new GameMsg_C2S_CreateAccount().getMsgType();
	private static readonly ushort s_MsgGetServers = new GameMsg_Account_C2S_GetGameServersInfo().getMsgType();
	private static readonly ushort s_MsgCreateRole = new GameMsg_C2S_CreateRole().getMsgType();
	private static readonly ushort s_MsgGetAllActivities = new GameMsg_C2S_GetAllActivitiesInfo().getMsgType();
	private static readonly ushort s_MsgGetAnnouncement = new GameMsg_C2S_GetAnnouncement().getMsgType();
	private static readonly ushort s_MsgSelectFace = new GameMsg_C2S_SelectFace().getMsgType();
	private static readonly ushort s_MsgCompleteDanceAni = new GameMsg_C2S_CompleteDanceAni().getMsgType();
	private static readonly ushort s_MsgCompleteTeachGuide = new GameMsg_C2S_CompleteTeachGuide().getMsgType();
	private static readonly ushort s_MsgCompleteProcGuide = new GameMsg_C2S_CompleteProcGuide().getMsgType();

	private TcpListener m_Listener;
	private Thread m_AcceptThread;
	private TcpClient m_Client;
	private volatile bool m_bRunning;

	private List<GameServerRequest> m_Requests = new List<GameServerRequest>();
	// Frames queued while no client is connected, written when the next one connects.
	private Queue<byte[]> m_PendingFrames = new Queue<byte[]>();

	// Password hashes of the accounts registered here; the roles made here, by account.
	private Dictionary<string, byte[]> m_Passwords = new Dictionary<string, byte[]>();
	private Dictionary<string, PlayerAttr> m_Roles = new Dictionary<string, PlayerAttr>();
	private string m_strAccount = null;

	public int Port
	{
		get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
	}

	/// <summary>
	/// Every request received so far, in order.
	/// </summary>
	public List<GameServerRequest> Requests
	{
		get
		{
			lock (m_Requests)
			{
				return new List<GameServerRequest>(m_Requests);
			}
		}
	}

	public void Start(int nPort)
	{
		m_Listener = new TcpListener(IPAddress.Loopback, nPort);
		m_Listener.Start();
		m_bRunning = true;
		m_AcceptThread = new Thread(AcceptLoop);
		m_AcceptThread.IsBackground = true;
		m_AcceptThread.Start();
	}

	public void Stop()
	{
		m_bRunning = false;
		m_Listener.Stop();
		lock (m_PendingFrames)
		{
			if (m_Client != null)
			{
				m_Client.Close();
			}
		}
		m_AcceptThread.Join();
	}

	/// <summary>
	/// A role the account already has, as its driver sets it up.
	/// </summary>
	public void AddRole(string strAccount, PlayerAttr role)
	{
		m_Roles[strAccount] = role;
	}

	public void Send(GameMsgBase msg)
	{
		SendFrame(ServerConnect.EncodeFrame(msg));
	}

	public void Send(ushort nMsgType, byte[] body)
	{
		SendFrame(ServerConnect.EncodeFrame(nMsgType, body));
	}

	private void SendFrame(byte[] frame)
	{
		lock (m_PendingFrames)
		{
			if (m_Client == null)
			{
				m_PendingFrames.Enqueue(frame);
				return;
			}
			try
			{
				m_Client.GetStream().Write(frame, 0, frame.Length);
			}
			catch (Exception e)
			{
				Console.WriteLine("GameServer: send failed: " + e.Message);
			}
		}
	}

	private void AcceptLoop()
	{
		while (m_bRunning)
		{
			TcpClient client;
			try
			{
				client = m_Listener.AcceptTcpClient();
			}
			catch (Exception)
			{
				// Stop closed the listener.
				return;
			}
			client.NoDelay = true;
			lock (m_PendingFrames)
			{
				m_Client = client;
				m_strAccount = null;
				while (m_PendingFrames.Count > 0)
				{
					byte[] frame = m_PendingFrames.Dequeue();
					client.GetStream().Write(frame, 0, frame.Length);
				}
			}

			try
			{
				ushort nMsgType;
				byte[] body;
				while (ServerConnect.ReadFrame(client.GetStream(), out nMsgType, out body))
				{
					GameServerRequest request = new GameServerRequest(nMsgType, body);
					// Answered before it is recorded, so a reply its driver queues on seeing it comes after.
					Answer(request);
					lock (m_Requests)
					{
						m_Requests.Add(request);
					}
				}
			}
			catch (Exception e)
			{
				if (m_bRunning)
				{
					Console.WriteLine("GameServer: connection ended: " + e.Message);
				}
			}

			lock (m_PendingFrames)
			{
				m_Client = null;
			}
			client.Close();
		}
	}

	#region login sequence and novice guides
	private void Answer(GameServerRequest request)
	{
		if (request.m_nMsgType == s_MsgLogin)
		{
			OnLogin(request.Reader());
		}
		else if (request.m_nMsgType == s_MsgCreateAccount)
		{
			OnCreateAccount(request.Reader());
		}
		else if (request.m_nMsgType == s_MsgGetServers)
		{
			OnGetServers();
		}
		else if (request.m_nMsgType == s_MsgCreateRole)
		{
			OnCreateRole(request.Reader());
		}
		else if (request.m_nMsgType == s_MsgGetAllActivities)
		{
			OnGetAllActivities();
		}
		else if (request.m_nMsgType == s_MsgGetAnnouncement)
		{
			OnGetAnnouncement(request.Reader());
		}
		else if (request.m_nMsgType == s_MsgSelectFace)
		{
			OnSelectFace();
		}
		else if (request.m_nMsgType == s_MsgCompleteDanceAni)
		{
			OnCompleteDanceAni();
		}
		else if (request.m_nMsgType == s_MsgCompleteTeachGuide)
		{
			OnCompleteTeachGuide();
		}
		else if (request.m_nMsgType == s_MsgCompleteProcGuide)
		{
			OnCompleteProcGuide(request.Reader());
		}
	}

	/// <summary>
	/// An account registered here must give its password; any other name (a platform sign-in)
	/// is taken as given. A known role gets its data at once, a new account is asked to make one.
	/// </summary>
	private void OnLogin(NetReadBuffer DataIn)
	{
		string strAccount = DataIn.GetPerfixString();
		byte[] arPwd = DataIn.GetFixLenBytes();

		byte[] arKnownPwd;
		NetWriteBuffer result = new NetWriteBuffer();
		if (m_Passwords.TryGetValue(strAccount, out arKnownPwd) && !arKnownPwd.SequenceEqual(arPwd))
		{
			result.PutByte(1);
			result.PutString("Login_WrongPwd");
			Send((ushort)GameMsgType.MSG_ACCOUNT_LoginResult, result.ToArray());
			return;
		}
		result.PutByte(0);
		result.PutString(string.Empty);
		Send((ushort)GameMsgType.MSG_ACCOUNT_LoginResult, result.ToArray());

		EnterAccount(strAccount);
	}

	private void OnCreateAccount(NetReadBuffer DataIn)
	{
		string strAccount = DataIn.GetPerfixString();
		byte[] arPwd = DataIn.GetFixLenBytes();

		NetWriteBuffer result = new NetWriteBuffer();
		if (m_Passwords.ContainsKey(strAccount))
		{
			result.PutByte(0);
			result.PutString("Login_RegAccExist");
			Send((ushort)GameMsgType.MSG_ACCOUNT_CreateAccountRes, result.ToArray());
			return;
		}
		m_Passwords[strAccount] = arPwd;
		result.PutByte(1);
		result.PutString(string.Empty);
		Send((ushort)GameMsgType.MSG_ACCOUNT_CreateAccountRes, result.ToArray());

		EnterAccount(strAccount);
	}

	private void EnterAccount(string strAccount)
	{
		m_strAccount = strAccount;
		PlayerAttr role;
		if (m_Roles.TryGetValue(strAccount, out role))
		{
			SendRoleData(role);
		}
		else
		{
			// No loading adverts.
			NetWriteBuffer require = new NetWriteBuffer();
			require.PutUShort(0);
			Send((ushort)GameMsgType.MSG_S2C_RequireCreateRole, require.ToArray());
		}
	}

	private void OnGetServers()
	{
		NetWriteBuffer res = new NetWriteBuffer();
		res.PutInt(LineId);
		res.PutUShort(1);
		res.PutInt(LineId);
		res.PutString(LineName);
		res.PutInt(m_strAccount == null ? 0 : 1);
		res.PutInt(LineLimit);
		res.PutByte(0);
		res.PutBool(false);
		Send((ushort)GameMsgType.MSG_Account_S2C_GetGameServersInfoRes, res.ToArray());
	}

	/// <summary>
	/// The new role is what the request asked for, at level 1.
	/// </summary>
	private void OnCreateRole(NetReadBuffer DataIn)
	{
		if (m_strAccount == null)
		{
			return;
		}
		PlayerAttr role = new PlayerAttr();
		role.RoleID = (uint)(m_Roles.Count + 1);
		role.RoleName = DataIn.GetPerfixString();
		role.Signature = DataIn.GetPerfixString();
		role.IsBoy = (Sex_Type)DataIn.GetByte() == Sex_Type.Male;
		role.SkinColor = DataIn.GetByte();
		// The sign of the birthday (year, month, day), numbered from Aquarius as the client's create
		// window numbers them.
		DataIn.GetPerfixString();
		int nDate = int.Parse(DataIn.GetPerfixString()) * 100 + int.Parse(DataIn.GetPerfixString());
		int[] arSignStart = { 120, 219, 321, 420, 521, 622, 723, 823, 923, 1024, 1123, 1222 };
		role.Constellation = (byte)((arSignStart.Count(n => nDate >= n) + 11) % 12);
		role.Level = 1;
		role.CurLineID = LineId;
		role.CurLineName = LineName;
		role.PlayerServerName = LineName;
		m_Roles[m_strAccount] = role;

		SendRoleData(role);
	}

	/// <summary>
	/// The style is taken, with no clothes given.
	/// </summary>
	private void OnSelectFace()
	{
		NetWriteBuffer res = new NetWriteBuffer();
		res.PutByte(1);
		res.PutUShort(0);
		Send(new GameMsg_S2C_SelectFaceRes().getMsgType(), res.ToArray());
	}

	private void OnCompleteDanceAni()
	{
		PlayerAttr role;
		if (m_strAccount != null && m_Roles.TryGetValue(m_strAccount, out role))
		{
			role.CompleteDanceAni = true;
		}
		Send(new GameMsg_S2C_CompleteDanceAniSuc());
	}

	private void OnCompleteTeachGuide()
	{
		PlayerAttr role;
		if (m_strAccount != null && m_Roles.TryGetValue(m_strAccount, out role))
		{
			role.CompleteTeachGuide = true;
		}
		Send(new GameMsg_S2C_CompleteTeachGuideSec());
	}

	private void OnCompleteProcGuide(NetReadBuffer DataIn)
	{
		PlayerAttr role;
		if (m_strAccount != null && m_Roles.TryGetValue(m_strAccount, out role))
		{
			role.CompleteProcGuide = (ProcGuide)DataIn.GetByte();
		}
		Send(new GameMsg_S2C_CompleteProcGuideSec());
	}

	/// <summary>
	/// The role's named packets, then the black list, mall goods and dance group the world entry
	/// waits for.
	/// </summary>
	private void SendRoleData(PlayerAttr role)
	{
		NetWriteBuffer res = new NetWriteBuffer();
		// Payment string: account and server id.
		res.PutString(m_strAccount + "_" + LineId);
		res.PutUShort(8);

		NetWriteBuffer packet = new NetWriteBuffer();
		WriteRoleAttr(packet, role);
		PutPacket(res, "RoleAttr", packet);

		// Music boards and guide music: none.
		packet = new NetWriteBuffer();
		packet.PutUShort(0);
		packet.PutUShort(0);
		PutPacket(res, "MusicBoard", packet);

		packet = new NetWriteBuffer();
		packet.PutUShort(0);
		PutPacket(res, "BGM", packet);

		packet = new NetWriteBuffer();
		WriteSystemSetting(packet);
		PutPacket(res, "SystemSetting", packet);

		// Hot goods for boys and for girls: none.
		packet = new NetWriteBuffer();
		packet.PutUShort(0);
		packet.PutUShort(0);
		PutPacket(res, "MallDataMgr", packet);

		// No couple.
		packet = new NetWriteBuffer();
		packet.PutUInt(0);
		PutPacket(res, "Couple", packet);

		// The role's VIP state as its driver set it (no growth, no expiry), then the VIP levels.
		packet = new NetWriteBuffer();
		packet.PutBool(role.IsVIP);
		packet.PutUShort(role.VIPLevel);
		packet.PutInt(0);
		packet.PutUInt(0);
		packet.PutBool(false);
		WriteVIPLevels(packet);
		PutPacket(res, "VIP", packet);

		// No festival running.
		packet = new NetWriteBuffer();
		packet.PutInt(0);
		PutPacket(res, "AllActivitiesConfig", packet);

		Send((ushort)GameMsgType.MSG_S2C_CreateRoleSuc, res.ToArray());

		NetWriteBuffer black = new NetWriteBuffer();
		black.PutUShort(0);
		Send((ushort)GameMsgType.OP_GetBlackListRes, black.ToArray());

		// Batch 1 of 1, no goods.
		NetWriteBuffer goods = new NetWriteBuffer();
		goods.PutUShort(1);
		goods.PutUShort(1);
		goods.PutUShort(0);
		Send((ushort)GameMsgType.OP_GetAllGoods, goods.ToArray());

		// No dance group.
		NetWriteBuffer group = new NetWriteBuffer();
		group.PutUInt(0);
		group.PutBool(false);
		Send((ushort)GameMsgType.OP_DanceGroupInfoRes, group.ToArray());
	}

	/// <summary>
	/// No activities: the seven common blocks of no type, the fresher block closed, no mall share.
	/// </summary>
	private void OnGetAllActivities()
	{
		NetWriteBuffer res = new NetWriteBuffer();
		for (int i = 0; i < 7; i++)
		{
			res.PutByte(0);
		}
		res.PutBool(false);
		res.PutByte(0);
		Send(new GameMsg_S2C_GetAllActivitiesInfoSuc().getMsgType(), res.ToArray());
	}

	/// <summary>
	/// No announcements, at version 0: a client holding that version is told it is up to date,
	/// any other gets version 0 and an empty list.
	/// </summary>
	private void OnGetAnnouncement(NetReadBuffer DataIn)
	{
		if (DataIn.GetInt() == 0)
		{
			Send(new GameMsg_S2C_AnnoucementUpdated().getMsgType(), new byte[0]);
		}
		else
		{
			NetWriteBuffer res = new NetWriteBuffer();
			res.PutInt(0);
			res.PutUShort(0);
			Send(new GameMsg_S2C_UpdateAnnouncement().getMsgType(), res.ToArray());
		}
	}

	private static void PutPacket(NetWriteBuffer DataOut, string strName, NetWriteBuffer packet)
	{
		DataOut.PutString(strName);
		DataOut.PutFixLenBytes(packet.ToArray());
	}

	// In the order of PlayerAttr.doDecode.
	private static void WriteRoleAttr(NetWriteBuffer DataOut, PlayerAttr role)
	{
		DataOut.PutUInt(role.RoleID);
		DataOut.PutString(role.RoleName);
		DataOut.PutBool(role.IsBoy);
		DataOut.PutByte(role.SkinColor);
		DataOut.PutUShort(role.Level);
		DataOut.PutInt(role.Exp);
		DataOut.PutUInt(role.Money);
		DataOut.PutUInt(role.Pt);
		DataOut.PutUInt(role.PtBind);
		DataOut.PutInt(role.Change);
		DataOut.PutByte(role.Constellation);
		DataOut.PutString(role.Signature);
		DataOut.PutBool(role.IsVIP);
		DataOut.PutUShort(role.VIPLevel);
		DataOut.PutString(role.DanceGroup);
		DataOut.PutByte(role.DanceGroupPos);
		DataOut.PutByte(role.BadgeId);
		DataOut.PutByte(role.EffectId);
		DataOut.PutByte(role.BadgeGridNum);
		DataOut.PutInt(role.TransformID);
		DataOut.PutBool(role.HasFirstReCharge);
		DataOut.PutBool(role.CompleteTeachGuide);
		DataOut.PutBool(role.CompleteDanceAni);
		DataOut.PutInt((int)role.CompleteProcGuide);
		DataOut.PutInt(role.CurLineID);
		DataOut.PutString(role.CurLineName);
		DataOut.PutBool(role.EnableAudition);
		DataOut.PutString(role.PlayerServerName);
	}

	// In the order of VIPData.LoadVIPPrivilege and CVIPPrivilegeInfo.DoDecode: the levels of the
	// stand-in's own config/GameServer.ini, [VIP] Levels and one line a level; no items given.
	private static void WriteVIPLevels(NetWriteBuffer DataOut)
	{
		XQIni ini = new XQIni();
		ini.LoadIni(GlobalValue.s_ConfDir + "GameServer.ini", false, true);
		ushort nLevels = (ushort)ini.GetInt("VIP", "Levels", 0);
		DataOut.PutUShort(nLevels);
		DataOut.PutUShort(nLevels);
		for (ushort i = 1; i <= nLevels; i++)
		{
			string[] v = ini.GetString("VIP", i.ToString(), string.Empty).Split(',');
			DataOut.PutUShort(i);
			DataOut.PutInt(int.Parse(v[0]));
			for (int j = 1; j <= 5; j++)
			{
				DataOut.PutBool(v[j] != "0");
			}
			DataOut.PutByte(byte.Parse(v[6]));
			DataOut.PutByte(byte.Parse(v[7]));
			DataOut.PutString(v[8]);
			DataOut.PutUShort(0);
			DataOut.PutInt(int.Parse(v[9]));
			DataOut.PutBool(v[10] != "0");
			DataOut.PutUShort(ushort.Parse(v[11]));
			DataOut.PutUShort(ushort.Parse(v[12]));
		}
	}

	// In the order of CSystemInfoManager.LoadSystemSetInfo: the function switches and the features the
	// client has are open unless the stand-in's own config/GameServer.ini closes one (0).
	private static void WriteSystemSetting(NetWriteBuffer DataOut)
	{
		XQIni open = new XQIni();
		open.LoadIni(GlobalValue.s_ConfDir + "GameServer.ini", false, true);
		FunctionSwitch[] switches = (FunctionSwitch[])Enum.GetValues(typeof(FunctionSwitch));
		DataOut.PutUShort((ushort)switches.Length);
		foreach (FunctionSwitch s in switches)
		{
			DataOut.PutUShort((ushort)s);
			DataOut.PutBool(IsOpen(open, s.ToString()));
		}
		DataOut.PutBool(IsOpen(open, "FirstRecharge"));
		DataOut.PutBool(IsOpen(open, "Recharge"));
		DataOut.PutUInt(0);
		DataOut.PutUShort(0);
		DataOut.PutInt(0);
		DataOut.PutInt(0);
		DataOut.PutBool(IsOpen(open, "Invitation"));
		DataOut.PutString(string.Empty);
		DataOut.PutByte(0);
		DataOut.PutBool(false);
		DataOut.PutUShort(0);
		DataOut.PutInt(0);
		DataOut.PutBool(IsOpen(open, "Charge"));
		DataOut.PutBool(IsOpen(open, "LuckyDraw"));
		DataOut.PutBool(IsOpen(open, "Wedding"));
		DataOut.PutUShort(0);
		DataOut.PutUShort(0);
		DataOut.PutUShort(0);
		DataOut.PutBool(IsOpen(open, "Voice"));
		DataOut.PutUShort(1000);
		DataOut.PutBool(IsOpen(open, "Lantern"));
		DataOut.PutString(string.Empty);
		DataOut.PutInt(0);
	}

	private static bool IsOpen(XQIni open, string strFeature)
	{
		return open.GetInt("Open", strFeature, 1) != 0;
	}
	#endregion
}
