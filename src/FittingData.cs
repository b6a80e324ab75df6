/*
 * Holds the outfit a player is trying on: one item type per clothing slot plus a list of badge
 * types, filled from the owner's current equipment. The getters return the stored collections
 * themselves, so callers edit the fitting in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class FittingData {
	private Dictionary<ItemCloth_Type, ushort>				m_FittingCloths = new Dictionary<ItemCloth_Type, ushort>();
    private List<ushort>                                    m_FittingBadges = new List<ushort>(); //试衣里的Badge 这个列表一定要有一个空的哦

    public ushort m_uiHotCommendIndex = 65530;
	private NewPlayer m_OwnerPlayer;

	public FittingData(NewPlayer playerOwner)
	{
		m_OwnerPlayer = playerOwner;
		InitData();
		m_uiHotCommendIndex = 65530;
	}

	public void InitData()
	{
		// Clear must come first because Dictionary.Add throws on a key that is already present, so
		// a second call to InitData would otherwise fail.
		Clear();
		//先第一次着装
		if(m_OwnerPlayer.RoleItem != null)
		{
		    // Walks every integer value from Hair up to, but not including, MAX. A slot with no
		    // equipped item maps to 0, and when RoleItem is null every slot maps to 0.
		    for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair;
			     clothType < ItemCloth_Type.ItemCloth_Type_MAX;
			     clothType = clothType + 1)
		    {
                CEquipItem eqipItem = m_OwnerPlayer.RoleItem.GetCurrentEquip(clothType);
                if ( eqipItem != null )
                {
                    m_FittingCloths.Add(clothType, eqipItem.m_ItemInfo.m_nType);
			    }
			    else
			    {
					m_FittingCloths.Add(clothType, 0);
			    }
		    }
		}
		else
		{
			for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair;
			     clothType < ItemCloth_Type.ItemCloth_Type_MAX;
			     clothType = clothType + 1)
			{
				m_FittingCloths.Add(clothType, 0);
			}
		}
		m_FittingBadges.Add( 0 );  
	}

	public void Clear()
	{
		m_FittingCloths.Clear();
        m_FittingBadges.Clear();  
	}

	public NewPlayer GetPlayer()
	{
        return m_OwnerPlayer;
	}
    //试衣服装
	public Dictionary<ItemCloth_Type, ushort> GetFittingCloths()
	{
        return m_FittingCloths;
	}
    //试衣徽章
    public List<ushort> GetFittingBadges()
    {
        return m_FittingBadges;
    }

}
