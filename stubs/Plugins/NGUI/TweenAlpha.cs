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
			return widget != null ? widget.alpha : m_Alpha;
		}
		set
		{
			m_Alpha = value;
			UIWidget widget = GetComponentInChildren<UIWidget>();
			if (widget != null)
			{
				widget.alpha = value;
			}
		}
	}

	// Starts a fade of go from its current alpha to alpha; with no duration it lands at once.
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = go.GetComponent<TweenAlpha>();
		if (comp == null)
		{
			comp = go.AddComponent<TweenAlpha>();
		}
		comp.duration = duration;
		comp.from = comp.alpha;
		comp.to = alpha;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		if (duration <= 0f)
		{
			comp.alpha = alpha;
			comp.enabled = false;
		}
		else
		{
			comp.Play(true, 0f);
		}
		return comp;
	}

	protected override void OnUpdate(float factor)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}
}
