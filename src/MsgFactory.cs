using System;
using System.Collections.Generic;

/// <summary>
/// Builds an incoming message from its id through the product lines MsgFactoryBuilder registers.
/// </summary>
public class MsgFactory
{
	private static Dictionary<ushort, Func<GameMsgBase>> s_ProductLines = new Dictionary<ushort, Func<GameMsgBase>>();

	public static void AddProductLine(Func<GameMsgBase> creator, int nMsgType)
	{
		// A later line for the same id replaces the earlier one.
		s_ProductLines[(ushort)nMsgType] = creator;
	}

	/// <summary>
	/// Null for an id that has no product line.
	/// </summary>
	public static GameMsgBase CreateMsg(ushort nMsgType)
	{
		Func<GameMsgBase> creator;
		if (s_ProductLines.TryGetValue(nMsgType, out creator))
		{
			return creator();
		}
		return null;
	}
}
