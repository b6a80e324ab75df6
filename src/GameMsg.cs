/*
 * Declares the message classes a game client uses to talk to its server, covering partner
 * selection, heartbeat marks, room colour, social sharing, daily check-in, and a studio room with
 * guests, NPCs, invitations, state, movement and curtain changes. Client-to-server requests
 * override doEncode to write their public fields into a NetWriteBuffer. Server-to-client messages
 * override doDecode to read fields from a NetReadBuffer, and they offer a static CreateMsg factory
 * that returns a fresh instance ready to decode. Every message hands its type id to the
 * GameMsgBase constructor, either as a numeric literal or as a cast GameMsgType value. Helper
 * records (CheckInPackage, StudioMsgPlayer, StudioMsgNPCInfo, StudioMsgInfo) are decoded inline as
 * parts of larger messages. The read or write order in each method is the wire layout, so it must
 * match the other side field for field.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家队长选择舞伴
/// </summary>
public class GameMsg_S2C_SelectPartner : GameMsgBase
{
	/// <summary>
	/// Both ids are read as unsigned 32-bit values, selector first, so a field can't be reordered
	/// without changing the packet layout.
	/// </summary>
	public uint m_SelectorID;
	public uint m_PartnerID;
	
	public GameMsg_S2C_SelectPartner() : base( (int)GameMsgType.S2C_SelectPartner )
	{
	}
	
	/// <summary>
	/// Reads the selector id and then the partner id from consecutive positions in the buffer, and
	/// returns true without validating either value.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_SelectorID = DataIn.GetUInt();
		m_PartnerID = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SelectPartner();
	}
};

/// <summary>
/// 队长选择舞伴失败
/// </summary>
public class GameMsg_S2C_SelectPartnerFail : GameMsgBase
{
	/// <summary>
	/// Starts as an empty string so the field is never null, even if it is read before decoding or
	/// decoding is skipped.
	/// </summary>
	public string m_Error=string.Empty;
	
	public GameMsg_S2C_SelectPartnerFail() : base( 5198 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The whole body is one string read through GetPerfixString, and it is stored unchanged.
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SelectPartnerFail();
	}
};

/// <summary>
/// S(->C)心跳标记更新信息
/// </summary>
public class GameMsg_S2C_UpdateHeartBeatMark : GameMsgBase
{
	/// <summary>
	/// Entries are appended during decoding and the list is never cleared, so decoding the same
	/// instance twice would hold both batches.
	/// </summary>
	public List<HeartBeatMarkInfo> m_HeartBeatMarkInfo = new List<HeartBeatMarkInfo>();
	
	public GameMsg_S2C_UpdateHeartBeatMark()
		: base((int)GameMsgType.S2C_RefreshHeartBeatMark)
	{
    }
	
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// The count is an unsigned 16-bit value, so one message carries at most 65535 entries. A
		// count of 0 leaves the list empty.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			HeartBeatMarkInfo info = new HeartBeatMarkInfo();
			// Each HeartBeatMarkInfo reads its own fields from the shared buffer, which leaves the
			// read position at the start of the next entry.
			info.doDecode(DataIn);
			m_HeartBeatMarkInfo.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateHeartBeatMark();
	}
};

/// <summary>
/// S(->C) 屋内背景色改变
/// </summary>
public class GameMsg_S2C_ChangeRoomColor : GameMsgBase
{
	/// <summary>
	/// The room colour travels as a single byte, so only values 0 to 255 can be expressed.
	/// </summary>
	public byte mRoomColor;
	
	public GameMsg_S2C_ChangeRoomColor()
		: base((int)GameMsgType.MSG_S2C_ChangeRoomColorSuc)
	{
    }
	
	public override bool doDecode(NetReadBuffer DataIn)
	{
		mRoomColor = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeRoomColor();
	}
};

/// <summary>
/// 玩家分享
/// </summary>
public class GameMsg_C2S_SocialShare : GameMsgBase
{
	public GameMsg_C2S_SocialShare() : base( 6733 )
	{
	}
	
	/// <summary>
	/// Writes nothing, so the packet carries only the type id passed to the base constructor.
	/// </summary>
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		return true;
	}
}

/// <summary>
/// 玩家分享奖励
/// </summary>
public class GameMsg_S2C_SocialShare: GameMsgBase
{
	public string m_strTip = string.Empty;
	
	public GameMsg_S2C_SocialShare() : base( (int)GameMsgType.OP_GroupMailShareNotify )
	{
	}

	public override bool doDecode(NetReadBuffer DataIn)
	{
		m_strTip = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SocialShare();
	}
}

/// <summary>
/// 活动要求分享
/// </summary>
public class GameMsg_C2S_ActivitySocialShare : GameMsgBase
{
    /// <summary>
    /// Always written as the first byte of the request body.
    /// </summary>
    public byte						m_nUIFlag;
    
    /// <summary>
    /// Optional payload; when it stays null the request body is just the flag byte.
    /// </summary>
    public CActivitySocialShareDataBase m_SocialData = null;

	public GameMsg_C2S_ActivitySocialShare() : base( 6735 )
	{
	}
	
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutByte(m_nUIFlag);
		
		// The social data is appended after the flag only when present, and it encodes itself into
		// the same buffer.
		if( m_SocialData != null )
		{
			m_SocialData.doEncode( DataOut );		
		}

		return true;
	}
}

/// <summary>
/// 活动分享反馈
/// </summary>
public class GameMsg_S2C_ActivitySocialShare : GameMsgBase
{
	/// <summary>
	/// Read before the tip string, in the same position the request used for its flag.
	/// </summary>
	public byte						m_nUIFlag;
	public string m_strTip = string.Empty;

	public GameMsg_S2C_ActivitySocialShare() : base( (int)GameMsgType.OP_QQTencentgroupWeixingroup_Res )
	{
	}

	public override bool doDecode(NetReadBuffer DataIn)
	{
		// Layout is one flag byte followed by a string read through GetPerfixString.
		m_nUIFlag = DataIn.GetByte();
		m_strTip = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ActivitySocialShare();
	}
}

/// <summary>
/// 是否可以做第一次分享反馈
/// </summary>
public class GameMsg_S2C_CanSocialShareFirst : GameMsgBase
{
	public byte						m_nUIFlag;
	/// <summary>
	/// Stays false until doDecode reads the real value from the reply.
	/// </summary>
	public bool m_bCanDoFirstShare = false;

	public GameMsg_S2C_CanSocialShareFirst() : base( (int)GameMsgType.OP_QQ_qzone_Weixin_First_Res )
	{
	}

	public override bool doDecode(NetReadBuffer DataIn)
	{
		// Same layout as the activity share reply for the first byte, but followed by a bool
		// instead of a string.
		m_nUIFlag = DataIn.GetByte();
		m_bCanDoFirstShare = DataIn.GetBool();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CanSocialShareFirst();
	}
}
/// <summary>
/// One cumulative check-in package, holding a day byte, a money amount and its gift list. It is
/// filled only by GameMsg_S2C_GetCheckInInfoResult.doDecode.
/// </summary>
public class CheckInPackage
{
	public byte m_nDay=0;
	public int m_nMoney=0;
	public List<RewardItemElem> m_GiftList= new List<RewardItemElem>();
}
/// <summary>
/// 获取签到信息
/// </summary>
public class GameMsg_C2S_GetCheckInfo : GameMsgBase
{
    public GameMsg_C2S_GetCheckInfo() : base( 6401 )
    {
    }

    /// <summary>
    /// Empty body; the request is identified by its type id alone.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        return true;
    }
}

/// <summary>
/// 请求签到
/// </summary>
public class GameMsg_C2S_Check : GameMsgBase
{
    /// <summary>
    /// Day to check in, sent as a 4-byte signed int. It defaults to 0 until the caller sets it.
    /// </summary>
    public int nDay;
    public GameMsg_C2S_Check() : base( 6402 )
    {
        nDay = 0;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutInt(nDay);
        return true;
    }
}

/// <summary>
/// 请求补签
/// </summary>
public class GameMsg_C2S_ReCheck : GameMsgBase
{
    /// <summary>
    /// Day to backfill, encoded exactly like the plain check-in request but under a different type
    /// id.
    /// </summary>
    public int nDay;
    public GameMsg_C2S_ReCheck() : base( 6403 )
    {
        nDay = 0;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutInt(nDay);
        return true;
    }
}

/// <summary>
/// 领取累计奖励
/// </summary>
public class GameMsg_C2S_GetCheckInReward : GameMsgBase
{
    public byte m_nDayReward;
    public GameMsg_C2S_GetCheckInReward() : base( 6404 )
    {
        m_nDayReward = 0;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The byte field is passed to PutInt, so it is widened and takes four bytes on the wire,
        // not one.
        DataOut.PutInt(m_nDayReward);
        return true;
    }
}

/// <summary>
/// 返回基本信息
/// </summary>
public class GameMsg_S2C_GetCheckInInfoResult : GameMsgBase
{
    /// <summary>
    /// Holds the package count read from the buffer, which is also the number of entries added to
    /// m_CheckInPackage.
    /// </summary>
    public ushort m_nItemCount=0;
    /// <summary>
    /// Sized for exactly seven days, matching the two fixed seven-iteration loops at the start of
    /// doDecode.
    /// </summary>
    public byte[] m_WeekDays = new byte[7];
    public List<RewardItemElem> m_DailyAward = new List<RewardItemElem>();
    public List<CheckInPackage> m_CheckInPackage = new List<CheckInPackage>();
    public List<byte> m_listGift = new List<byte>();

    public GameMsg_S2C_GetCheckInInfoResult() : base( (int)GameMsgType.MSG_S2C_GetCheckInInfoResult )
    {
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetCheckInInfoResult();
    }

    /// <summary>
    /// The layout is 7 day bytes, 7 daily rewards, a ushort package count with each package as day
    /// byte, int money, ushort gift count and gifts, and finally a ushort count of single-byte gift
    /// entries. For example, counts of 2 packages with 3 and 0 gifts give m_CheckInPackage two
    /// entries with gift lists of size 3 and 0.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The seven-entry blocks have no count prefix on the wire, so both sides rely on the fixed
        // length of 7.
        for (int i = 0; i < 7; ++i)
        {
            m_WeekDays[i] = DataIn.GetByte();
        }

        for (int i = 0; i < 7; ++i)
        {
            RewardItemElem reward = new RewardItemElem();
            reward.doDecode(DataIn);
            m_DailyAward.Add(reward);
        }

        m_nItemCount = DataIn.GetUShort();
        for (int j = 0; j < m_nItemCount;++j )
		{
            CheckInPackage info = new CheckInPackage();
			 
			if(info != null)
			{
                info.m_nDay = DataIn.GetByte();
				info.m_nMoney = DataIn.GetInt();
				
				// Each package carries its own ushort gift count, read right after its money
				// value.
				ushort count = DataIn.GetUShort();
				for(int i = 0; i < count ; ++i)
				{
	                RewardItemElem reward = new RewardItemElem();
					reward.doDecode(DataIn);
					
					info.m_GiftList.Add(reward);
				}
			}
            
            m_CheckInPackage.Add(info);
        }

        // The trailing list of bytes is read only after every package has been consumed, so it
        // depends on the package loop having read exactly the right number of bytes.
        ushort num=DataIn.GetUShort();
        for(int i=0;i<num;++i)
        {
            m_listGift.Add(DataIn.GetByte());
        }

        return true;
    }
}

public class GameMsg_S2C_CheckResult : GameMsgBase
{
    /// <summary>
    /// Reply layout is an int day, an embedded RewardItemElem, then one result byte.
    /// </summary>
    public int m_nDay;
    public RewardItemElem m_nDailyItem;
    public byte m_nResult;
    public GameMsg_S2C_CheckResult() : base( (int)GameMsgType.OP_CheckInSystem_Do )
    {
        m_nDay = 0;
        // The reward object is created here so that doDecode can fill it in place without a null
        // check.
        m_nDailyItem = new RewardItemElem();
        m_nResult = 0;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nDay = DataIn.GetInt();
        m_nDailyItem.doDecode(DataIn);
        m_nResult = DataIn.GetByte();
        return true;
    }
    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_CheckResult();
    }
}

public class GameMsg_S2C_GetCheckInRewardResult : GameMsgBase
{
    /// <summary>
    /// Unlike the check and recheck replies, the day arrives here as a single byte.
    /// </summary>
    public byte m_nDay;
    public byte m_nResult;
    public GameMsg_S2C_GetCheckInRewardResult() : base( (int)GameMsgType.OP_CheckInSystem_GetReward )
    {
        m_nDay = 0;
        m_nResult = 0;
    }
    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetCheckInRewardResult();
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Reads two consecutive bytes, day first and then result.
        m_nDay = DataIn.GetByte();
        m_nResult = DataIn.GetByte();
        return true;
    }
}

public class GameMsg_S2C_RecheckResult : GameMsgBase
{
    public int m_nDay=0;
	public RewardItemElem m_nDailyItem;
    public byte m_nResult;
    /// <summary>
    /// Same layout as the check reply but registered under a different type id, so the two replies
    /// can be told apart only by their type.
    /// </summary>
    public GameMsg_S2C_RecheckResult() : base( (int)GameMsgType.OP_CheckInSystem_ReDo )
    {
        m_nDay = 0;
        m_nDailyItem = new RewardItemElem();
        m_nResult = 0;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nDay = DataIn.GetInt();
        m_nDailyItem.doDecode(DataIn);
        m_nResult = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RecheckResult();
    }
}
/// <summary>
/// One guest in a studio as the server sends it. It is decoded by DoDecode and turned into a
/// BriefAttr by GetBriefAttr.
/// </summary>
public class StudioMsgPlayer
{
    public UInt32 m_nRoleId;
    public string m_strRoleName=string.Empty;
    public byte m_nRoleSex;
    public byte m_nRoleSkin;
    public string m_strDanceGroupName=string.Empty;
    public byte m_nDanceGroupPos;
    public UInt16 m_nDanceGroupBadge;
    public UInt16 m_nDanceGroupEffect;
    public bool m_bHost;
    /// <summary>
    /// Not read from the wire; StudioMsgInfo.DoDecode assigns it from the guest's list index.
    /// </summary>
    public byte m_nPos;
    public byte m_State;
    public bool m_bIsVip;
    public UInt16 m_VipLevel;
    /// <summary>
    /// These wrap the embedded byte blocks in separate readers so they can be read apart from the
    /// outer stream. Each stays null when GetFixLenBytes returns null.
    /// </summary>
    public NetReadBuffer m_ItemPacket;
    public NetReadBuffer m_GenePacket;

    public StudioMsgPlayer()
    {
    }

    /// <summary>
    /// Reads fields in this fixed order and skips m_nPos, then takes two byte blocks that become
    /// their own NetReadBuffer instances.
    /// </summary>
    public void DoDecode(NetReadBuffer DataIn)
    {

        m_nRoleId = DataIn.GetUInt();
        m_strRoleName= DataIn.GetPerfixString();
        m_nRoleSex = DataIn.GetByte();
        m_nRoleSkin = DataIn.GetByte();
        m_strDanceGroupName=DataIn.GetPerfixString();
        m_nDanceGroupPos = DataIn.GetByte();
        m_nDanceGroupBadge = DataIn.GetUShort();
        m_nDanceGroupEffect = DataIn.GetUShort();
        m_bHost = DataIn.GetBool();
        m_State = DataIn.GetByte();
        m_bIsVip = DataIn.GetBool();
        m_VipLevel = DataIn.GetUShort();


        byte[] ItemPacketBuf = DataIn.GetFixLenBytes();
        if (ItemPacketBuf != null)
            m_ItemPacket = new NetReadBuffer(ItemPacketBuf);

        byte[] GenePacketBuf = DataIn.GetFixLenBytes();
        if (GenePacketBuf != null)
            m_GenePacket = new NetReadBuffer(GenePacketBuf);
    }

    /// <summary>
    /// Copies the identity and look fields into a new BriefAttr. Sex value 1 maps to m_bIsBoy true
    /// and any other value maps to false.
    /// </summary>
    public BriefAttr GetBriefAttr()
    {
        BriefAttr DanceAttr = new BriefAttr();
        DanceAttr.m_nRoleID = m_nRoleId;
        DanceAttr.m_strRoleName = m_strRoleName;
        DanceAttr.m_bIsBoy = (m_nRoleSex == 1) ? true : false;
        DanceAttr.m_nSkinColor = m_nRoleSkin;
        DanceAttr.m_strDanceGroup = m_strDanceGroupName;
        DanceAttr.m_nDanceGroupPos = m_nDanceGroupPos;
        // The ushort badge and effect ids are cast to byte, which keeps only the low 8 bits; 300
        // becomes 44.
        DanceAttr.m_nBadgeId = (byte)m_nDanceGroupBadge;
        DanceAttr.m_nEffectId = (byte)m_nDanceGroupEffect;
        DanceAttr.m_bIsVIP = m_bIsVip;
        DanceAttr.m_nVIPLevel = m_VipLevel;

        return DanceAttr;
    }

}

/// <summary>
/// Appearance of a studio NPC: sex and skin bytes, a name, then eleven equipment-slot strings read
/// in fixed slot order.
/// </summary>
public class StudioMsgNPCInfo
{
    public byte m_nSexType;
    public byte m_nSkin;
    public string m_strName=string.Empty;
    public string m_strHeadwear=string.Empty;
    public string m_strHair=string.Empty;
    public string m_strFace=string.Empty;
    public string m_strShoulders=string.Empty;
    public string m_strGloves=string.Empty;
    public string m_strRighthand=string.Empty;
    public string m_strLefthand=string.Empty;
    public string m_strCloth=string.Empty;
    public string m_strShoes=string.Empty;
    public string m_strSuit=string.Empty;
    public string m_strLeg=string.Empty;

    public StudioMsgNPCInfo()
    {
    }

    /// <summary>
    /// The fourteen fields are read back to back, so the slot strings must arrive in exactly this
    /// order.
    /// </summary>
    public void DoDecode(NetReadBuffer DataIn)
    {
        m_nSexType =  DataIn.GetByte();
        m_nSkin = DataIn.GetByte();
        m_strName = DataIn.GetPerfixString();
        m_strHeadwear = DataIn.GetPerfixString();
        m_strHair = DataIn.GetPerfixString();
        m_strFace = DataIn.GetPerfixString();
        m_strShoulders = DataIn.GetPerfixString();
        m_strGloves = DataIn.GetPerfixString();
        m_strRighthand = DataIn.GetPerfixString();
        m_strLefthand = DataIn.GetPerfixString();
        m_strCloth = DataIn.GetPerfixString();
        m_strShoes = DataIn.GetPerfixString();
        m_strSuit = DataIn.GetPerfixString();
        m_strLeg = DataIn.GetPerfixString();
    }

    /// <summary>
    /// Fills only the name, sex and skin. Role id, dance group, VIP and the equipment strings are
    /// left at BriefAttr's defaults.
    /// </summary>
    public BriefAttr GetBriefAttr()
    {
        BriefAttr DanceNPCAttr = new BriefAttr();

        DanceNPCAttr.m_strRoleName = m_strName;
        DanceNPCAttr.m_bIsBoy = (m_nSexType == 1) ? true : false;
        DanceNPCAttr.m_nSkinColor = m_nSkin;

        return DanceNPCAttr;
    }
}

/// <summary>
/// Full studio snapshot delivered on entry. It holds owned background and group-action ids, the
/// guest list with seat positions, and the NPC list.
/// </summary>
public class StudioMsgInfo
{
    public UInt32 m_nStudioId;
    public string m_strStudioName=string.Empty;
    public byte m_nStudioType;
    public Int32 m_nStudioTimeRemain;
    public UInt16 m_StudioCurtainID;
    public List<UInt16> m_OwnedBg = new List<UInt16>();
    public List<UInt16> m_OwnedGroupAction = new List<UInt16>();
    public List<StudioMsgPlayer> m_GuestList = new List<StudioMsgPlayer>();
    public List<StudioMsgNPCInfo> m_NPCList = new List<StudioMsgNPCInfo>();

    public StudioMsgInfo()
    {
    }

    /// <summary>
    /// Layout is id, name, type, remaining time and curtain id, followed by four ushort-counted
    /// lists: backgrounds, group actions, guests and NPCs. The single nCount variable is reused for
    /// each list.
    /// </summary>
    public void DoDecode(NetReadBuffer DataIn)
    {
        m_nStudioId = DataIn.GetUInt();

        m_strStudioName = DataIn.GetPerfixString();
        m_nStudioType = DataIn.GetByte();
        m_nStudioTimeRemain = DataIn.GetInt();
        m_StudioCurtainID = DataIn.GetUShort();

        UInt16 nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; ++i)
        {
            UInt16 nMovementID = DataIn.GetUShort();
            m_OwnedBg.Add(nMovementID);
        }

        nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; ++i)
        {
            UInt16 nMovementID = DataIn.GetUShort();
            m_OwnedGroupAction.Add(nMovementID);
        }

        nCount = DataIn.GetUShort();

        for (int i = 0; i < nCount; ++i )
        {
            StudioMsgPlayer Guest = new StudioMsgPlayer();
            Guest.DoDecode(DataIn);
            m_GuestList.Add(Guest);
        }

        // Requires at least one guest, because reading index 0 of an empty list throws
        // ArgumentOutOfRangeException.
        bool bIsHost = m_GuestList[0].m_bHost;
        // If the first guest is the host, positions follow the list index from 0. Otherwise every
        // guest shifts up by one, leaving 0 free; three non-host guests get 1, 2 and 3.
        for (int i = 0; i < m_GuestList.Count; i++ )
        {
            if (bIsHost)
                m_GuestList[i].m_nPos = (byte)i;
            else
                m_GuestList[i].m_nPos = (byte)(i + 1);
        }

        // The NPC list comes after the guest list and its positions, so guests must be fully
        // decoded before any NPC is read.
        nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; ++i)
        {
            StudioMsgNPCInfo NPC = new StudioMsgNPCInfo();
            NPC.DoDecode(DataIn);

            m_NPCList.Add(NPC);
        }
    }
}

/// <summary>
/// C->S 创建录像棚
/// </summary>
public class GameMsg_C2S_CreateStudio : GameMsgBase
{
    public byte m_nStudioType;
    public GameMsg_C2S_CreateStudio()
        : base(7169)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The body is a single studio-type byte.
        DataOut.PutByte(m_nStudioType);
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，创建录像棚失败
/// </summary>
public class GameMsg_S2C_CreateStudioFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_CreateStudioFail() : base((int)GameMsgType.MSG_S2C_CreateStudioFail)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The whole failure body is one error byte, which is left for the caller to interpret.
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_CreateStudioFail();
    }
}

/// <summary>
/// C->S 关闭录像棚
/// </summary>
public class GameMsg_C2S_CloseStudio : GameMsgBase
{
    public GameMsg_C2S_CloseStudio()
        : base(7171)
    {
    }

    /// <summary>
    /// Empty body; closing is signalled by the type id alone.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，关闭录像棚失败
/// </summary>
public class GameMsg_S2C_CloseStudioFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_CloseStudioFail() : base(7172)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_CloseStudioFail();
    }
}

/// <summary>
/// C->S 尝试进入指定的录像棚
/// </summary>
public class GameMsg_C2S_TryEnterMyStudio : GameMsgBase
{
    public byte m_StudioType;
    public GameMsg_C2S_TryEnterMyStudio()
        : base(7173)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Sends the studio type as one byte, in the same way the create request does.
        DataOut.PutByte(m_StudioType);

        return true;
    }
}

/// <summary>
/// S->C 通知客户端，进入录像棚失败
/// </summary>
public class GameMsg_S2C_TryEnterMyStudioFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_TryEnterMyStudioFail() : base((int)GameMsgType.MSG_S2C_TryEnterMyStudioFail)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_TryEnterMyStudioFail();
    }
}

/// <summary>
/// S->C 通知客户端，进入录像棚成功
/// </summary>
public class GameMsg_S2C_EnterStudioSuc : GameMsgBase
{
    /// <summary>
    /// Created up front so doDecode can decode the whole studio snapshot into it in place.
    /// </summary>
    public StudioMsgInfo m_StudioMsgInfo = new StudioMsgInfo();
    public GameMsg_S2C_EnterStudioSuc() : base((int)GameMsgType.OP_Class_s_ZhushouRoomEnter_Suc_c)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_StudioMsgInfo.DoDecode(DataIn);
        return true;
    }
    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_EnterStudioSuc();
    }
}

/// <summary>
/// S->C 通知客户端，有新的玩家进入录像棚
/// </summary>
public class GameMsg_S2C_EnterStudioPlayer : GameMsgBase
{
    /// <summary>
    /// Decodes one guest record. Guest DoDecode never assigns m_nPos, so it remains 0 after this
    /// decode.
    /// </summary>
    public StudioMsgPlayer m_PlayerInfo = new StudioMsgPlayer();
    public GameMsg_S2C_EnterStudioPlayer() : base((int)GameMsgType.OP_Class_s_ZhushouRoom_NotifyEnter_c)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_PlayerInfo.DoDecode(DataIn);
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_EnterStudioPlayer();
    }
}

/// <summary>
/// C->S 退出录像棚
/// </summary>
public class GameMsg_C2S_QuitStudio : GameMsgBase
{
    public GameMsg_C2S_QuitStudio()
        : base(7179)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，退出录像棚成功
/// </summary>
public class GameMsg_S2C_QuitStudioSuc : GameMsgBase
{
    public uint m_nRoleID;
    public GameMsg_S2C_QuitStudioSuc() : base((int)GameMsgType.OP_Class_s_ZhushouRoomQuit_Suc_c)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Carries only the role id of the player whose quit succeeded.
        m_nRoleID = DataIn.GetUInt();
        return true;
    }
    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_QuitStudioSuc();
    }
}

/// <summary>
/// S->C 通知客户端，退出录像棚失败
/// </summary>
public class GameMsg_S2C_QuitStudioFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_QuitStudioFail() : base(7181)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_QuitStudioFail();
    }
}

/// <summary>
/// 有新的玩家退出录像棚
/// </summary>
public class GameMsg_S2C_QuitStudioPlayer : GameMsgBase
{
    public uint m_QuitPlayerId;
    public GameMsg_S2C_QuitStudioPlayer() : base((int)GameMsgType.OP_Class_s_ZhushouRoomQuit_Notify_c)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Id of the other player who left, read as an unsigned 32-bit value.
        m_QuitPlayerId = DataIn.GetUInt();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_QuitStudioPlayer();
    }
}

/// <summary>
/// C->S 邀请玩家进入录像棚
/// </summary>
public class GameMsg_C2S_InviteStudioPlayer : GameMsgBase
{
    public byte mInviteType;
    public List<uint> mInviteList = new List<uint>();
    public GameMsg_C2S_InviteStudioPlayer()
        : base(7183)
    {
    }

    /// <summary>
    /// Writes a ushort count, then each invitee id as a uint, and the invite type byte last, after
    /// the list.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutUShort((ushort)(mInviteList.Count));
        for (int i = 0; i < mInviteList.Count; ++i)
            DataOut.PutUInt(mInviteList[i]);

        DataOut.PutByte(mInviteType);
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，邀请玩家成功
/// </summary>
public class GameMsg_S2C_InviteStudioPlayerSuc : GameMsgBase
{
    public GameMsg_S2C_InviteStudioPlayerSuc()
        : base(7184)
    {
    }

    /// <summary>
    /// Reads nothing; the success reply is recognised by its type id alone.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_InviteStudioPlayerSuc();
    }
}

/// <summary>
/// S->C 通知客户端，邀请玩家失败
/// </summary>
public class GameMsg_S2C_InviteStudioPlayerFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_InviteStudioPlayerFail() : base(7185)
    {
    }
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_InviteStudioPlayerFail();
    }
}

/// <summary>
/// S->C 通知客户端，邀请玩家
/// </summary>
public class GameMsg_S2C_InviteeStudioNotice : GameMsgBase
{
    public uint m_nRoomID;
    public byte m_RoomType;
    public uint m_nInviterId;
    public string m_strInviterName=string.Empty;

    public GameMsg_S2C_InviteeStudioNotice() : base((int)GameMsgType.OP_Class_s_OnInvitedMsgArrvied_c)
    {
    }

    /// <summary>
    /// The notice reads room id, room type, inviter id and inviter name in that order. The room id
    /// is what GameMsg_C2S_InviteeStudioResponse sends back.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nRoomID = DataIn.GetUInt();
        m_RoomType = DataIn.GetByte();
        m_nInviterId = DataIn.GetUInt();
        m_strInviterName = DataIn.GetPerfixString();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_InviteeStudioNotice();
    }
}

/// <summary>
/// C->S 回应被邀请
/// </summary>
public class GameMsg_C2S_InviteeStudioResponse : GameMsgBase
{
    public bool m_bAccept;
    public uint m_nRoomID;
    public GameMsg_C2S_InviteeStudioResponse()
        : base(7187)
    {
    }

    /// <summary>
    /// The accept flag is written before the room id, so the server reads a bool followed by a
    /// uint.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutBool(m_bAccept);
        DataOut.PutUInt(m_nRoomID);
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，邀请被回应失败
/// </summary>
public class GameMsg_S2C_InviteeStudioResponseFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_InviteeStudioResponseFail() : base((int)GameMsgType.OP_Class_s_OnInvitedMsgFailed_c)
    {
    }
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_InviteeStudioResponseFail();
    }
}

/// <summary>
/// C->S 把玩家踢出录像棚
/// </summary>
public class GameMsg_C2S_StudioKickOutPlayer : GameMsgBase
{
    public uint m_PlayerRoleId;
    public GameMsg_C2S_StudioKickOutPlayer()
        : base(7189)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Identifies the player to remove by role id as an unsigned 32-bit value.
        DataOut.PutUInt(m_PlayerRoleId);
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，把玩家踢出录像棚成功
/// </summary>
public class GameMsg_S2C_StudioKickOutPlayerSuc : GameMsgBase
{
    public uint m_PlayerRoleId;
    public GameMsg_S2C_StudioKickOutPlayerSuc() : base(7190)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Echoes the removed player's role id so the client knows which guest to drop.
        m_PlayerRoleId = DataIn.GetUInt();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_StudioKickOutPlayerSuc();
    }
}

/// <summary>
/// S->C 通知客户端，把玩家踢出录像棚失败
/// </summary>
public class GameMsg_S2C_StudioKickOutPlayerFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_StudioKickOutPlayerFail() : base(7191)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_StudioKickOutPlayerFail();
    }
}

/// <summary>
/// C->S 切换玩家房间状态
/// </summary>
public class GameMsg_C2S_StudioChangePlayerState : GameMsgBase
{
    public byte m_State;
    public GameMsg_C2S_StudioChangePlayerState()
        : base(7192)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The requested player state is sent as a single byte.
        DataOut.PutByte(m_State);
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，玩家房间状态切换到m_State
/// </summary>
public class GameMsg_S2C_StudioChangePlayerStateSuc : GameMsgBase
{
    public byte m_State;
    public GameMsg_S2C_StudioChangePlayerStateSuc()
        : base(7193)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Carries the state the server applied, which the client reads as confirmation of its
        // request.
        m_State = DataIn.GetByte();
        return true;
    }
 
    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_StudioChangePlayerStateSuc();
    }
}

/// <summary>
/// S->C 通知客户端，玩家房间状态切换失败
/// </summary>
public class GameMsg_S2C_StudioChangePlayerStateFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_StudioChangePlayerStateFail()
        : base(7194)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_StudioChangePlayerStateFail();
    }
}

/// <summary>
/// S->C 通知客户端，玩家状态切换
/// </summary>
public class GameMsg_S2C_NotifyStudioPlayerState : GameMsgBase
{
    public uint m_nRoleID;
    public byte m_nRoleState;
    public GameMsg_S2C_NotifyStudioPlayerState()
        : base((int)GameMsgType.OP_Class_s_ZhushouRoomSellState_Notify_c)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Broadcast of another player's state: role id first, then one state byte.
        m_nRoleID = DataIn.GetUInt();
        m_nRoleState = DataIn.GetByte();

        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_NotifyStudioPlayerState();
    }
}

/// <summary>
/// C->S 切换录像棚状态
/// </summary>
public class GameMsg_C2S_StudioChangeState : GameMsgBase
{
    public byte m_StudioState;
    public GameMsg_C2S_StudioChangeState()
      : base(7196)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The requested studio state is sent as a single byte.
        DataOut.PutByte(m_StudioState);
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，录像棚状态切换到m_StudioState
/// </summary>
public class GameMsg_S2C_StudioChangeStateSuc : GameMsgBase
{
    public byte m_StudioState;
    public GameMsg_S2C_StudioChangeStateSuc()
        : base((int)GameMsgType.OP_Class_s_ZhushouRoomChangeState_Suc_c)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_StudioState = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_StudioChangeStateSuc();
    }
}

/// <summary>
/// S->C 通知客户端，录像棚状态切换失败
/// </summary>
public class GameMsg_S2C_StudioChangeStateFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_StudioChangeStateFail()
        : base(7198)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_StudioChangeStateFail();
    }
}

/// <summary>
/// S->C 通知客户端，录像棚状态切换
/// </summary>
public class GameMsg_S2C_NotifyChangeStudioState : GameMsgBase
{
    public byte m_StudioState;
    public GameMsg_S2C_NotifyChangeStudioState()
        : base((int)GameMsgType.OP_Class_s_ZhushouRoomChangeState_Notify_c)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Same single-byte layout as the success reply, but under its own type id for studio-wide
        // notification.
        m_StudioState = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_NotifyChangeStudioState();
    }
}


/// <summary>
/// C->S 更改动作
/// </summary>
public class GameMsg_C2S_ChangeMovement : GameMsgBase
{
    public byte m_bMovementID;
    public GameMsg_C2S_ChangeMovement()
        : base(7200)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The movement id is sent as one byte, so only ids 0 to 255 fit.
        DataOut.PutByte(m_bMovementID);
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，更改动作成功
/// </summary>
public class GameMsg_S2C_ChangeMovementSuc : GameMsgBase
{
    public byte m_bMovementID;
    public GameMsg_S2C_ChangeMovementSuc()
        : base((int)GameMsgType.OP_Class_s_ZhushouRoomChangeMemberActive_Suc_c)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Echoes the applied movement id as one byte.
        m_bMovementID = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ChangeMovementSuc();
    }
}

/// <summary>
/// S->C 通知客户端，更改动作失败
/// </summary>
public class GameMsg_S2C_ChangeMovementFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_ChangeMovementFail()
        : base(7202)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ChangeMovementFail();
    }
}

/// <summary>
/// S->C 通知客户端，更改动作
/// </summary>
public class GameMsg_S2C_NotifyChangeMovement : GameMsgBase
{
    public byte m_bMovementID;
    public GameMsg_S2C_NotifyChangeMovement()
        : base(7203)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Notifies the client of a movement change using the same one-byte layout as the success
        // reply.
        m_bMovementID = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_NotifyChangeMovement();
    }
}

/// <summary>
/// C->S 更改运镜
/// </summary>
public class GameMsg_C2S_ChangeCurtain : GameMsgBase
{
    public ushort m_CurtainIndex;
    public GameMsg_C2S_ChangeCurtain()
        : base(7204)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The ushort index is passed to PutUInt and widened, so it occupies four bytes in the
        // request.
        DataOut.PutUInt(m_CurtainIndex);
        return true;
    }
}

/// <summary>
/// S->C 通知客户端，更改运镜成功
/// </summary>
public class GameMsg_S2C_ChangeCurtainSuc : GameMsgBase
{
    public byte m_CurtainIndex;
    public GameMsg_S2C_ChangeCurtainSuc()
        : base(7205)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The replies read the curtain index as a single byte.
        m_CurtainIndex = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ChangeCurtainSuc();
    }
}

/// <summary>
/// S->C 通知客户端，更改运镜失败
/// </summary>
public class GameMsg_S2C_ChangeCurtainFail : GameMsgBase
{
    public byte m_ErrorType;
    public GameMsg_S2C_ChangeCurtainFail()
        : base(7206)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ChangeCurtainFail();
    }
}

/// <summary>
/// S->C 通知客户端，更改运镜
/// </summary>
public class GameMsg_S2C_NotifyChangeCurtain : GameMsgBase
{
    public byte m_CurtainIndex;
    public GameMsg_S2C_NotifyChangeCurtain()
        : base(7207)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Same single-byte curtain layout as the success reply, under the notification type id.
        m_CurtainIndex = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_NotifyChangeCurtain();
    }
}
/// <summary>
/// S->C 通知客户端，录像棚即将关闭
/// </summary>
public class GameMsg_S2C_NotifyStudioSoonClose : GameMsgBase
{
    public Int32 m_Time;
    public byte m_NotifyType;
    public GameMsg_S2C_NotifyStudioSoonClose()
        : base((int)GameMsgType.OP_Class_s_ZhushouRoomLastMinute_PreQuit_c)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Reads a 4-byte int time first, then a byte that selects the kind of closing notice.
        m_Time = DataIn.GetInt();
        m_NotifyType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_NotifyStudioSoonClose();
    }
}

/// <summary>
/// C->S 客户端请求我的录像棚信息
/// </summary>
public class GameMsg_C2S_GetMyStudioInfo : GameMsgBase
{
    public GameMsg_C2S_GetMyStudioInfo()
        : base(7209)
    {
    }

    /// <summary>
    /// Empty body; the request for the player's own studio info is identified by its type id alone.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        return true;
    }
}
