/*
 * Keeps a per-slot map of the clothes a player is previewing in the item bag, separate from what
 * is really equipped. Every slot change is mirrored onto the bag UI through ItemBagControl's
 * ClothTryOn and ClothTryOff, and onto the player model through the player's asynchronous load and
 * unload coroutines. PrepareFitting must run first: it records the player and the control, and
 * seeds all 18 slots from the current equipment. The try-on and try-off coroutines enforce the
 * slot rules: a suit excludes body and leg pieces, and a transform piece clears every other slot
 * except skin. RevertFitting empties the map and restores the player's real body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemBagFitting
{
	public ItemBagFitting()
	{
	}

	public Dictionary<ItemCloth_Type, CEquipItem> FittingCloths
	{
		get{return m_FittingCloths;}
	}

	/// <summary>
	/// True only after PrepareFitting has filled one entry per slot and before RevertFitting clears
	/// the map. The slot methods index the dictionary directly, so a missing key would throw.
	/// </summary>
	public bool IsValid()
	{
		return null != m_OwnerPlayer && m_FittingCloths.Count == 18;
	}

	/// <summary>
	/// Uses Add, so calling this twice without RevertFitting in between throws on a duplicate key.
	/// Slots with nothing equipped are stored as null entries rather than left out, so every later
	/// indexer lookup finds a key.
	/// </summary>
	public void PrepareFitting(NewPlayer ownerPlayer, ItemBagControl itemBagControl)
	{
		m_OwnerPlayer = ownerPlayer;
		m_ItemBagControl = itemBagControl;

		// Slots are walked by incrementing the enum from Hair until its integer value reaches 18.
		for(ItemCloth_Type partType = ItemCloth_Type.ItemCloth_Type_Hair; 
			(int)partType < 18; 
			partType = partType + 1)
		{
			CEquipItem equipItem = m_OwnerPlayer.RoleItem.GetCurrentEquip(partType);
			m_FittingCloths.Add(partType, equipItem);
		}
	}

	/// <summary>
	/// Reconciles the preview with the real equipment after that equipment changed. For each slot
	/// the player no longer has equipped, the previewed item is dropped from the UI. For slot types
	/// GlobalFunc.InUnequipType accepts, that body part is also unloaded, yielding one frame per
	/// unload step. Slots that are still equipped keep whatever is being previewed.
	/// </summary>
	public IEnumerator RefreshCloth()
	{
		IEnumerator itor = null;
		
		ItemCloth_Type partType = ItemCloth_Type.ItemCloth_Type_Hair;
		while((int)partType < 18)
		{
			CEquipItem clothItem = m_OwnerPlayer.RoleItem.GetCurrentEquip(partType);
			if(clothItem == null)
			{
				CEquipItem curItem = m_FittingCloths[partType];
				m_FittingCloths[partType] = null;
				m_ItemBagControl.ClothTryOff(curItem);

				if(GlobalFunc.InUnequipType(partType))
				{
					itor = m_OwnerPlayer.UnloadBodyPartAsync(partType, true, true);
					while(itor.MoveNext())
					{
						yield return null;
					}
				}
			}

			partType = partType + 1;
		}

		yield break;
	}
	
	
	/// <summary>
	/// Only changes to the bag's clothing column are handled; every other column is ignored.
	/// </summary>
	public void RefreshCloth(Item_Column column, ushort index)
	{
		if(column == Item_Column.ItemBagColumn_ClothCapsule)
		{
			CEquipItem inItem = (CEquipItem)m_OwnerPlayer.RoleItem.GetItemByPos(column, index);
			if(inItem != null)
			{
				// If the position still holds an item, its slot follows its equipped flag. When
				// the item is equipped and the player is not transformed (TransformID 0), it
				// becomes the preview; otherwise the slot is emptied.
				ItemCloth_Type partType = (ItemCloth_Type)inItem.GetClothPos();
				if(inItem.IsEquiped && m_OwnerPlayer.RoleAttr.TransformID == 0)
				{
					m_ItemBagControl.ClothTryOff(m_FittingCloths[partType]);
					m_FittingCloths[partType] = inItem;
					m_ItemBagControl.ClothTryOn(inItem);
				}
				else
				{
					m_ItemBagControl.ClothTryOff(m_FittingCloths[partType]);
					m_FittingCloths[partType] = null;
				}
			}
			else
			{
				// The position is now empty, so the item that left is taken to be the first
				// previewed item missing from the player's equipped clothing list. Its slot is
				// refilled from GetRelatedEquip. The break limits the change to that one slot and
				// leaves the foreach before the next key is read after the write.
				List<CItemBase> equipedItemList = m_OwnerPlayer.RoleItem.GetItemList(Item_Column.ItemPlayerColumn_ClothCapsule);
				foreach(ItemCloth_Type partType in m_FittingCloths.Keys)
				{
					if(m_FittingCloths[partType] != null && !equipedItemList.Contains(m_FittingCloths[partType]))
					{
						CEquipItem newClothItem = (CEquipItem)m_OwnerPlayer.RoleItem.GetRelatedEquip(partType);
						m_ItemBagControl.ClothTryOff(m_FittingCloths[partType]);
						m_FittingCloths[partType] = newClothItem;
						m_ItemBagControl.ClothTryOn(newClothItem);
						break;
					}
				}
			}
		}
	}


	/// <summary>
	/// While the player is transformed (TransformID nonzero), only eyebrow items can count as worn.
	/// Otherwise an item counts as worn when that same item is stored in its own slot.
	/// </summary>
	public bool IsOnCloth(CEquipItem clothItem)
	{
		if(m_OwnerPlayer.RoleAttr.TransformID != 0 && clothItem.GetClothPos() != (ushort)ItemCloth_Type.ItemCloth_Type_Eyebrow)
		{
			return false;
		}

		if(clothItem != null && clothItem == m_FittingCloths[(ItemCloth_Type)clothItem.GetClothPos()])
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns at once if the item is already worn. Otherwise it swaps the item into its slot,
	/// resolves slot conflicts, and then loads the model part, yielding each frame until the load
	/// finishes.
	/// </summary>
	public IEnumerator TryOnCloth(CEquipItem clothItem)
	{
		if(IsOnCloth(clothItem))
		{
			yield break;
		}

		ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
		CEquipItem equipItem = m_FittingCloths[partType];
		m_FittingCloths[partType] = clothItem;
		m_ItemBagControl.ClothTryOff(equipItem);
		m_ItemBagControl.ClothTryOn(m_FittingCloths[partType]);

		// A previewed transform piece is dropped when another slot is tried on. Every slot except
		// transform, skin and the new one is refilled from GetRelatedEquip, and only then is the
		// transform slot emptied.
		if(m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Transform] != null && 
			partType != ItemCloth_Type.ItemCloth_Type_Transform)
		{
			int i = 0;
			while(i < 18)
			{
				ItemCloth_Type part = (ItemCloth_Type)i;
				// The skin slot and the slot just put on are left as they are.
				if(part != ItemCloth_Type.ItemCloth_Type_Transform &&
					part != ItemCloth_Type.ItemCloth_Type_Skin &&
					part != partType)
				{
					m_FittingCloths[part] = m_OwnerPlayer.RoleItem.GetRelatedEquip(part);
					m_ItemBagControl.ClothTryOn(m_FittingCloths[part]);
				}

				i++;
			}

			CEquipItem bodyItem = m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Transform];
			m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Transform] = null;
			m_ItemBagControl.ClothTryOff(bodyItem);
		}

		// Body and leg pieces exclude a suit. Example: trying on a body piece while a suit is
		// previewed removes the suit and puts GetRelatedEquip's leg item back, so the other half
		// of the outfit is not left empty.
		if(partType == ItemCloth_Type.ItemCloth_Type_Body || 
		   partType == ItemCloth_Type.ItemCloth_Type_Leg)
		{
			if(m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Suit] != null)
			{
				CEquipItem suitItem = m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Suit];
				m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Suit] = null;
				m_ItemBagControl.ClothTryOff(suitItem);

				if(partType == ItemCloth_Type.ItemCloth_Type_Body)
				{
					m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Leg] = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Leg);
					m_ItemBagControl.ClothTryOn(m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Leg]);
				}
				else
				{
					m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Body] = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body);
					m_ItemBagControl.ClothTryOn(m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Body]);
				}
			}
		}
		else if(partType == ItemCloth_Type.ItemCloth_Type_Suit)
		{
			// Trying on a suit empties both the body and leg slots.
			CEquipItem bodyItem = m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Body];
			m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Body] = null;
			m_ItemBagControl.ClothTryOff(bodyItem);

			CEquipItem legItem = m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Leg];
			m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Leg] = null;
			m_ItemBagControl.ClothTryOff(legItem);
		}
		else if(partType == ItemCloth_Type.ItemCloth_Type_Transform)
		{
			// Trying on a transform piece empties every slot except the transform and skin slots.
			int i = 0;
			while(i < 18)
			{
				ItemCloth_Type part = (ItemCloth_Type)i;
				if(part != ItemCloth_Type.ItemCloth_Type_Transform && 
					part != ItemCloth_Type.ItemCloth_Type_Skin)
				{
					CEquipItem bodyItem = m_FittingCloths[part];
					m_FittingCloths[part] = null;
					m_ItemBagControl.ClothTryOff(bodyItem);
				}
				i ++;
			}
		}

		// The model resource name is the item's icon name plus ".clh"; ExcludeItems is passed
		// along to the player's loader.
		IEnumerator itor = m_OwnerPlayer.LoadBodyPartAsync(clothItem.ItemInfo.m_nType,
		                                                   partType, 
		                                                   clothItem.m_ItemInfo.m_strIcon + ".clh",
														   clothItem.m_ItemInfo.ExcludeItems,
														   true);
		while(itor.MoveNext())
		{
			yield return null;
		}
		
		yield break;
	}

	/// <summary>
	/// Acts only on slot types GlobalFunc.InUnequipType accepts and only on items currently
	/// previewed. The slot is left empty, except that taking off a suit refills body and leg from
	/// GetRelatedEquip. The unload passes true as its first flag.
	/// </summary>
	public IEnumerator TryOffCloth(CEquipItem clothItem)
	{
		ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
		if(GlobalFunc.InUnequipType(partType) && IsOnCloth(clothItem))
		{
			CEquipItem equipItem = m_FittingCloths[partType];
			m_FittingCloths[partType] = null;
			m_ItemBagControl.ClothTryOff(equipItem);

			if(partType == ItemCloth_Type.ItemCloth_Type_Suit)
			{
				m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Body] = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body);
				m_ItemBagControl.ClothTryOn(m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Body]);
				
				m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Leg] = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Leg);
				m_ItemBagControl.ClothTryOn(m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Leg]);
			}

			IEnumerator itor = m_OwnerPlayer.UnloadBodyPartAsync((ItemCloth_Type)clothItem.GetClothPos(), true, true);
			while(itor.MoveNext())
			{
				yield return null;
			}
		}
		yield break;
	}
	
	/// <summary>
	/// Unlike TryOffCloth, this ignores InUnequipType and puts the really equipped item (possibly
	/// null) back into the slot instead of leaving it empty. Removing a transform piece restores
	/// every slot except skin from GetRelatedEquip. The unload passes false as its first flag.
	/// </summary>
	public IEnumerator ForceTryOffCloth(CEquipItem clothItem)
	{
		ItemCloth_Type partType = (ItemCloth_Type)clothItem.GetClothPos();
		if(IsOnCloth(clothItem))
		{
			CEquipItem equipItem = m_FittingCloths[partType];
			m_FittingCloths[partType] = m_OwnerPlayer.RoleItem.GetCurrentEquip(partType);
			m_ItemBagControl.ClothTryOff(equipItem);

			if(partType == ItemCloth_Type.ItemCloth_Type_Suit)
			{
				m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Body] = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body);
				m_ItemBagControl.ClothTryOn(m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Body]);
				
				m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Leg] = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Leg);
				m_ItemBagControl.ClothTryOn(m_FittingCloths[ItemCloth_Type.ItemCloth_Type_Leg]);
			}
			else if(partType == ItemCloth_Type.ItemCloth_Type_Transform)
			{
				int i = 0;
				while(i < 18)
				{
					ItemCloth_Type part = (ItemCloth_Type)i;
					if(part != ItemCloth_Type.ItemCloth_Type_Transform && 
						part != ItemCloth_Type.ItemCloth_Type_Skin)
					{
						m_FittingCloths[part] = m_OwnerPlayer.RoleItem.GetRelatedEquip(part);
						m_ItemBagControl.ClothTryOn(m_FittingCloths[part]);
					}
					i ++;
				}
			}

			IEnumerator itor = m_OwnerPlayer.UnloadBodyPartAsync((ItemCloth_Type)clothItem.GetClothPos(), false, true);
			while(itor.MoveNext())
			{
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Clearing the map makes IsValid false, so PrepareFitting must run again before any slot
	/// method. The loading indicator wraps the revert only when bShowLoading is set.
	/// </summary>
	public IEnumerator RevertFitting(bool bShowLoading)
	{
		if(bShowLoading)
		{
			LoadingControl.ShowLoading(true);
		}
		
		m_FittingCloths.Clear();
		
		IEnumerator itor = m_OwnerPlayer.RevertBodyAsync(false);
		while(itor.MoveNext())
		{
			yield return null;
		}
		
		if(bShowLoading)
		{
			LoadingControl.ShowLoading(false);
		}
	}

	private NewPlayer m_OwnerPlayer = null;
	private ItemBagControl m_ItemBagControl = null;
	/// <summary>
	/// Keyed by slot and holding at most one previewed item per slot; null means the slot shows
	/// nothing.
	/// </summary>
	private Dictionary<ItemCloth_Type, CEquipItem> m_FittingCloths = new Dictionary<ItemCloth_Type, CEquipItem>();
}
