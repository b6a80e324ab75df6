// Replacement for NGUI's UITexture: a widget showing one texture.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] private Texture m_Texture;

	public Texture mainTexture
	{
		get { return m_Texture; }
		set { m_Texture = value; }
	}

	// Scales the widget to the texture's size in pixels.
	public void MakePixelPerfect()
	{
		if (m_Texture != null)
		{
			cachedTransform.localScale = new Vector3(m_Texture.width, m_Texture.height, 1f);
		}
	}
}
