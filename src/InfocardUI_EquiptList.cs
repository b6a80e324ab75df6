using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfocardUI_EquiptList : MonoBehaviour
{
    [SerializeField]
    InfocardUI_Control              m_Control = null;

    [SerializeField]
	UIPanel                         m_Panel = null;
	[SerializeField]
	UIDraggablePanel				m_ParentPanel = null; 
    [SerializeField]
    UISimpleGrid					m_EquiptGrid = null;
    [SerializeField]
    Transform						m_Dock = null;
    [SerializeField]
    GameObject						m_Preb = null; 


	/// <summary>
	/// Number of pooled entries handed out in the current pass; entries at or past this index are
	/// idle.
	/// </summary>
	int								mOccupyCount = 0;
    List<InfocardUI_EquiptItem>		m_EquiptList = new List<InfocardUI_EquiptItem>(); 

    public IEnumerator InitEquiptItemList(List<ushort> equiptList)
	{
        RecycleOccupyEquipt();
        // This runs after the counter is reset to 0, so every pooled entry is hidden and entries
        // are re-shown only as they are occupied. Example: with 5 pooled and 3 IDs, all 5 are
        // hidden and the first 3 are activated again.
        HideAllEquiptItem();

        for (int i = 0; i < equiptList.Count; i++)
        {
            InfocardUI_EquiptItem item = OccupyEquiptItem();
            if (item != null)
            {
                IEnumerator itor = item.SetEquiptItemInfo(equiptList[i]);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    void RecycleOccupyEquipt()
    {
        mOccupyCount = 0;
    }

    void HideAllEquiptItem()
    {
        for (int i = mOccupyCount; i < m_EquiptList.Count; i++)
        {
            m_EquiptList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns null when the clone fails or the prefab lacks the entry component, and the caller
    /// then skips that ID. A clone without the component is destroyed.
    /// </summary>
    InfocardUI_EquiptItem OccupyEquiptItem()
    {
        InfocardUI_EquiptItem item = null;
        if (mOccupyCount < m_EquiptList.Count)
        {
            item = m_EquiptList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject go = (GameObject)GameObject.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation);
            if (go != null)
            {
                go.hideFlags = HideFlags.HideInHierarchy;
                item = go.GetComponent<InfocardUI_EquiptItem>();
                if (item != null)
                {
                    m_EquiptGrid.AddItemToGrid(go);
                    // New clones send buy requests to the same control as the list.
                    item.m_EventReciv = m_Control;
                    m_EquiptList.Add(item);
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

	void RefreshPanel( bool state )
	{
		m_Panel.enabled = state;
	}
}
