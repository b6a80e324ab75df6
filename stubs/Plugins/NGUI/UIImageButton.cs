// Replacement for NGUI's UIImageButton: swaps its target sprite by state (normal, hover, pressed, disabled).
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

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
			UpdateImage();
		}
	}

	private void OnEnable()
	{
		if (target == null)
		{
			target = GetComponentInChildren<UISprite>();
		}
		UpdateImage();
	}

	private void UpdateImage()
	{
		if (target != null)
		{
			target.spriteName = isEnabled ? normalSprite : disabledSprite;
		}
	}

	private void OnHover(bool isOver)
	{
		if (isEnabled && target != null)
		{
			target.spriteName = isOver ? hoverSprite : normalSprite;
		}
	}

	private void OnPress(bool pressed)
	{
		if (pressed && isEnabled && target != null)
		{
			target.spriteName = pressedSprite;
		}
		else
		{
			UpdateImage();
		}
	}
}
