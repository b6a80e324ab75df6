/*
 * Builds the help-prop list from LanternData.m_StageHelpPropList using a pool of row instances.
 * InitPropList resets the occupy counter and hides spare rows. For each nonzero id it takes a row
 * from OccupyPropItem and steps that row's SetPropInfo coroutine, then resets the scroll panel.
 * Rows beyond the occupied count stay in m_PropItemList for later reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LanternProp_PropList : MonoBehaviour
{
	[SerializeField]
	private LanternPropUI_Control m_Control;
	
	[SerializeField]
	private UIDraggablePanel m_ParentPanel;
	
	[SerializeField]
	private GameObject m_Prefab;
	
	[SerializeField]
	private UISimpleGrid m_PropGrid;

	/// <summary>
	/// Number of pooled rows handed out in the current build; rows at or after this index are
	/// unused.
	/// </summary>
	private int m_OccupyCount;
	
	private List<LanternProp_PropItem> m_PropItemList = new List<LanternProp_PropItem>();

	public IEnumerator InitPropList()
	{
		RecycleOccupyItems();
		// Runs after the counter is zeroed, so every pooled row is hidden; OccupyPropItem
		// reactivates them one at a time.
		HideAllPropItems();
		
		for (int i = 0; i < LanternData.m_StageHelpPropList.Count; ++i)
		{
			if (LanternData.m_StageHelpPropList[i] != 0)
			{
				LanternProp_PropItem propItem = OccupyPropItem();
				if (propItem != null)
				{
					IEnumerator itor = propItem.SetPropInfo(LanternData.m_StageHelpPropList[i], m_Control);
					
					while (itor.MoveNext())
					{
						yield return null;
					}
				}
			}
		}

		m_ParentPanel.ResetPosition();
	}
	
	private LanternProp_PropItem OccupyPropItem()
    {
        LanternProp_PropItem proItem = null;
        if (m_OccupyCount < m_PropItemList.Count)
        {
            proItem = m_PropItemList[m_OccupyCount];
            proItem.gameObject.SetActive(true);
            m_OccupyCount++;
        }
        else
        {
            GameObject go = GameObject.Instantiate(m_Prefab, m_Prefab.transform.position, m_Prefab.transform.rotation) as GameObject;
            if (go != null)
            {
                go.hideFlags = HideFlags.DontSave;
                proItem = go.GetComponent<LanternProp_PropItem>();
                if (proItem != null)
                {
                    m_PropGrid.AddItemToGrid(go);
                    m_PropItemList.Add(proItem);
                    m_OccupyCount++;
                    GlobalFunc.SetFont(proItem.gameObject);
                }
                else
                {
                    // A prefab instance without the row component is discarded and null is
                    // returned, so that id gets no row.
                    GameObject.Destroy(go);
                }
            }
        }
        return proItem;
    }
	
	private void RecycleOccupyItems()
	{
		m_OccupyCount = 0;
	}

	private void HideAllPropItems()
	{
		for (int i = m_OccupyCount; i < m_PropItemList.Count; ++i)
		{
			m_PropItemList[i].gameObject.SetActive(false);
		}
	}
}
