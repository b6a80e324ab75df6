// Replacement for NGUI's TweenAlpha: tweens the alpha of the widget on (or under) its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private float m_Alpha = 1f;

	public float alpha
	{
		get
		{
			UIWidget widget = GetComponentInChildren<UIWidget>();
			return widget != null ? widget.color.a : m_Alpha;
		}
		set
		{
			m_Alpha = value;
			UIWidget widget = GetComponentInChildren<UIWidget>();
			if (widget != null)
			{
				Color c = widget.color;
				c.a = value;
				widget.color = c;
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}
}
