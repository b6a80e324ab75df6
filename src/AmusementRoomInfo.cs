/*
 * Decodes amusement room data from a NetReadBuffer: a short entry per room for room lists, and the
 * full state of one room with its players, device invites, actions and events. Every DoDecode
 * reads its fields in a fixed order that must match the sender's byte layout. AmusementRoomInfo
 * passes the same buffer on to AmusementPlayer and to the action and event decoders in turn, so
 * each one must leave the buffer at the first byte of the next field. AmusementPlayer.GetBriefAttr
 * then turns a decoded player into a BriefAttr.
 */
using System.Collections.Generic;


/// <summary>
/// One room as shown in a room list, without its players' details.
/// </summary>
public class AmusementRoomBrief
{
    public uint m_RoomID;
    public bool m_HasPwd;
    public byte m_Title;
    public byte m_Scene;
    public byte m_Color;
    public bool m_IsTop;
    public string m_RoomName = string.Empty;
    /// <summary>
    /// One sex byte per slot; always reads 8 bytes regardless of how many players are present.
    /// </summary>
    public byte[] m_PlayerSex = new byte[ 8 ];

    /// <summary>
    /// Reads a uint ID, a length-prefixed name, the password flag, the title, scene and colour
    /// bytes, the top flag, then the sex bytes into the existing array.
    /// </summary>
    public void DoDecode( NetReadBuffer DataIn )
    {
        m_RoomID = DataIn.GetUInt();
        m_RoomName = DataIn.GetPerfixString();
        m_HasPwd = DataIn.GetBool();
        m_Title = DataIn.GetByte();
        m_Scene = DataIn.GetByte();
        m_Color = DataIn.GetByte();
        m_IsTop = DataIn.GetBool();
        for ( int i = 0; i < m_PlayerSex.Length; i++ )
        {
            m_PlayerSex[ i ] = DataIn.GetByte();
        }
    }
}

/// <summary>
/// The full state of one room, decoded from a single message.
/// </summary>
public class AmusementRoomInfo
{
    public uint m_RoomID;
    public byte m_SceneID;
    public byte m_TitelID;
    public bool m_HasPwd;
    public bool m_IsHost;
    public byte m_RoomCapacity;
    public byte m_RoomType;
    public string m_RoomName = string.Empty;
    public string m_RoomPwd = string.Empty;
    public List<AmusementPlayer> m_PlayerList = new List<AmusementPlayer>();
    public List<AmusementActionParam> m_ActionList = new List<AmusementActionParam>();
    public List<AmusementEventParam> m_EventList = new List<AmusementEventParam>();
    /// <summary>
    /// Maps a device index byte to its invite type byte.
    /// </summary>
    public Dictionary<byte, byte> m_DeviceInviteType = new Dictionary<byte, byte>();

    /// <summary>
    /// Lists are appended to and never cleared, so decode into a fresh instance. A duplicate device
    /// index makes Add throw.
    /// </summary>
    public void DoDecode( NetReadBuffer DataIn )
    {
        m_RoomID = DataIn.GetUInt();
        m_RoomName = DataIn.GetPerfixString();
        // Unlike the brief entry, the password text itself comes between the name and the password
        // flag.
        m_RoomPwd = DataIn.GetPerfixString();
        m_HasPwd = DataIn.GetBool();
        m_IsHost = DataIn.GetBool();
        m_TitelID = DataIn.GetByte();
        m_SceneID = DataIn.GetByte();
        m_RoomCapacity = DataIn.GetByte();
        m_RoomType = DataIn.GetByte();
        // Each of the four sections below is a ushort count followed by that many entries; a count
        // of 0 reads nothing more for that section.
        ushort length = DataIn.GetUShort();
        for ( int i = 0; i < length; i++ )
        {
            AmusementPlayer player = new AmusementPlayer();
            player.DoDecode( DataIn );
            m_PlayerList.Add( player );
        }
        length = DataIn.GetUShort();
        for ( int i = 0; i < length; i++ )
        {
            // Each device entry is exactly two bytes: the index, then the type.
            byte index = DataIn.GetByte();
            byte type = DataIn.GetByte();
            m_DeviceInviteType.Add( index, type );
        }
        length = DataIn.GetUShort();
        for ( int i = 0; i < length; i++ )
        {
            // Only Pose and UseItem actions are read. Any other type leaves its payload unread,
            // which misaligns all later fields.
            byte type = DataIn.GetByte();
            // The type byte has already been read here, so each param's DoDecode reads only the
            // payload that follows it.
            if ( type == (byte)CActionDefine.ActionType.ActionType_Pose )
            {
                AmusementActionParam_Pose param = new AmusementActionParam_Pose();
                param.DoDecode( DataIn );
                m_ActionList.Add( param );
            }
            else if ( type == (byte)CActionDefine.ActionType.ActionType_UseItem )
            {
                AmusementActionParam_UseItem param = new AmusementActionParam_UseItem();
                param.DoDecode( DataIn );
                m_ActionList.Add( param );
            }
        }
        length = DataIn.GetUShort();
        for ( int i = 0; i < length; i++ )
        {
            // Event types other than these three likewise leave their payload unread in the
            // stream.
            byte type = DataIn.GetByte();
            if ( type == (byte)AmusementEventType.MerryGoRound )
            {
                AmusementEventParam_MerryGoRound param = new AmusementEventParam_MerryGoRound();
                param.DoDecode( DataIn );
                m_EventList.Add( param );
            }
            else if ( type == (byte)AmusementEventType.ExtraExp )
            {
                AmusementEventParam_ExtraExp param = new AmusementEventParam_ExtraExp();
                param.DoDecode( DataIn );
                m_EventList.Add( param );
            }
            else if ( type == (byte)AmusementEventType.UnderseaBoat )
            {
                AmusementEventParam_UnderseaBoat param = new AmusementEventParam_UnderseaBoat();
                param.DoDecode( DataIn );
                m_EventList.Add( param );
            }
        }     
    }
}

