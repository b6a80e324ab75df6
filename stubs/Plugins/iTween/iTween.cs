// Replacement for the iTween plugin: MoveTo and ScaleTo, moving linearly to the end value over
// "time" seconds (1 by default), then removing the tween.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private bool m_Scale;
	private bool m_IsLocal;
	private Vector3 m_From;
	private Vector3 m_To;
	private float m_Time = 1f;
	private float m_Elapsed;

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_Scale = true;
		tween.m_From = target.transform.localScale;
		tween.m_To = scale;
		tween.m_Time = time;
	}

	// Reads "position", "time" and "islocal" from args.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_IsLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.m_From = tween.m_IsLocal ? target.transform.localPosition : target.transform.position;
		tween.m_To = args.Contains("position") ? (Vector3)args["position"] : tween.m_From;
		if (args.Contains("time"))
		{
			tween.m_Time = (float)args["time"];
		}
	}

	private void Update()
	{
		m_Elapsed += Time.deltaTime;
		float t = m_Time > 0f ? Mathf.Clamp01(m_Elapsed / m_Time) : 1f;
		Vector3 value = Vector3.Lerp(m_From, m_To, t);
		if (m_Scale)
		{
			transform.localScale = value;
		}
		else if (m_IsLocal)
		{
			transform.localPosition = value;
		}
		else
		{
			transform.position = value;
		}
		if (t >= 1f)
		{
			Destroy(this);
		}
	}
}
