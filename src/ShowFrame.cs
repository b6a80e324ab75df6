/*
 * Counts frames each Update and, once a second has passed, turns the count into a rate that OnGUI
 * draws.
 */
using UnityEngine;

/// <summary>
/// Debug frame-rate display, counted over each second.
/// </summary>
public class ShowFrame : MonoBehaviour
{
	private int m_nFrames = 0;
	private float m_fElapsed = 0f;
	private float m_fFPS = 0f;

	void Update()
	{
		m_nFrames++;
		m_fElapsed += Time.deltaTime;
		if (m_fElapsed >= 1f)
		{
			// Dividing by the real elapsed time: 61 frames over 1.02 s gives 59.8.
			m_fFPS = m_nFrames / m_fElapsed;
			m_nFrames = 0;
			m_fElapsed = 0f;
		}
	}

	void OnGUI()
	{
		GUI.Label(new Rect(10f, 10f, 120f, 20f), "FPS " + m_fFPS.ToString("F1"));
	}
}
