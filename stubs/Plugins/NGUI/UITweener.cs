// Replacement for NGUI's UITweener: runs a factor from 0 to 1 over duration seconds (real time)
// while enabled, applies it through OnUpdate, and on the end sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private float m_Factor;
	private float m_AmountPerDelta = 1f;
	private float m_LastRealTime = -1f;

	// Factor change per second, negative while playing in reverse.
	private float amountPerDelta
	{
		get
		{
			float amount = duration > 0f ? 1f / duration : 1000f;
			return m_AmountPerDelta < 0f ? -amount : amount;
		}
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

		m_AmountPerDelta = amountPerDelta;
		m_Factor += m_AmountPerDelta * delta;
		if (m_Factor > 1f || m_Factor < 0f)
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			OnUpdate(m_Factor);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			OnUpdate(m_Factor);
		}
	}

	public void Play(bool forward)
	{
		m_AmountPerDelta = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	// Plays from offset seconds in, as if it had started that long ago.
	public void Play(bool forward, float offset)
	{
		m_AmountPerDelta = forward ? 1f : -1f;
		float done = Mathf.Clamp01(offset * Mathf.Abs(amountPerDelta));
		m_Factor = forward ? done : 1f - done;
		enabled = true;
		Update();
	}

	// Back to the start of the current direction.
	public void Reset()
	{
		m_Factor = m_AmountPerDelta < 0f ? 1f : 0f;
		OnUpdate(m_Factor);
	}

	protected abstract void OnUpdate(float factor);
}
