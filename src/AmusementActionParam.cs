/*
 * Holds the payload of each amusement action exchanged with the server, with one subclass per
 * action kind and each subclass reporting a fixed ActionType code. Received packets are read field
 * by field in DoDecode, and outgoing requests are written in DoEncode. The read and write order
 * inside each method is the wire layout, so it must match the other side exactly. The two
 * directions usually carry different fields: many subclasses decode a role ID that they never
 * encode, and several leave one of the two methods empty.
 */
using System.Collections.Generic;

public class AmusementActionParam
{
    /// <summary>
    /// The setter is never called in the shown code, so the base class reports 0. Every subclass
    /// overrides the getter with its own constant instead.
    /// </summary>
    public virtual byte ActionType
    {
        get;
        private set;
    }

    public AmusementActionParam()
    { 
    }

    /// <summary>
    /// The default does nothing, so a subclass that does not override it consumes no bytes from the
    /// buffer.
    /// </summary>
    public virtual void DoDecode( NetReadBuffer DataIn )
    {
    }

    public virtual void DoEncode( NetWriteBuffer DataOut )
    {
    }
}

public class AmusementActionParam_Pose : AmusementActionParam
{
    public override byte ActionType { get { return 6; } }

    public uint m_RoleID;
    public byte m_PoseAniID;

    public AmusementActionParam_Pose()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        // Reads the role ID before the pose ID, matching the sender's layout.
        m_RoleID = DataIn.GetUInt();
        m_PoseAniID = DataIn.GetByte();
    }

    public override void DoEncode(NetWriteBuffer DataOut)
    {
        // Outgoing pose requests carry only the animation ID; m_RoleID is filled only by DoDecode.
        DataOut.PutByte( m_PoseAniID );
    }
}

public class AmusementActionParam_StopPose : AmusementActionParam
{
    public override byte ActionType { get { return 7; } }

    public uint m_RoleID;

    public AmusementActionParam_StopPose()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        m_RoleID = DataIn.GetUInt();
    }

    public override void DoEncode(NetWriteBuffer DataOut)
    {
        
    }
}

public class AmusementActionParam_UseItem : AmusementActionParam
{
    public override byte ActionType { get { return 1; } }
    public uint m_RoleID;
    public byte m_ItemIndex;        //道具编号
    public byte m_PartnerType;      //0-弱 1-中 2-强

    public float m_Duration;

    public bool m_bIsInviter;

    public List<RewardItemElem> mListCost = new List<RewardItemElem>();

    public AmusementActionParam_UseItem()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        m_RoleID = DataIn.GetUInt();
        m_ItemIndex = DataIn.GetByte();
        m_PartnerType = DataIn.GetByte();
        // The duration travels as a whole integer and is converted here, so a wire value of 5
        // becomes 5.0f and fractions cannot be received.
        m_Duration = (float)DataIn.GetInt();
        m_bIsInviter = DataIn.GetBool();
        // A 16-bit count precedes the cost entries, and each entry decodes its own fields from the
        // same buffer in sequence. A count of 0 leaves the list unchanged.
        ushort nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; ++i)
        {
            RewardItemElem cost = new RewardItemElem();
            cost.doDecode(DataIn);
            mListCost.Add(cost);
        }
    }

    public override void DoEncode(NetWriteBuffer DataOut)
    {
        // Only the chosen item index is sent; partner type, duration, inviter flag and costs are
        // decode-only.
        DataOut.PutByte( m_ItemIndex );
    }
}

public class AmusementActionParam_StopUseItem : AmusementActionParam
{
    public override byte ActionType { get { return 2; } }

    public uint m_RoleID;

    public AmusementActionParam_StopUseItem()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        m_RoleID = DataIn.GetUInt();
    }

    public override void DoEncode(NetWriteBuffer DataOut)
    {
        
    }
}

public class AmusementActionParam_Invite : AmusementActionParam
{
    public override byte ActionType { get { return 3; } }

    public uint m_RoleID;

    public AmusementActionParam_Invite()
    {
    }

    public override void DoDecode( NetReadBuffer DataIn )
    {        
    }

    public override void DoEncode( NetWriteBuffer DataOut )
    {
        // Sends the invited role's ID. DoDecode reads nothing, so this type only carries data
        // outward in the shown code.
        DataOut.PutUInt(m_RoleID);
    }
}

public class AmusementActionParam_GetRequest : AmusementActionParam
{
    public override byte ActionType { get { return 4; } }

    public uint m_RoleID;
    public string m_RoleName = string.Empty;
    public byte m_RoleSex;
    public bool m_bIsVIP;
    public ushort m_nVIPLevel;
    public byte m_ItemIndex;

    public string m_Notice = string.Empty;

    public AmusementActionParam_GetRequest()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        m_RoleID = DataIn.GetUInt();
        m_RoleName = DataIn.GetPerfixString();
        m_RoleSex = DataIn.GetByte();
        m_bIsVIP = DataIn.GetBool();
        m_nVIPLevel = DataIn.GetUShort();
        m_ItemIndex = DataIn.GetByte();
        m_Notice = DataIn.GetPerfixString();
    }

    /// <summary>
    /// Decode-only: nothing is written, so every field above is filled solely from incoming data.
    /// </summary>
    public override void DoEncode(NetWriteBuffer DataOut)
    {
        
    }
}

