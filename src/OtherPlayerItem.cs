/// <summary>
/// Keeps another player's equipment in step with server messages and changes that player's body to
/// match. Awake registers two handlers. Each handler ignores messages for any role ID other than
/// the owner's, then writes the new items through UpdateItem. A full equip change reverts the whole
/// body once, while a single-slot refresh swaps or reverts only that slot's part.
/// </summary>
public class OtherPlayerItem : PlayerItem
{
	private void Awake()
	{
		NetObserver.AddNetMsgProcessor((ushort)1353, OnChangeEquipItem);
		NetObserver.AddNetMsgProcessor((ushort)1292, OnRefreshItemForOther);
	}

	private void OnChangeEquipItem(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeEquip gameMsg_S2C_ChangeEquip = (GameMsg_S2C_ChangeEquip)msg;
		if (OwnerPlayer.RoleAttr.RoleID == gameMsg_S2C_ChangeEquip.m_RoleID)
		{
			// Walks every cloth slot from Hair up to, but not including, 18, and writes only the
			// slots flagged as changed.
			for (ItemCloth_Type itemCloth_Type = ItemCloth_Type.ItemCloth_Type_Hair; (int)itemCloth_Type < 18; itemCloth_Type++)
			{
				if (gameMsg_S2C_ChangeEquip.m_EquipChange[(int)itemCloth_Type])
				{
					CEquipItem newEquip = gameMsg_S2C_ChangeEquip.m_EquipList[(int)itemCloth_Type];
					UpdateItem(Item_Column.ItemPlayerColumn_ClothCapsule, (ushort)itemCloth_Type, newEquip);
				}
			}
			RevertBody();
		}
	}

	private void OnRefreshItemForOther(GameMsgBase msg)
	{
		GameMsg_S2C_RefreshItemForOther gameMsg_S2C_RefreshItemForOther = (GameMsg_S2C_RefreshItemForOther)msg;
		if (OwnerPlayer.RoleAttr.RoleID == gameMsg_S2C_RefreshItemForOther.nRoleID)
		{
			Item_Column nColumn = (Item_Column)gameMsg_S2C_RefreshItemForOther.nColumn;
			if (nColumn == Item_Column.ItemPlayerColumn_Badge || nColumn == Item_Column.ItemPlayerColumn_ClothCapsule)
			{
				// Read before UpdateItem overwrites the slot, so UpdateBody can still revert the
				// old part when the new item is null.
				CEquipItem oldEquip = (CEquipItem)GetItemByPos(nColumn, gameMsg_S2C_RefreshItemForOther.nIndex);
				UpdateItem((Item_Column)gameMsg_S2C_RefreshItemForOther.nColumn, gameMsg_S2C_RefreshItemForOther.nIndex, gameMsg_S2C_RefreshItemForOther.m_aItem);
				if (nColumn == Item_Column.ItemPlayerColumn_ClothCapsule)
				{
					UpdateBody(oldEquip, (CEquipItem)gameMsg_S2C_RefreshItemForOther.m_aItem);
				}
			}
		}
	}

	private void UpdateBody(CEquipItem oldEquip, CEquipItem newEquip)
	{
		if (newEquip != null)
		{
			// The model name is the icon name with ".clh" appended; an icon "abc" loads "abc.clh".
			string newClothModel = newEquip.ItemInfo.m_strIcon + ".clh";
			ItemCloth_Type[] excludeList = newEquip.ItemInfo.ExcludeItems;
			OwnerPlayer.ReplaceBodyPartSync(newEquip.ItemInfo.m_nType, (ItemCloth_Type)newEquip.GetClothPos(), newClothModel, excludeList, false);
		}
		else if (oldEquip != null)
		{
			OwnerPlayer.RevertBodyPartSync((ItemCloth_Type)oldEquip.GetClothPos(), false);
		}
	}
}
