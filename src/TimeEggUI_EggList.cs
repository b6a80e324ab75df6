/*
 * Pooled list of egg cells reused by index. InitEggList resets the used-cell count, hides every
 * pooled cell, and then claims one cell per item, creating one from the prefab when the pool is
 * exhausted. Cells are never destroyed, so the pool only grows to the largest list shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeEggUI_EggList : MonoBehaviour
{
	[SerializeField]
	private UIDraggablePanel m_ParentPanel;

	[SerializeField]
	private UISimpleGrid m_Grid;

	[SerializeField]
	private GameObject m_Preb;

	private List<TimeEggUI_EggItem> m_EggList = new List<TimeEggUI_EggItem>();

	private int mOccupyCount;

	public void InitEggList(List<TimeEggInfo> itemList)
	{
		this.RecycleOccupyItem();
		this.HideAllItem();
		// itemList must be non-null.
		for (int i = 0; i < itemList.Count; i++)
		{
			TimeEggUI_EggItem timeEggUI_EggItem = this.OccupyItem();
			if (timeEggUI_EggItem != null)
			{
				timeEggUI_EggItem.Init(itemList[i]);
			}
		}
		// Scrolls back to the start after the cells change.
		this.m_ParentPanel.ResetPosition();
	}

	private void RecycleOccupyItem()
	{
		this.mOccupyCount = 0;
	}

	private void HideAllItem()
	{
		// Runs right after the count is reset to zero, so every pooled cell is hidden until
		// OccupyItem reactivates it.
		for (int i = this.mOccupyCount; i < this.m_EggList.Count; i++)
		{
			this.m_EggList[i].gameObject.SetActive(false);
		}
	}

	private TimeEggUI_EggItem OccupyItem()
	{
		TimeEggUI_EggItem timeEggUI_EggItem = null;
		if (this.mOccupyCount < this.m_EggList.Count)
		{
			timeEggUI_EggItem = this.m_EggList[this.mOccupyCount];
			timeEggUI_EggItem.gameObject.SetActive(true);
			this.mOccupyCount++;
		}
		else
		{
		    // A new cell is added to the grid and the pool; if the prefab lacks the item
		    // component, the copy is destroyed and null is returned, so that item is skipped.
		    GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.m_Preb, this.m_Preb.transform.position, this.m_Preb.transform.rotation);
			if (gameObject != null)
			{
				gameObject.hideFlags = HideFlags.DontSave;
				timeEggUI_EggItem = gameObject.GetComponent<TimeEggUI_EggItem>();
				if (timeEggUI_EggItem != null)
				{
					this.m_Grid.AddItemToGrid(gameObject);
					timeEggUI_EggItem.SetDragPanelContents(this.m_ParentPanel);
					this.m_EggList.Add(timeEggUI_EggItem);
					this.mOccupyCount++;
					GlobalFunc.SetFont(timeEggUI_EggItem.gameObject);
				}
				else
				{
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			gameObject = null;
		}
		return timeEggUI_EggItem;
	}
}
