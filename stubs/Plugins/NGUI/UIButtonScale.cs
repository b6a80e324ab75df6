// Replacement for NGUI's UIButtonScale: scales a target while the button is hovered or pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);

	private Vector3 m_Scale;
	private bool m_Started;

	private void Init()
	{
		if (!m_Started)
		{
			m_Started = true;
			if (tweenTarget == null)
			{
				tweenTarget = transform;
			}
			m_Scale = tweenTarget.localScale;
		}
	}

	private void OnPress(bool isPressed)
	{
		if (enabled)
		{
			Init();
			// The scale jumps at once, whereas NGUI's UIButtonScale tweens it over a duration.
			tweenTarget.localScale = isPressed ? Vector3.Scale(m_Scale, pressed) : m_Scale;
		}
	}

	private void OnHover(bool isOver)
	{
		if (enabled)
		{
			Init();
			tweenTarget.localScale = isOver ? Vector3.Scale(m_Scale, hover) : m_Scale;
		}
	}
}
