// Replacement for NGUI's UIGrid: lays its active children out in cells, line by line.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	public bool sorted;
	public bool hideInactive = true;

	private bool m_Started;

	private void Start()
	{
		m_Started = true;
		Reposition();
	}

	private void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Before Start this only asks for a layout on the next Update.
	public void Reposition()
	{
		if (!m_Started)
		{
			repositionNow = true;
			return;
		}
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t != null && (!hideInactive || t.gameObject.activeSelf))
			{
				children.Add(t);
			}
		}
		if (sorted)
		{
			// Sorts names in ordinal order, whereas NGUI's UIGrid uses string.Compare, which is
			// culture-aware, so mixed-case names can come out in a different order.
			children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		}
		int x = 0;
		int y = 0;
		foreach (Transform t in children)
		{
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
