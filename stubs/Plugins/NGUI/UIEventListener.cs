// Replacement for NGUI's UIEventListener: delegates called when its object gets OnClick, OnPress
// and OnDrag.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	/// <summary>
	/// Only these three events; NGUI's UIEventListener also forwards hover, select, drop, key and
	/// others.
	/// </summary>
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	private void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}

	private void OnPress(bool isPressed)
	{
		if (onPress != null)
		{
			onPress(gameObject, isPressed);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (onDrag != null)
		{
			onDrag(gameObject, delta);
		}
	}
}
