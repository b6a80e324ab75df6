// Replacement for NGUI's UIDraggablePanel: scrolls a clipped panel's contents by moving the panel
// and its clip range in opposite directions, and keeps the contents within the clip window.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	// Which axes may move: 0 locks an axis.
	public Vector3 scale = Vector3.one;

	private UIPanel m_Panel;
	private Vector3 m_StartPos;

	public UIPanel panel
	{
		get
		{
			if (m_Panel == null)
			{
				m_Panel = GetComponent<UIPanel>();
			}
			return m_Panel;
		}
	}

	private void Awake()
	{
		m_StartPos = transform.localPosition;
	}

	// Puts the top-left of the contents at the top-left of the clip window; with no contents (a list
	// emptied for its rebuild) the panel goes back where it started.
	public void ResetPosition()
	{
		Vector3 min;
		Vector3 max;
		if (!NGUITools.CalculateRelativeWidgetBounds(transform, out min, out max) || min.x == max.x || min.y == max.y)
		{
			MoveRelative(Vector3.Scale(m_StartPos - transform.localPosition, scale));
			return;
		}
		Vector4 cr = panel.clipRange;
		float left = min.x + cr.z * 0.5f;
		float top = max.y - cr.w * 0.5f;
		if (panel.clipping == UIDrawCall.Clipping.SoftClip)
		{
			left -= panel.clipSoftness.x;
			top += panel.clipSoftness.y;
		}
		Vector3 pos = transform.localPosition;
		if (scale.x != 0f)
		{
			pos.x += cr.x - left;
			cr.x = left;
		}
		if (scale.y != 0f)
		{
			pos.y += cr.y - top;
			cr.y = top;
		}
		transform.localPosition = pos;
		panel.clipRange = cr;
	}

	public void MoveRelative(Vector3 relative)
	{
		MoveRelative(relative, false);
	}

	// There are no scroll bars here, so recalculateBounds has nothing to refresh.
	public void MoveRelative(Vector3 relative, bool recalculateBounds)
	{
		transform.localPosition += relative;
		Vector4 cr = panel.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		panel.clipRange = cr;
	}

	// Moves the contents back inside the clip window: at once, or by a spring when not instant.
	public bool RestrictWithinBounds(bool instant)
	{
		Vector3 min;
		Vector3 max;
		if (!NGUITools.CalculateRelativeWidgetBounds(transform, out min, out max))
		{
			return false;
		}
		Vector4 cr = panel.clipRange;
		Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
		Vector2 maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
		if (panel.clipping == UIDrawCall.Clipping.SoftClip)
		{
			minArea += panel.clipSoftness;
			maxArea -= panel.clipSoftness;
		}
		Vector3 constraint = new Vector3(ConstrainAxis(min.x, max.x, minArea.x, maxArea.x), ConstrainAxis(min.y, max.y, minArea.y, maxArea.y), 0f);
		if (scale.x == 0f)
		{
			constraint.x = 0f;
		}
		if (scale.y == 0f)
		{
			constraint.y = 0f;
		}
		if (constraint.magnitude <= 0.001f)
		{
			return false;
		}
		if (instant)
		{
			MoveRelative(constraint);
		}
		else
		{
			SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
		}
		return true;
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null)
		{
			sp.enabled = false;
		}
	}

	// Offset that brings [min, max] inside [minArea, maxArea]; contents larger than the area keep
	// their near edge at the area's near edge.
	private static float ConstrainAxis(float min, float max, float minArea, float maxArea)
	{
		float over = (max - min) - (maxArea - minArea);
		if (over > 0f)
		{
			minArea -= over;
			maxArea += over;
		}
		float offset = 0f;
		if (min < minArea)
		{
			offset += minArea - min;
		}
		if (max > maxArea)
		{
			offset -= max - maxArea;
		}
		return offset;
	}
}
