using System.Collections.Generic;

/// <summary>
/// Every NetObserver, so an incoming message reaches the processors of all live behaviours.
/// </summary>
public class NetMsgMap
{
	private static List<NetObserver> s_Observers = new List<NetObserver>();

	public static void AddObserver(NetObserver observer)
	{
		s_Observers.Add(observer);
	}

	public static void DispatchNetMsg(GameMsgBase msg)
	{
		// Observers added by a processor start with the next message.
		foreach (NetObserver observer in s_Observers.ToArray())
		{
			if (observer.IsAlive)
			{
				observer.ProcessMsg(msg);
			}
		}
		s_Observers.RemoveAll(observer => !observer.IsAlive);
	}
}
