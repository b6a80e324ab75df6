using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list in a draggable panel that shows one cell a data item, built from m_CellPrefab and reused
/// from one RefreshGrid to the next. A new cell gets OnCellCreate with the attached objects, in the
/// order attached, then OnCellAdd; each shown cell gets OnCellShow with its item.
/// </summary>
public class UIDraggableGrid : MonoBehaviour
{
	/// <summary>
	/// Normal fills a row of MaxPerLine cells before the next row; Fixed fills a column of
	/// MaxPerLine cells before the next column.
	/// </summary>
	public enum GridType
	{
		Normal,
		Fixed,
	}

	[SerializeField]
	private GameObject m_CellPrefab;
	[SerializeField]
	private GridType m_GridType = GridType.Normal;
	[SerializeField]
	private int m_MaxPerLine = 1;
	[SerializeField]
	private float m_CellWidth = 200f;
	[SerializeField]
	private float m_CellHeight = 200f;

	private Vector3 m_CellOffset = Vector3.zero;
	private List<object> m_AttachData = new List<object>();
	private List<object> m_Data = new List<object>();
	private List<GameObject> m_Cells = new List<GameObject>();

	public GridType GridMode
	{
		get { return m_GridType; }
	}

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

	public Vector3 CellOffset
	{
		get { return m_CellOffset; }
	}

	public void InitOffset(Vector3 offset)
	{
		m_CellOffset = offset;
	}

	public void AttachData(object data)
	{
		m_AttachData.Add(data);
	}

	public void AddData(object data)
	{
		m_Data.Add(data);
	}

	public void ClearData()
	{
		m_Data.Clear();
	}

	/// <summary>
	/// Shows one cell an item, in the order added; cells beyond the items are hidden.
	/// </summary>
	public void RefreshGrid()
	{
		for (int i = 0; i < m_Data.Count; i++)
		{
			if (i == m_Cells.Count)
			{
				GameObject cell = NGUITools.AddChild(gameObject, m_CellPrefab);
				m_Cells.Add(cell);
				cell.SendMessage("OnCellCreate", m_AttachData, SendMessageOptions.DontRequireReceiver);
				cell.SendMessage("OnCellAdd", SendMessageOptions.DontRequireReceiver);
			}

			GameObject go = m_Cells[i];
			go.transform.localPosition = CellPos(i);
			go.SetActive(true);
			go.SendMessage("OnCellShow", m_Data[i], SendMessageOptions.DontRequireReceiver);
		}
		for (int i = m_Data.Count; i < m_Cells.Count; i++)
		{
			m_Cells[i].SetActive(false);
		}
	}

	private Vector3 CellPos(int index)
	{
		int perLine = Mathf.Max(1, m_MaxPerLine);
		int x = index % perLine;
		int y = index / perLine;
		if (m_GridType == GridType.Fixed)
		{
			return new Vector3(y * m_CellWidth, -x * m_CellHeight, 0f) + m_CellOffset;
		}
		return new Vector3(x * m_CellWidth, -y * m_CellHeight, 0f) + m_CellOffset;
	}
}
