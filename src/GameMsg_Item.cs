/*
 * Messages for items and outfits: using and removing items, growing an item column, entering and
 * leaving the dressing screen from a room, and changing equipment. It also covers opening boxes
 * and packages, saving and choosing outfit groups, and refreshing single item slots. Slots are
 * addressed by a ushort column and a ushort index. Item payloads are decoded through
 * GameMsg_S2C_RefreshItem.DecodeItem, which both refresh messages and the equipment-change notice
 * share, so one type-tagged layout serves all three. Replies with lists read a ushort count first
 * and append to lists created with the message.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 使用道具
/// </summary>
public class GameMsg_C2S_UseItem : GameMsgBase
{
	/// <summary>
	/// The item column, paired with nIndex below to name one slot; both go out as ushorts in this
	/// order.
	/// </summary>
	public ushort nColumn;
	public ushort nIndex;

	public GameMsg_C2S_UseItem() : base( 1294 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(nColumn);
		DataOut.PutUShort(nIndex);
		return true;
	}

	/// <summary>
	/// A static CreateMsg is provided here even though this message is encoded for sending.
	/// </summary>
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_C2S_UseItem();
	}
};

/// <summary>
/// 使用道具失败，错误码对应提示ItemError_N
/// </summary>
public class GameMsg_S2C_UseItemFailed : GameMsgBase
{
	public byte m_nErrorCode;

	public GameMsg_S2C_UseItemFailed() : base( (int)GameMsgType.MSG_S2C_UseItemFailed )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UseItemFailed();
	}
};

public class GameMsg_C2S_ItemRemove : GameMsgBase
{
	/// <summary>
	/// Neither doEncode nor doDecode is overridden, so the message has no fields of its own.
	/// </summary>
	public GameMsg_C2S_ItemRemove() : base( 1298 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_C2S_ItemRemove();
	}
};

/// <summary>
/// 扩展道具栏格子
/// </summary>
public class GameMsg_C2S_ItemColumn : GameMsgBase
{
	public ushort nColumn;
	public ushort nAddIndex;

	public GameMsg_C2S_ItemColumn() : base( 1305 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// nAddIndex is written after the column; the reply reports the column and its new total
		// grid count.
		DataOut.PutUShort(nColumn);
		DataOut.PutUShort(nAddIndex);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_C2S_ItemColumn();
	}
};

/// <summary>
/// 扩展道具栏结果，0为成功
/// </summary>
public class GameMsg_S2C_ItemColumn : GameMsgBase
{
	public byte nResult;
	public ushort nColumn;
	public ushort nTotalGridNum;
	public string szError = string.Empty;

	public GameMsg_S2C_ItemColumn() : base( (int)GameMsgType.MSG_S2C_ItemColumn )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Every field is read regardless of the result, so a successful reply still carries an
		// error string and a failed one still carries a column and grid count.
		nResult = DataIn.GetByte();
		nColumn = DataIn.GetUShort();
		nTotalGridNum = DataIn.GetUShort();
		szError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ItemColumn();
	}
};

/// <summary>
/// 从房间进入换装
/// </summary>
public class GameMsg_C2S_InEquip : GameMsgBase
{
	public byte m_nRoomType;

	public GameMsg_C2S_InEquip() : base( 1295 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The room type byte is the only field; OutEquip below has the same layout under another
		// ID.
		DataOut.PutByte(m_nRoomType);
		return true;
	}
};

/// <summary>
/// 换装后回到房间
/// </summary>
public class GameMsg_C2S_OutEquip : GameMsgBase
{
	public byte m_nRoomType;

	public GameMsg_C2S_OutEquip() : base( 1296 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_nRoomType);
		return true;
	}
};

/// <summary>
/// 开宝箱获得的物品
/// </summary>
public class GameMSG_S2C_OpenBoxResult : GameMsgBase
{
	public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();

	public GameMSG_S2C_OpenBoxResult() : base( (int)GameMsgType.OP_OpenBoxRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_ItemList.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_OpenBoxResult();
	}
};

/// <summary>
/// 开礼包获得的金币和物品
/// </summary>
public class GameMSG_S2C_OpenPackageResult : GameMsgBase
{
	public int m_Money;
	public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();

	public GameMSG_S2C_OpenPackageResult() : base( (int)GameMsgType.OP_OpenPackageRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The money int precedes the item count, whereas the box result has no money field.
		m_Money = DataIn.GetInt();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_ItemList.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_OpenPackageResult();
	}
};

/// <summary>
/// 换装失败的物品位置和错误码
/// </summary>
public class GameMSG_S2C_ChangeEquipItemFail : GameMsgBase
{
	public ushort m_nColumn;
	public ushort m_nIndex;
	public byte m_nError;

	public GameMSG_S2C_ChangeEquipItemFail() : base( (int)GameMsgType.MSG_S2C_ChangeEquipItemFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The column and index locate the item that could not be put on, and the error byte
		// follows them.
		m_nColumn = DataIn.GetUShort();
		m_nIndex = DataIn.GetUShort();
		m_nError = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_ChangeEquipItemFail();
	}
};

/// <summary>
/// 测试：模拟开宝箱的结果和各物品次数
/// </summary>
public class GameMsg_S2C_SimulateBoxItem : GameMsgBase
{
	public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();
	public List<int> m_ItemCount = new List<int>();

	public GameMsg_S2C_SimulateBoxItem() : base( (int)GameMsgType.OP_RemindBoxRet )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_ItemList.Add(info);
		}
		// The second count is read on its own; nothing here checks it against m_ItemList.Count,
		// and each entry is a plain int.
		nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			m_ItemCount.Add(DataIn.GetInt());
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SimulateBoxItem();
	}
};

/// <summary>
/// 扩展道具静态数据
/// </summary>
public class GameMsg_S2C_SynExtendItemBinData : GameMsgBase
{
	/// <summary>
	/// Starts as an empty array, so the field is not null before a decode.
	/// </summary>
	public byte[] m_szExtendItemBinData = new byte[0];

	public GameMsg_S2C_SynExtendItemBinData() : base( (int)GameMsgType.OP_GetItemStaticBinDataNotify )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The whole array is replaced by what GetFixLenBytes returns, and its contents are not
		// interpreted here.
		m_szExtendItemBinData = DataIn.GetFixLenBytes();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SynExtendItemBinData();
	}
};

/// <summary>
/// 所有衣服搭配及当前搭配
/// </summary>
public class GameMsg_S2C_GetClothGroups : GameMsgBase
{
	public byte m_nCurGroup;
	public List<ClothGroupInfo> m_listClothGroup = new List<ClothGroupInfo>();

	public GameMsg_S2C_GetClothGroups() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_CLOTH_GROUPS )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The current group byte comes first, then the count and the ClothGroupInfo records.
		m_nCurGroup = DataIn.GetByte();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			ClothGroupInfo info = new ClothGroupInfo();
			info.DoDecode(DataIn);
			m_listClothGroup.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetClothGroups();
	}
};

/// <summary>
/// 选择衣服搭配
/// </summary>
public class GameMsg_C2S_SelectClothGroup : GameMsgBase
{
	public byte m_nSelectGroup;

	public GameMsg_C2S_SelectClothGroup() : base( 1409 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_nSelectGroup);
		return true;
	}
};

/// <summary>
/// 选择衣服搭配结果，穿不上的衣服逐件列出
/// </summary>
public class GameMsg_S2C_SelectClothGroupRes : GameMsgBase
{
	public byte m_nSelectGroup;
	public string m_strError = string.Empty;
	public List<ClothGroupErrorInfo> m_listClothError = new List<ClothGroupErrorInfo>();

	public GameMsg_S2C_SelectClothGroupRes() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_SELECT_CLOTH_GROUP_RES )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The group number and error string come before the list of per-item errors, so they are
		// read even when that list is empty.
		m_nSelectGroup = DataIn.GetByte();
		m_strError = DataIn.GetPerfixString();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			ClothGroupErrorInfo info = new ClothGroupErrorInfo();
			info.DoDecode(DataIn);
			m_listClothError.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SelectClothGroupRes();
	}
};

/// <summary>
/// 保存当前试穿到衣服搭配
/// </summary>
public class GameMsg_C2S_UpdateClothGroup : GameMsgBase
{
	public byte m_nUpdateGroup;
	public List<ClothGroupItemInfo> m_listClothItem = new List<ClothGroupItemInfo>();

	public GameMsg_C2S_UpdateClothGroup() : base( 1410 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_nUpdateGroup);
		// The count is written as a ushort, then each ClothGroupItemInfo writes itself through its
		// own DoEncode.
		DataOut.PutUShort((ushort)m_listClothItem.Count);
		for (int i = 0; i < m_listClothItem.Count; ++i)
		{
			m_listClothItem[i].DoEncode(DataOut);
		}
		return true;
	}
};

public class GameMsg_S2C_UpdateClothGroupRes : GameMsgBase
{
	public byte m_nUpdateGroup;
	public string m_strError = string.Empty;
	public List<ClothGroupErrorInfo> m_listClothError = new List<ClothGroupErrorInfo>();
	public List<ClothGroupItemInfo> m_listClothInfo = new List<ClothGroupItemInfo>();

	public GameMsg_S2C_UpdateClothGroupRes() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_CLOTH_GROUP_RES )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// After the group byte and error string come two counted lists: item errors, then the
		// saved items. Counts of 1 and 3 read one ClothGroupErrorInfo and then three
		// ClothGroupItemInfo records.
		m_nUpdateGroup = DataIn.GetByte();
		m_strError = DataIn.GetPerfixString();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			ClothGroupErrorInfo info = new ClothGroupErrorInfo();
			info.DoDecode(DataIn);
			m_listClothError.Add(info);
		}
		nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			ClothGroupItemInfo info = new ClothGroupItemInfo();
			info.DoDecode(DataIn);
			m_listClothInfo.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateClothGroupRes();
	}
};

/// <summary>
/// 修改衣服搭配名字
/// </summary>
public class GameMsg_C2S_UpdateClothGroupName : GameMsgBase
{
	public byte m_nUpdateGroup;
	public string m_strNewName = string.Empty;

	public GameMsg_C2S_UpdateClothGroupName() : base( 1411 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_nUpdateGroup);
		DataOut.PutString(m_strNewName);
		return true;
	}
};

public class GameMsg_S2C_UpdateClothGroupNameRes : GameMsgBase
{
	public byte m_nUpdateGroup;
	public string m_strNewName = string.Empty;
	public string m_strError = string.Empty;

	public GameMsg_S2C_UpdateClothGroupNameRes() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_CLOTH_GROUP_NAME_RES )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nUpdateGroup = DataIn.GetByte();
		// The name is read before the error string, and both strings are present in every reply.
		m_strNewName = DataIn.GetPerfixString();
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateClothGroupNameRes();
	}
};


/// <summary>
/// 换装：每个衣服部位一行（道具栏, 格子），-1,-1为不变
/// </summary>
public class GameMsg_C2S_ChangeEquip : GameMsgBase
{
	/// <summary>
	/// Each row is one slot: column 0 holds the item column and column 1 the index, each a short so
	/// that -1 fits. The array starts with zero rows.
	/// </summary>
	public short[,] itemList = new short[0, 2];

	public GameMsg_C2S_ChangeEquip() : base( 1352 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// GetLength(0) is the row count. With two rows {3,5} and {-1,-1}, the body is ushort 2,
		// then the shorts 3, 5, -1 and -1.
		int nCount = itemList.GetLength(0);
		DataOut.PutUShort((ushort)nCount);
		for (int i = 0; i < nCount; ++i)
		{
			DataOut.PutShort(itemList[i, 0]);
			DataOut.PutShort(itemList[i, 1]);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_C2S_ChangeEquip();
	}
};

/// <summary>
/// 其他玩家换装：按衣服部位标出变化的部位和新衣服（null为脱下）
/// </summary>
public class GameMsg_S2C_ChangeEquip : GameMsgBase
{
	public uint m_RoleID;
	/// <summary>
	/// There are eighteen fixed slots, and the decode loop runs over this length, so the wire holds
	/// one flag per slot.
	/// </summary>
	public bool[] m_EquipChange = new bool[18];
	public CEquipItem[] m_EquipList = new CEquipItem[18];

	public GameMsg_S2C_ChangeEquip() : base( 1353 )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_RoleID = DataIn.GetUInt();
		for (int i = 0; i < m_EquipChange.Length; ++i)
		{
			// Each slot has a bool flag and, only when the flag is true, an item in the DecodeItem
			// layout. Slots with a false flag keep their default, which in a new instance is false
			// and null.
			m_EquipChange[i] = DataIn.GetBool();
			if (m_EquipChange[i])
			{
				// The as cast leaves the slot null when the decoded item is absent or is not a
				// CEquipItem; its bytes have been read either way.
				m_EquipList[i] = GameMsg_S2C_RefreshItem.DecodeItem(DataIn) as CEquipItem;
			}
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeEquip();
	}
};

/// <summary>
/// 刷新一个道具格子；m_aItem为null表示格子清空
/// </summary>
public class GameMsg_S2C_RefreshItem : GameMsgBase
{
	public ushort nColumn;
	public ushort nIndex;
	public CItemBase m_aItem;

	public GameMsg_S2C_RefreshItem() : base( (int)GameMsgType.MSG_S2C_RefreshItem )
	{
	}

	/// <summary>
	/// An item on the wire is its ushort type (0 for none) and then its own fields; an unknown type
	/// is read and dropped.
	/// </summary>
	public static CItemBase DecodeItem( NetReadBuffer DataIn )
	{
		ushort nType = DataIn.GetUShort();
		// A zero type reads nothing more and yields null.
		if (nType == 0)
		{
			return null;
		}
		CItemBase item = CItemBase.CreateItem(nType);
		if (item == null)
		{
			// A throwaway CItemBase reads what a base item reads, moving the read position on
			// before null is returned.
			new CItemBase().doDecode(DataIn);
			return null;
		}
		item.doDecode(DataIn);
		return item;
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The column and index come before the item and together name the slot to refresh.
		nColumn = DataIn.GetUShort();
		nIndex = DataIn.GetUShort();
		m_aItem = DecodeItem(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RefreshItem();
	}
};

/// <summary>
/// 刷新其他玩家的一个道具格子
/// </summary>
public class GameMsg_S2C_RefreshItemForOther : GameMsgBase
{
	public uint nRoleID;
	public ushort nColumn;
	public ushort nIndex;
	public CItemBase m_aItem;

	public GameMsg_S2C_RefreshItemForOther() : base( 1292 )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Same layout as RefreshItem, with the owner's uint role ID in front.
		nRoleID = DataIn.GetUInt();
		nColumn = DataIn.GetUShort();
		nIndex = DataIn.GetUShort();
		m_aItem = GameMsg_S2C_RefreshItem.DecodeItem(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RefreshItemForOther();
	}
};
