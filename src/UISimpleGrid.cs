using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the items given to it out in rows of MaxPerLine cells, left to right and then downwards,
/// each cell CellWidth by CellHeight, moved by the shifting given with the item.
/// </summary>
public class UISimpleGrid : MonoBehaviour
{
	[SerializeField]
	private int m_MaxPerLine = 1;
	[SerializeField]
	private float m_CellWidth = 200f;
	[SerializeField]
	private float m_CellHeight = 200f;

	private List<GameObject> m_GridItems = new List<GameObject>();
	private List<Vector3> m_Shiftings = new List<Vector3>();

	public int MaxPerLine
	{
		get { return m_MaxPerLine; }
	}

	public float CellWidth
	{
		get { return m_CellWidth; }
	}

	public float CellHeight
	{
		get { return m_CellHeight; }
	}

	public List<GameObject> GridItems
	{
		get { return m_GridItems; }
	}

	public void AddItemToGrid(GameObject item)
	{
		AddItemToGrid(item, Vector3.zero);
	}

	public void AddItemToGrid(GameObject item, Vector3 shifting)
	{
		Transform trans = item.transform;
		Vector3 scale = trans.localScale;
		trans.parent = transform;
		trans.localScale = scale;
		m_GridItems.Add(item);
		m_Shiftings.Add(shifting);
		PlaceItem(m_GridItems.Count - 1);
	}

	/// <summary>
	/// Forgets the items destroyed since, and lays the rest out again without gaps.
	/// </summary>
	public void RefreshGrid()
	{
		for (int i = m_GridItems.Count - 1; i >= 0; i--)
		{
			if (m_GridItems[i] == null)
			{
				m_GridItems.RemoveAt(i);
				m_Shiftings.RemoveAt(i);
			}
		}
		for (int i = 0; i < m_GridItems.Count; i++)
		{
			PlaceItem(i);
		}
	}

	public void DestoryItems()
	{
		foreach (GameObject item in m_GridItems)
		{
			if (item != null)
			{
				Destroy(item);
			}
		}
		m_GridItems.Clear();
		m_Shiftings.Clear();
	}

	private void PlaceItem(int index)
	{
		int perLine = Mathf.Max(1, m_MaxPerLine);
		Vector3 pos = new Vector3((index % perLine) * m_CellWidth, -(index / perLine) * m_CellHeight, 0f);
		m_GridItems[index].transform.localPosition = pos + m_Shiftings[index];
	}
}
