using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The message processors of one behaviour, one or more per message id. NetMsgMap hands every
/// incoming message to each observer whose behaviour still exists.
/// </summary>
public class NetObserver
{
	MonoBehaviour m_Owner;
	Dictionary<ushort, List<NetMsgProcessor>> m_Processors = new Dictionary<ushort, List<NetMsgProcessor>>();

	public NetObserver(MonoBehaviour owner)
	{
		m_Owner = owner;
		NetMsgMap.AddObserver(this);
	}

	public bool IsAlive
	{
		get { return m_Owner != null; }
	}

	public void AddNetMsgProcessor(int nMsgType, NetMsgProcessor processor)
	{
		List<NetMsgProcessor> list;
		if (!m_Processors.TryGetValue((ushort)nMsgType, out list))
		{
			list = new List<NetMsgProcessor>();
			m_Processors.Add((ushort)nMsgType, list);
		}
		// A behaviour that registers again (each time its window opens) is still called once.
		if (!list.Contains(processor))
		{
			list.Add(processor);
		}
	}

	public void AddNetMsgProcessor(uint nMsgType, NetMsgProcessor processor)
	{
		AddNetMsgProcessor((int)nMsgType, processor);
	}

	public void AddNetMsgProcessor(GameMsgType eMsgType, NetMsgProcessor processor)
	{
		AddNetMsgProcessor((int)eMsgType, processor);
	}

	public void ClearNetMsgProcessor()
	{
		m_Processors.Clear();
	}

	public void ProcessMsg(GameMsgBase msg)
	{
		List<NetMsgProcessor> list;
		if (m_Processors.TryGetValue(msg.getMsgType(), out list))
		{
			// A copy, since a processor may add or clear processors while it runs.
			foreach (NetMsgProcessor processor in list.ToArray())
			{
				processor(msg);
			}
		}
	}
}
