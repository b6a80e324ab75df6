using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfocardUI_WishList : MonoBehaviour
{
    [SerializeField]
    InfocardUI_Control              m_Control = null;

    [SerializeField]
	UIDraggablePanel				m_ParentPanel = null; 
    [SerializeField]
    UISimpleGrid					m_WishGrid = null;
    [SerializeField]
    Transform						m_Dock = null;
    [SerializeField]
    GameObject						m_Preb = null; 


	/// <summary>
	/// Entries below this index are in use in the current pass.
	/// </summary>
	int								mOccupyCount = 0;
    List<InfocardUI_WishItem>		m_WishList = new List<InfocardUI_WishItem>(); 

    public IEnumerator InitWishItemList(List<ushort> wishList)
    {
        RecycleOccupyWish();
        // The counter is already 0 here, so every pooled entry is hidden before entries are
        // reused.
        HideAllWishItem();

        for (int i = 0; i < wishList.Count; i++)
        {
            InfocardUI_WishItem item = OccupyWishItem();
            if (item != null)
            {
                IEnumerator itor = item.SetWishItemInfo(wishList[i]);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    void RecycleOccupyWish()
    {
        mOccupyCount = 0;
    }

    void HideAllWishItem()
    {
        for (int i = mOccupyCount; i < m_WishList.Count; i++)
        {
            m_WishList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reuses the next pooled entry if there is one. Otherwise it clones the prefab hidden from the
    /// hierarchy, adds it to the grid and wires it to the control. Returns null, and destroys the
    /// clone, when the clone lacks the entry component.
    /// </summary>
    InfocardUI_WishItem OccupyWishItem()
    {
        InfocardUI_WishItem item = null;
        if (mOccupyCount < m_WishList.Count)
        {
            item = m_WishList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject go = (GameObject)GameObject.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation);
            if (go != null)
            {
                go.hideFlags = HideFlags.HideInHierarchy;
                item = go.GetComponent<InfocardUI_WishItem>();
                if (item != null)
                {
                    m_WishGrid.AddItemToGrid(go);
                    item.m_EventReciv = m_Control;
                    m_WishList.Add(item);
                    mOccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    Object.Destroy(go);
                }
            }
        }
        return item;
    }
}
