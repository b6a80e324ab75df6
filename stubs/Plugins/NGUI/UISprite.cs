// Replacement for NGUI's UISprite: a widget showing one sprite of an atlas by name.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] private UIAtlas m_Atlas;
	[SerializeField] private string m_SpriteName = "";
	[SerializeField] private float m_FillAmount = 1f;

	public UIAtlas atlas
	{
		get { return m_Atlas; }
		set { m_Atlas = value; }
	}

	public string spriteName
	{
		get { return m_SpriteName; }
		set { m_SpriteName = value; }
	}

	public float fillAmount
	{
		get { return m_FillAmount; }
		set { m_FillAmount = Mathf.Clamp01(value); }
	}

	public UIAtlas.Sprite GetAtlasSprite()
	{
		return m_Atlas != null ? m_Atlas.GetSprite(m_SpriteName) : null;
	}

	// Scales the widget to the sprite's size in the atlas.
	public void MakePixelPerfect()
	{
		UIAtlas.Sprite sprite = GetAtlasSprite();
		if (sprite != null && sprite.outer.width > 0f && sprite.outer.height > 0f)
		{
			cachedTransform.localScale = new Vector3(sprite.outer.width, sprite.outer.height, 1f);
		}
	}
}
