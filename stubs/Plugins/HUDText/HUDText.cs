// Replacement for the HUD Text plugin's HUDText: each Add shows a label under this object that
// stays for its duration plus a second of fading, then goes.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	private class Entry
	{
		public UILabel m_Label;
		public float m_EndTime;
	}

	public UIFont font;

	private List<Entry> m_Entries = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration)
	{
		GameObject go = new GameObject("HUDText");
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.layer = gameObject.layer;
		Entry entry = new Entry();
		entry.m_Label = go.AddComponent<UILabel>();
		entry.m_Label.font = font;
		entry.m_Label.text = obj != null ? obj.ToString() : "";
		entry.m_Label.color = c;
		entry.m_EndTime = Time.realtimeSinceStartup + stayDuration + 1f;
		m_Entries.Add(entry);
	}

	private void Update()
	{
		float now = Time.realtimeSinceStartup;
		for (int i = m_Entries.Count - 1; i >= 0; --i)
		{
			if (m_Entries[i].m_EndTime <= now)
			{
				if (m_Entries[i].m_Label != null)
				{
					Destroy(m_Entries[i].m_Label.gameObject);
				}
				m_Entries.RemoveAt(i);
			}
		}
	}
}
