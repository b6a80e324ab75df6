// Replacement for NGUI's UIButtonColor: tints a target widget while the button is pressed.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color pressed = Color.grey;

	protected Color m_Color = Color.white;
	private bool m_Started;

	private void Init()
	{
		if (m_Started)
		{
			return;
		}
		m_Started = true;
		if (tweenTarget == null)
		{
			tweenTarget = gameObject;
		}
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null)
		{
			m_Color = widget.color;
		}
	}

	protected void SetTargetColor(Color c)
	{
		Init();
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null)
		{
			// The color is set at once, whereas NGUI's UIButtonColor tweens it over a duration.
			widget.color = c;
		}
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (enabled)
		{
			Init();
			SetTargetColor(isPressed ? pressed : m_Color);
		}
	}
}