public class AmusementActionParam_Response : AmusementActionParam
{
    public override byte ActionType { get { return 5; } }

    public uint m_RoleID;
    public byte m_ItemIndex;
    public bool m_Accept;

    public AmusementActionParam_Response()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        // Incoming responses carry only the accept flag, while outgoing ones send role ID, item
        // index and the flag, in that order.
        m_Accept = DataIn.GetBool();
    }

    public override void DoEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutUInt( m_RoleID );
        DataOut.PutByte( m_ItemIndex );
        DataOut.PutBool( m_Accept );
    }
}

public class AmusementActionParam_GetTimeEggGiftList : AmusementActionParam
{
    public override byte ActionType { get { return 8; } }

    public uint m_Rebate;
    public List<ushort> m_listGift = new List<ushort>();
    public List<ushort> m_listDesire = new List<ushort>();

    public AmusementActionParam_GetTimeEggGiftList()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        ushort uCount = DataIn.GetUShort();
        // Both lists are cleared before filling, so reusing one instance for another packet keeps
        // only the latest contents. A count of 0 yields an empty list.
        m_listGift.Clear();
        for (int i = 0; i < uCount; ++i)
        {
            m_listGift.Add( DataIn.GetUShort() );
        }

        uCount = DataIn.GetUShort();
        m_listDesire.Clear();
        for (int i = 0; i < uCount; ++i)
        {
            m_listDesire.Add( DataIn.GetUShort() );
        }

        // The rebate follows both lists, so it can only be read after both counts and their
        // entries have been consumed.
        m_Rebate = DataIn.GetUInt();
    }

    public override void DoEncode(NetWriteBuffer DataOut)
    {
        
    }
}

public class AmusementActionParam_CommitTimeEggInfo : AmusementActionParam
{
    public override byte ActionType { get { return 9; } }

    public uint m_nRoleID;
    public string m_strWords = string.Empty;
    public List<PeddleGood> m_PeddleGoodList = new List<PeddleGood>();

    public AmusementActionParam_CommitTimeEggInfo()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        // Only the role ID is read back; the words and goods are send-only.
        m_nRoleID = DataIn.GetUInt();
    }

    public override void DoEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutString(m_strWords);

        // The count is truncated to 16 bits and the loop uses the truncated value. For example,
        // 65,537 goods write a count of 1 and only the first good.
        ushort uCount = (ushort)m_PeddleGoodList.Count;
        DataOut.PutUShort( uCount );
        for (int i=0; i<(int)uCount; ++i)
        {
            m_PeddleGoodList[i].doEncode( DataOut );
        }
    }
}

/// <summary>
/// Carries no payload in either direction; only its ActionType code 10 distinguishes it.
/// </summary>
public class AmusementActionParam_CreateEgg : AmusementActionParam
{
    public override byte ActionType { get { return 10; } }

    public AmusementActionParam_CreateEgg()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
    }

    public override void DoEncode(NetWriteBuffer DataOut)
    {
    }
}

public class AmusementActionParam_OpenTimeEgg : AmusementActionParam
{
    public override byte ActionType { get { return 11; } }

    public byte m_bOpenType;
    public uint m_nSelfID;
    public uint m_nPartnerID;
    public string m_strPartnerName = string.Empty;
    public string m_strWords = string.Empty;
    public List<RewardItemElem> m_listFixedReward = new List<RewardItemElem>();
    public List<RewardItemElem> m_listExtraReward = new List<RewardItemElem>();
    public List<RewardItemElem> m_listGiftReward = new List<RewardItemElem>();
    public int m_nFixedMoneyReward;
    public int m_nExtraMoneyReward;

    public AmusementActionParam_OpenTimeEgg()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        // Reads the header fields, then three reward lists (fixed, extra, gift), each preceded by
        // its own 16-bit count, then the two money amounts. The lists are appended to without
        // being cleared first.
        m_bOpenType = DataIn.GetByte();
        m_nSelfID = DataIn.GetUInt();
        m_nPartnerID = DataIn.GetUInt();
        m_strPartnerName = DataIn.GetPerfixString();
        m_strWords = DataIn.GetPerfixString();
        ushort uCount = DataIn.GetUShort();
        for (int i = 0; i < (int)uCount; ++i)
        {
            RewardItemElem Reward = new RewardItemElem();
            Reward.doDecode(DataIn);
            m_listFixedReward.Add( Reward );
        }

        uCount = DataIn.GetUShort();
        for (int i = 0; i < (int)uCount; ++i)
        {
            RewardItemElem Reward = new RewardItemElem();
            Reward.doDecode(DataIn);
            m_listExtraReward.Add( Reward );
        }

        uCount = DataIn.GetUShort();
        for (int i = 0; i < (int)uCount; ++i)
        {
            RewardItemElem Reward = new RewardItemElem();
            Reward.doDecode(DataIn);
            m_listGiftReward.Add( Reward );
        }

        m_nFixedMoneyReward = DataIn.GetInt();
        m_nExtraMoneyReward = DataIn.GetInt();
    }

    public override void DoEncode(NetWriteBuffer DataOut)
    {
        // Outgoing open requests send only the open type byte.
        DataOut.PutByte( m_bOpenType );
    }
}
