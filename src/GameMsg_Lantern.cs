/*
 * Defines the wire messages for claiming star rewards, rubbing the lantern and buying crystal.
 * Each request subclass writes its public fields into a NetWriteBuffer in doEncode, and each reply
 * subclass reads its fields back from a NetReadBuffer in doDecode, always in one fixed order.
 * Requests pass a numeric literal id to the GameMsgBase constructor, while replies pass a
 * GameMsgType member and expose a static CreateMsg that returns a fresh, empty instance for the
 * receiving side to decode into. Success replies carry amounts plus a count-prefixed list of
 * RewardItemElem, and failure replies carry only an error string.
 */
using System;
using System.Collections.Generic;

public class GameMsg_C2S_RequestStarReward : GameMsgBase
{
	public byte m_RewardIndex;
	
	public GameMsg_C2S_RequestStarReward() : base( 8204 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The single byte is the whole request body, so only reward indexes 0 to 255 can be sent.
		DataOut.PutByte(m_RewardIndex);
		return true;
	}
};

public class GameMsg_S2C_GetStarRewardSuc : GameMsgBase
{
	public byte m_RewardIndex;
	public int m_Money;
	public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
	
	public GameMsg_S2C_GetStarRewardSuc() : base( (int)GameMsgType.MSG_S2C_GetStarRewardSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_RewardIndex = DataIn.GetByte();
		m_Money = DataIn.GetInt();
		// The reward list is preceded by a ushort count. A count of 0 leaves m_RewardList empty,
		// and each entry decodes itself from the same buffer, so the read position moves past it
		// before the next one starts.
		ushort nRewardListCount = DataIn.GetUShort();
		for (int i = 0; i < nRewardListCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_RewardList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetStarRewardSuc();
	}
};

public class GameMsg_S2C_GetStarRewardFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_GetStarRewardFail() : base( (int)GameMsgType.MSG_S2C_GetStarRewardFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetStarRewardFail();
	}
};

public class GameMsg_C2S_RequestRubLantern : GameMsgBase
{
	public GameMsg_C2S_RequestRubLantern() : base( 8207 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Writes no fields, so this request consists of its id alone.
		return true;
	}
};

public class GameMsg_S2C_RubLanternSuc : GameMsgBase
{
	public ushort m_StarDustRemain;
	public int m_Money;
	public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
	
	public GameMsg_S2C_RubLanternSuc() : base( (int)GameMsgType.MSG_S2C_RubLanternSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The layout is the same as the star reward reply except that the leading field is a
		// ushort rather than a byte. Reading it with GetByte would shift the money value and every
		// later field.
		m_StarDustRemain = DataIn.GetUShort();
		m_Money = DataIn.GetInt();
		ushort nRewardListCount = DataIn.GetUShort();
		for (int i = 0; i < nRewardListCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_RewardList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RubLanternSuc();
	}
};

public class GameMsg_S2C_RubLanternFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_RubLanternFail() : base( (int)GameMsgType.MSG_S2C_RubLanternFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RubLanternFail();
	}
};

public class GameMsg_C2S_RequestBuyCrystal : GameMsgBase
{
	public byte m_TradeIndex;
	
	public GameMsg_C2S_RequestBuyCrystal() : base( 8216 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_TradeIndex);
		return true;
	}
};

public class GameMsg_S2C_BuyCrystalSuc : GameMsgBase
{
	public ushort m_CurCrystal;
	
	public GameMsg_S2C_BuyCrystalSuc() : base( (int)GameMsgType.MSG_S2C_BuyCrystalSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_CurCrystal = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BuyCrystalSuc();
	}
};
