/*
 * Springs an effect to a target, then attaches it there and swaps the travel particles for the
 * arrival particles. It destroys itself once those arrival particles stop.
 */
using UnityEngine;

public class HeartBeatSelectEffect : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem m_MoveEffect;

	[SerializeField]
	private ParticleSystem m_TargetEffect;

	private Transform m_Target;

	private bool m_Finish;

	public void StartSpringPos(Transform target)
	{
		m_Target = target;
		// Ignoring time scale keeps the spring moving when time is scaled. On arrival
		// SpringPosition calls PlayTargetEffect by name on this object.
		SpringPosition springPosition = SpringPosition.Begin(base.gameObject, target.position, 3f);
		springPosition.ignoreTimeScale = true;
		springPosition.eventReceiver = base.gameObject;
		springPosition.callWhenFinished = "PlayTargetEffect";
	}

	private void PlayTargetEffect()
	{
		base.transform.parent = m_Target;
		base.transform.localPosition = Vector3.zero;
		m_MoveEffect.gameObject.SetActive(false);
		m_TargetEffect.gameObject.SetActive(true);
		m_Finish = true;
	}

	private void FinishSpringPos()
	{
		Object.Destroy(base.gameObject);
	}

	private void Update()
	{
		// Destruction waits until arrival has happened and the arrival particles have finished.
		if (m_Finish && !m_TargetEffect.isPlaying)
		{
			FinishSpringPos();
		}
	}
}
