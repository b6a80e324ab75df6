// Replacement for NGUI's UIButtonMessage: when clicked, calls functionName on target (or on its
// own object) by SendMessage, passing the clicked object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	private void OnClick()
	{
		// A click only reaches an enabled collider.
		Collider col = GetComponent<Collider>();
		if (!enabled || (col != null && !col.enabled) || string.IsNullOrEmpty(functionName))
		{
			return;
		}
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
