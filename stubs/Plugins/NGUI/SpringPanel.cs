// Replacement for NGUI's SpringPanel: springs a clipped panel to a local position over frames
// (in real time), moving its clip range the other way so the window stays put.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	private float m_Threshold;
	private float m_LastRealTime = -1f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.m_Threshold = 0f;
		sp.enabled = true;
		return sp;
	}

	private void OnEnable()
	{
		m_LastRealTime = -1f;
	}

	private void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = m_LastRealTime < 0f ? 0f : Mathf.Clamp(now - m_LastRealTime, 0f, 1f);
		m_LastRealTime = now;

		Transform trans = transform;
		Vector3 before = trans.localPosition;
		if (m_Threshold == 0f)
		{
			m_Threshold = (target - before).magnitude * 0.005f;
		}
		// NGUI's spring: per millisecond the position closes strength/1000 of the distance left.
		int ms = Mathf.RoundToInt(delta * 1000f);
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Pow(1f - 0.001f * strength, ms));
		bool finished = false;
		if (m_Threshold >= (after - target).magnitude)
		{
			after = target;
			enabled = false;
			finished = true;
		}
		trans.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector3 offset = after - before;
			Vector4 cr = panel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			panel.clipRange = cr;
		}
		if (finished && onFinished != null)
		{
			onFinished();
		}
	}
}
