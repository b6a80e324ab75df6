/*
 * One motion icon: clicking it hides the motion panel and passes the item's ID to the chat
 * controller as an emotion code.
 */
using UnityEngine;

public class ChatUI_MotionItem : MonoBehaviour {

	[SerializeField]
	private UISprite sprite;
	[SerializeField]
	private UISprite background;
	
	[HideInInspector]
	public int m_Index;
	[HideInInspector]
	public ChatUI_Ctrl m_ChatCtrl;
	[HideInInspector]
	public ChatUI_MotionCtrl m_MotionCtrl;

	/*
	 * private methods;
	 */
	void OnClickEmotionItem()
	{
		if (m_MotionCtrl != null)
		{
			m_MotionCtrl.IsShow = false;
		}
		
		if (m_ChatCtrl != null)
		{
			m_ChatCtrl.SetEmotionCode(m_Index);
		}
	}

	public void SetSprite(string spriteName, UIAtlas atlas)
	{
		sprite.spriteName = spriteName;
		sprite.atlas = atlas;
		// The scale is computed after both the name and the atlas are set, because it depends on
		// both.
		Vector3 vec = GlobalFunc.SpriteScale(sprite.atlas, sprite.spriteName);
		sprite.gameObject.transform.localScale = vec;
	}
}
