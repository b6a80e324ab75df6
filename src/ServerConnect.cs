using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The TCP connection to the game server. A background thread connects and reads frames; the main
/// thread decodes them in GetMessage and writes queued messages in TrySendMsg. A frame is a ushort
/// body length, a ushort message id and the body, all little-endian.
/// </summary>
public class ServerConnect
{
	private const int FrameHeadSize = 4;

	private TcpClient m_Client;
	private NetworkStream m_Stream;
	private Thread m_ReadThread;
	private volatile bool m_bConnected;
	private bool m_bConnecting;

	// Frames read by the thread, and the connect and disconnect notices, in arrival order.
	private Queue<object> m_RecvQueue = new Queue<object>();
	private Queue<byte[]> m_SendQueue = new Queue<byte[]>();

	public bool IsConnected
	{
		get { return m_bConnected; }
	}

	public void InitServerConnect()
	{
		MsgFactoryBuilder.BuilderFactory();
	}

	/// <summary>
	/// Starts connecting in the background; a GAMEMSG_SYSTEM_connect reports the result. Ignored
	/// while a connection is up or being made.
	/// </summary>
	public void Connect(string strIP, int nPort)
	{
		lock (m_RecvQueue)
		{
			if (m_bConnected || m_bConnecting)
			{
				return;
			}
			m_bConnecting = true;
		}
		m_SendQueue.Clear();
		m_ReadThread = new Thread(() => ConnectAndRead(strIP, nPort));
		m_ReadThread.IsBackground = true;
		m_ReadThread.Start();
	}

	public void SendMessage(GameMsgBase msg)
	{
		m_SendQueue.Enqueue(EncodeFrame(msg));
	}

	public void TrySendMsg()
	{
		if (!m_bConnected)
		{
			return;
		}
		try
		{
			while (m_SendQueue.Count > 0)
			{
				byte[] frame = m_SendQueue.Peek();
				m_Stream.Write(frame, 0, frame.Length);
				m_SendQueue.Dequeue();
			}
		}
		catch (Exception e)
		{
			// The reader thread sees the same broken socket and reports the disconnect.
			Debug.LogWarning("ServerConnect: send failed: " + e.Message);
			m_Client.Close();
		}
	}

	/// <summary>
	/// The next incoming message, or null when none is waiting. Frames whose id has no product
	/// line in MsgFactory are skipped.
	/// </summary>
	public GameMsgBase GetMessage()
	{
		while (true)
		{
			object item;
			lock (m_RecvQueue)
			{
				if (m_RecvQueue.Count == 0)
				{
					return null;
				}
				item = m_RecvQueue.Dequeue();
			}

			GameMsgBase notice = item as GameMsgBase;
			if (notice != null)
			{
				return notice;
			}

			byte[] frame = (byte[])item;
			ushort nMsgType = BitConverter.ToUInt16(frame, 0);
			GameMsgBase msg = MsgFactory.CreateMsg(nMsgType);
			if (msg == null)
			{
				Debug.LogWarning("ServerConnect: no message is registered for id " + nMsgType);
				continue;
			}
			msg.doDecode(new NetReadBuffer(frame, 2, frame.Length - 2));
			return msg;
		}
	}

	/// <summary>
	/// The whole frame of a message: its body as doEncode writes it, behind the frame head.
	/// </summary>
	public static byte[] EncodeFrame(GameMsgBase msg)
	{
		NetWriteBuffer body = new NetWriteBuffer();
		msg.doEncode(body);
		return EncodeFrame(msg.getMsgType(), body.ToArray());
	}

	public static byte[] EncodeFrame(ushort nMsgType, byte[] body)
	{
		byte[] frame = new byte[FrameHeadSize + body.Length];
		BitConverter.GetBytes((ushort)body.Length).CopyTo(frame, 0);
		BitConverter.GetBytes(nMsgType).CopyTo(frame, 2);
		body.CopyTo(frame, FrameHeadSize);
		return frame;
	}

	/// <summary>
	/// Reads one frame; false when the stream ended before a whole frame came.
	/// </summary>
	public static bool ReadFrame(Stream stream, out ushort nMsgType, out byte[] body)
	{
		nMsgType = 0;
		body = null;
		byte[] head = new byte[FrameHeadSize];
		if (!ReadFull(stream, head))
		{
			return false;
		}
		nMsgType = BitConverter.ToUInt16(head, 2);
		body = new byte[BitConverter.ToUInt16(head, 0)];
		return ReadFull(stream, body);
	}

	private static bool ReadFull(Stream stream, byte[] buffer)
	{
		int nRead = 0;
		while (nRead < buffer.Length)
		{
			int n = stream.Read(buffer, nRead, buffer.Length - nRead);
			if (n <= 0)
			{
				return false;
			}
			nRead += n;
		}
		return true;
	}

	private void ConnectAndRead(string strIP, int nPort)
	{
		TcpClient client = new TcpClient();
		try
		{
			client.NoDelay = true;
			client.Connect(strIP, nPort);
		}
		catch (Exception e)
		{
			Debug.LogWarning("ServerConnect: connect to " + strIP + ":" + nPort + " failed: " + e.Message);
			client.Close();
			lock (m_RecvQueue)
			{
				m_bConnecting = false;
				m_RecvQueue.Enqueue(new GAMEMSG_SYSTEM_connect(false));
			}
			return;
		}

		m_Client = client;
		m_Stream = client.GetStream();
		lock (m_RecvQueue)
		{
			m_bConnected = true;
			m_bConnecting = false;
			m_RecvQueue.Enqueue(new GAMEMSG_SYSTEM_connect(true));
		}

		try
		{
			ushort nMsgType;
			byte[] body;
			while (ReadFrame(m_Stream, out nMsgType, out body))
			{
				byte[] frame = new byte[2 + body.Length];
				BitConverter.GetBytes(nMsgType).CopyTo(frame, 0);
				body.CopyTo(frame, 2);
				lock (m_RecvQueue)
				{
					m_RecvQueue.Enqueue(frame);
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("ServerConnect: connection lost: " + e.Message);
		}

		client.Close();
		lock (m_RecvQueue)
		{
			m_bConnected = false;
			m_RecvQueue.Enqueue(new GameMsgBase((int)GameMsgType.MSG_SYSTEM_DISCONNECT));
		}
	}
}
