/*
 * Fills a fixed array of item slots with rewards in order, so reward i goes to slot i.
 * InitItemList hides every slot first and steps each slot's InitGlobItem one frame per step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FirstReChargeUI_ItemList : MonoBehaviour 
{
    [SerializeField]
    private GlobUI_GoodsItem[] m_Items;

    public IEnumerator InitItemList(List<RewardItemElem> itemList)
    {
        HideAll();
        for (int i = 0; i < itemList.Count; i++)
        {
            RewardItemElem elem = itemList[i];
            // A null element leaves its slot hidden, and later rewards keep their own indices.
            if (elem != null)
            {
                // Rewards beyond the slot count are only logged. For example, with 5 rewards and 4
                // slots the fifth logs a warning.
                if (i < m_Items.Length)
                {
                    GlobUI_GoodsItem item = m_Items[i];
                    if (item != null)
                    {
                        item.gameObject.SetActive(true);
                        IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount , itemList[i].m_nMatune);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("Invalidate itemInfo.ItemId=" + elem.m_nItemID.ToString());
                }
            }
        }
    }

    private void HideAll()
    {
        if(m_Items != null)
        {
            foreach(GlobUI_GoodsItem item in m_Items)
                item.gameObject.SetActive(false);
        }
    }
}
