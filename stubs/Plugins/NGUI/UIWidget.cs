// Replacement for NGUI's UIWidget: the base of everything drawn in the UI (colour, pivot, panel).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color m_Color = Color.white;
	[SerializeField] protected Pivot m_Pivot = Pivot.Center;
	protected Transform m_Trans;
	protected UIPanel m_Panel;

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	public float alpha
	{
		get { return m_Color.a; }
		set { m_Color.a = value; }
	}

	public Pivot pivot
	{
		get { return m_Pivot; }
		set { m_Pivot = value; }
	}

	public Transform cachedTransform
	{
		get
		{
			if (m_Trans == null)
			{
				m_Trans = transform;
			}
			return m_Trans;
		}
	}

	// The nearest UIPanel up the tree; as in NGUI, the root gets one when there is none.
	public UIPanel panel
	{
		get
		{
			if (m_Panel == null)
			{
				m_Panel = NGUITools.FindInParents<UIPanel>(gameObject);
				if (m_Panel == null)
				{
					m_Panel = cachedTransform.root.gameObject.AddComponent<UIPanel>();
				}
			}
			return m_Panel;
		}
	}
}
