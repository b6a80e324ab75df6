// Replacement for NGUI's SpringPosition: springs an object to a local position over frames, then
// sends callWhenFinished to eventReceiver.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool ignoreTimeScale;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float m_Threshold;
	private float m_LastRealTime = -1f;

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPosition>();
		}
		sp.target = pos;
		sp.strength = strength;
		if (!sp.enabled)
		{
			sp.m_Threshold = 0f;
			sp.enabled = true;
		}
		return sp;
	}

	private void OnEnable()
	{
		m_LastRealTime = -1f;
	}

	private void Update()
	{
		float now = Time.realtimeSinceStartup;
		float realDelta = m_LastRealTime < 0f ? 0f : Mathf.Clamp(now - m_LastRealTime, 0f, 1f);
		m_LastRealTime = now;
		float delta = ignoreTimeScale ? realDelta : Mathf.Min(Time.deltaTime, 1f);

		Transform trans = transform;
		if (m_Threshold == 0f)
		{
			m_Threshold = (target - trans.localPosition).magnitude * 0.001f;
		}
		// NGUI's spring: per millisecond the position closes strength/1000 of the distance left.
		int ms = Mathf.RoundToInt(delta * 1000f);
		trans.localPosition = Vector3.Lerp(trans.localPosition, target, 1f - Mathf.Pow(1f - 0.001f * strength, ms));
		if (m_Threshold >= (target - trans.localPosition).magnitude)
		{
			trans.localPosition = target;
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				// Finishing only sends callWhenFinished here; NGUI's SpringPosition also calls its
				// onFinished delegate, which this stub lacks.
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
