// Replacement for NGUI's UIButton: a UIButtonColor that can be disabled (greyed, collider off).
using UnityEngine;

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	private bool m_IsEnabled = true;

	// Follows the collider when there is one, as clicks only reach an enabled collider.
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col != null ? col.enabled : m_IsEnabled;
		}
		set
		{
			m_IsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
			}
			SetTargetColor(value ? m_Color : disabledColor);
		}
	}

	protected override void OnPress(bool isPressed)
	{
		if (isEnabled)
		{
			base.OnPress(isPressed);
		}
	}
}
