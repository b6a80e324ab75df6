// Replacement for NGUI's TweenPosition: tweens the local position.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	// Starts a tween of go from where it is to pos; with no duration it lands at once.
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = go.GetComponent<TweenPosition>();
		if (comp == null)
		{
			comp = go.AddComponent<TweenPosition>();
		}
		comp.duration = duration;
		comp.from = go.transform.localPosition;
		comp.to = pos;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		if (duration <= 0f)
		{
			go.transform.localPosition = pos;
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
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}