/// <summary>
/// One player in the room, with position and look data.
/// </summary>
public class AmusementPlayer
{
    public uint m_RoleId;
    public string m_RoleName = string.Empty;
    public bool m_IsHost;
    public byte m_RoleSex;
    public byte m_RoleSkin;  
    public byte m_DanceGroupPos;
    public string m_DanceGroupName = string.Empty;
    public ushort m_DanceGroupBadgeId;
    public ushort m_DanceGroupEffectId;
    public bool  m_IsVIP;
    public ushort m_VIPLevel;
    public byte m_nMoveType;
    public float m_fOrient;
    public float m_fPosX;
    public float m_fPosY;
    public float m_fPosZ;
    /// <summary>
    /// The item and gene data each get their own NetReadBuffer so they can be read apart from the
    /// room stream.
    /// </summary>
    public NetReadBuffer m_ItemPacket;
    public NetReadBuffer m_GenePacket;
    /// <summary>
    /// DoDecode leaves these two fields at 0.
    /// </summary>
    public int m_PoseAniID;
    public int m_ItemIndex;

    /// <summary>
    /// Field order: uint ID, name, host flag, sex, skin, group position, group name, badge and
    /// effect ushorts, VIP flag and level, move type, then four floats (orientation, x, y, z), then
    /// two byte blocks.
    /// </summary>
    public void DoDecode(NetReadBuffer DataIn)
    {
        m_RoleId = DataIn.GetUInt();
        m_RoleName = DataIn.GetPerfixString();
        m_IsHost = DataIn.GetBool();
        m_RoleSex = DataIn.GetByte();
        m_RoleSkin = DataIn.GetByte();
        m_DanceGroupPos = DataIn.GetByte();
        m_DanceGroupName = DataIn.GetPerfixString();
        m_DanceGroupBadgeId = DataIn.GetUShort();
        m_DanceGroupEffectId = DataIn.GetUShort();
        m_IsVIP = DataIn.GetBool();
        m_VIPLevel = DataIn.GetUShort();
        m_nMoveType = DataIn.GetByte();
        m_fOrient = DataIn.GetFloat();
        m_fPosX = DataIn.GetFloat();
        m_fPosY = DataIn.GetFloat();
        m_fPosZ = DataIn.GetFloat();
        // The item and gene packets stay null when no bytes are present.
        byte[] data = DataIn.GetFixLenBytes();
        if (data != null)
        {
            m_ItemPacket = new NetReadBuffer( data );
        }
        byte[] dataGene = DataIn.GetFixLenBytes();
        if (dataGene != null)
        {
            m_GenePacket = new NetReadBuffer( dataGene );
        }
    }

    /// <summary>
    /// Builds a new BriefAttr on every call from the decoded fields.
    /// </summary>
    public BriefAttr GetBriefAttr()
    {
        BriefAttr attr = new BriefAttr();
        attr.m_nRoleID = m_RoleId;
        attr.m_strRoleName = m_RoleName;
        // Sex 1 means boy; every other value counts as not a boy.
        attr.m_bIsBoy = m_RoleSex == 1 ? true : false;
        attr.m_nSkinColor = m_RoleSkin;
        attr.m_strDanceGroup = m_DanceGroupName;
        attr.m_nDanceGroupPos = m_DanceGroupPos;
        // Badge and effect IDs are truncated to a byte, so values above 255 wrap around; e.g. 300
        // becomes 44.
        attr.m_nBadgeId = (byte)m_DanceGroupBadgeId;
        attr.m_nEffectId = (byte)m_DanceGroupEffectId;
        attr.m_bIsVIP = m_IsVIP;
        attr.m_nVIPLevel = m_VIPLevel;
        return attr;
    }
}
