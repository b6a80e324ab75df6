/*
 * Messages for a time egg feature: a client request with no body, and server replies that fill
 * lists of reward items and egg infos. On the wire each list is a ushort count followed by that
 * many elements. Each element is decoded by its own class from the same buffer, so every read must
 * keep the server's order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 请求时光蛋奖励
/// </summary>
public class GameMsg_C2S_QueryTimeEggReward : GameMsgBase
{
	public GameMsg_C2S_QueryTimeEggReward() : base( 7458 )
	{
	}
};

/// <summary>
/// 时光蛋奖励及额外奖励
/// </summary>
public class GameMsg_S2C_QueryTimeEggReward : GameMsgBase
{
	public int m_nMoney;
	public int m_nExtraMoney;
	public List<RewardItemElem> mListReward = new List<RewardItemElem>();
	public List<RewardItemElem> mExtraListReward = new List<RewardItemElem>();

	public GameMsg_S2C_QueryTimeEggReward() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_TIME_EGG )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Two ints come before the lists: the money first, then the extra money.
		m_nMoney = DataIn.GetInt();
		m_nExtraMoney = DataIn.GetInt();
		// The count is a ushort, so a list holds at most 65535 entries; a zero count leaves the
		// list empty.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			mListReward.Add(info);
		}
		// nCount is reused for the extra list, whose count follows right after the last regular
		// reward element.
		nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			mExtraListReward.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QueryTimeEggReward();
	}
};

/// <summary>
/// 自己的时光蛋
/// </summary>
public class GameMsg_S2C_SyncRoleTimeEggInfo : GameMsgBase
{
	public List<TimeEggInfo> m_TimeEggList = new List<TimeEggInfo>();
	public string m_strEggTitle = string.Empty;
	public string m_strEggContent = string.Empty;

	public GameMsg_S2C_SyncRoleTimeEggInfo() : base( (int)GameMsgType.OP_CSNotifySumRoomLuckyPkgInfor )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The egg list comes first here, ahead of the two strings.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			TimeEggInfo info = new TimeEggInfo();
			info.doDecode(DataIn);
			m_TimeEggList.Add(info);
		}
		// Title and content follow the egg list, each as a ushort length and then that many UTF-8
		// bytes.
		m_strEggTitle = DataIn.GetPerfixString();
		m_strEggContent = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SyncRoleTimeEggInfo();
	}
};
