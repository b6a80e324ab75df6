// Replacement for NGUI's UICamera: the touch state of the event being handled. Nothing is raycast
// here; whoever delivers a touch sets these before sending OnPress/OnClick/OnDrag.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static int currentTouchID = -1;

	public LayerMask eventReceiverMask = -1;
}
