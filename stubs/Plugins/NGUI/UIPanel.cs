// Replacement for NGUI's UIPanel: the clipping window of the widgets under it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] private UIDrawCall.Clipping m_Clipping = UIDrawCall.Clipping.None;
	[SerializeField] private Vector4 m_ClipRange = Vector4.zero;
	[SerializeField] private Vector2 m_ClipSoftness = new Vector2(40f, 40f);

	public UIDrawCall.Clipping clipping
	{
		get { return m_Clipping; }
		set { m_Clipping = value; }
	}

	// Centre x, y and size z, w of the clipping window, in the panel's local space.
	public Vector4 clipRange
	{
		get { return m_ClipRange; }
		set { m_ClipRange = value; }
	}

	public Vector2 clipSoftness
	{
		get { return m_ClipSoftness; }
		set { m_ClipSoftness = value; }
	}
}
