/*
 * Decodes clothing group data from network buffers and keeps the player's groups and currently
 * equipped items in static state. SerializeClothGroup takes the group list from the server message
 * and indexes it by group ID, and the select and update handlers look groups up in that index.
 * Selecting a group shows any error messages, then rebuilds the equipped-item map from the group's
 * items minus those the server reported as failing.
 */
using System.Collections.Generic;
using System.Text;

public class ClothGroupErrorInfo
{
    public ushort m_nItemID;
    public string m_strError = string.Empty;

    /// <summary>
    /// Reads the item ID and then the error string, which SetErrorCloth later uses as a tips key.
    /// </summary>
    public void DoDecode(NetReadBuffer DataIn)
    {
        m_nItemID = DataIn.GetUShort();
        m_strError = DataIn.GetPerfixString();
    }
}

public class ClothGroupItemInfo
{
    public byte m_nType;
    public ushort m_nItemID;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_nType = DataIn.GetByte();
        m_nItemID = DataIn.GetUShort();
    }

    public void DoEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutByte(m_nType);
        DataOut.PutUShort(m_nItemID);
    }
}

public class ClothGroupInfo
{
    public byte m_nGroupID;
    public string m_strGroupName = string.Empty;
    public ushort m_nVipLevReq;
    public List<ClothGroupItemInfo> m_listClothInfo = new List<ClothGroupItemInfo>();

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_nGroupID = DataIn.GetByte();
        m_strGroupName = DataIn.GetPerfixString();
        m_nVipLevReq = DataIn.GetUShort();
        // A ushort count comes before the items, and decoded items are appended to the existing
        // list without clearing it first.
        ushort ClothInfoCount = DataIn.GetUShort();
        for (int i = 0; i < ClothInfoCount; i++)
        {
            ClothGroupItemInfo clothInfo = new ClothGroupItemInfo();
            clothInfo.DoDecode(DataIn);
            m_listClothInfo.Add(clothInfo);
        }
    }
}

public class ClothGroupData
{
    public static byte m_nCurrentGroupID = 0;
    public static List<ClothGroupInfo> m_listClothGroup = new List<ClothGroupInfo>();
    public static Dictionary<byte, ClothGroupInfo> m_dicClothGroup = new Dictionary<byte, ClothGroupInfo>();
    public static Dictionary<byte, ushort> m_dicCurrentEquip = new Dictionary<byte, ushort>();

    public static void SerializeClothGroup(GameMsg_S2C_GetClothGroups msg)
    {
        m_nCurrentGroupID = msg.m_nCurGroup;
        // The message's list object is kept as it is, so ClearClothGroupCache later clears that
        // same list.
        m_listClothGroup = msg.m_listClothGroup;

        m_dicClothGroup.Clear();
        foreach (ClothGroupInfo group in m_listClothGroup)
        {
            // Dictionary.Add throws if two groups share an ID.
            m_dicClothGroup.Add(group.m_nGroupID, group);
        }
    }

    public static void ClearClothGroupCache()
    {
        m_nCurrentGroupID = 0;
        m_listClothGroup.Clear();
        m_dicClothGroup.Clear();
        m_dicCurrentEquip.Clear();
    }

    /// <summary>
    /// The error box is shown before the equipped map is rebuilt, and items in the error list are
    /// left out of the map.
    /// </summary>
    public static void SelectClothGroup(GameMsg_S2C_SelectClothGroupRes msg)
    {
        m_nCurrentGroupID = msg.m_nSelectGroup;
        List<ushort> listErrIds = new List<ushort>();
        foreach (ClothGroupErrorInfo error in msg.m_listClothError)
        {
            listErrIds.Add(error.m_nItemID);
        }

        SetErrorCloth(msg.m_strError, msg.m_listClothError);
        SetCurrentEquip(msg.m_nSelectGroup, listErrIds);
    }

    public static void UpdateClothGroupInfo(GameMsg_S2C_UpdateClothGroupRes msg)
    {
        byte uid = msg.m_nUpdateGroup;
        if (m_dicClothGroup.ContainsKey(uid))
        {
            // Unknown group IDs are ignored, and the equipped-item map is not rebuilt here.
            m_dicClothGroup[uid].m_listClothInfo = msg.m_listClothInfo;
        }
    }
    public static void UpdateClothGroupName(GameMsg_S2C_UpdateClothGroupNameRes msg)
    {
        byte uid = msg.m_nUpdateGroup;
        if (m_dicClothGroup.ContainsKey(uid))
        {
            m_dicClothGroup[uid].m_strGroupName = msg.m_strNewName;
        }
    }

    public static void SetErrorCloth(string strError, List<ClothGroupErrorInfo> listError)
    {
        // Shows a box when there is either a general error key or at least one item error. Items
        // missing from the item table are left out, and each item's error key is filled with that
        // item's name.
        if (!string.IsNullOrEmpty(strError) || listError.Count > 0)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(SystemTips.GetTipsContent(strError));
            builder.Append("\n");

            foreach (ClothGroupErrorInfo err in listError)
            {
                CItemInfo info = StaticData.ItemDataMgr.GetByID(err.m_nItemID);
                if (info != null)
                {
                    string errMsg = SystemTips.GetTipsContent(err.m_strError, new string[] { string.Empty, info.m_strName });
                    builder.Append(errMsg);
                    builder.Append("\n");
                }
            }

            string contenttext = builder.ToString();
            TipsBoxControl.ShowOKTipsBox(contenttext);
        }
    }

    /// <summary>
    /// Clears the map first, then keys each usable item by its type byte. An unknown group leaves
    /// the map empty, and two items of the same type in one group make Add throw.
    /// </summary>
    public static void SetCurrentEquip(byte groupid, List<ushort> errorCloth)
    {
        m_dicCurrentEquip.Clear();
        ClothGroupInfo info = GetClothGroupByID(groupid);
        if (info != null)
        {
            foreach (ClothGroupItemInfo item in info.m_listClothInfo)
            {
                if (!errorCloth.Contains(item.m_nItemID))
                {
                    m_dicCurrentEquip.Add(item.m_nType, item.m_nItemID);
                }
            }
        }
    }

    /// <summary>
    /// Returns null when the ID is not in the index.
    /// </summary>
    public static ClothGroupInfo GetClothGroupByID(byte groupid)
    {
        ClothGroupInfo info = null;
        if (m_dicClothGroup.ContainsKey(groupid))
        {
            info = m_dicClothGroup[groupid];
        }

        return info;
    }
}
