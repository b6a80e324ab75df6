// Replacement for NGUI's UIDragPanelContents: on a list item, forwards drags to the draggable panel.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	private void Start()
	{
		if (draggablePanel == null)
		{
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (enabled && draggablePanel != null)
		{
			draggablePanel.MoveRelative(Vector3.Scale(new Vector3(delta.x, delta.y, 0f), draggablePanel.scale));
		}
	}

	// On release the contents spring back inside the clip window.
	private void OnPress(bool pressed)
	{
		if (enabled && !pressed && draggablePanel != null)
		{
			draggablePanel.RestrictWithinBounds(false);
		}
	}
}
