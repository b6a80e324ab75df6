/*
 * Cover for one puzzle piece. InitPiece shows or hides it at full opacity and SetPressEffect
 * toggles a hint tween. OpenPiece starts a fade that Update runs down to zero before deactivating
 * the object.
 */
using UnityEngine;

public class PuzzleUI_Piece : MonoBehaviour
{
	[SerializeField]
	private int m_index;
	[SerializeField]
	private UISprite m_Background;
	[SerializeField]
	private TweenAlpha m_CanPress;
	private bool m_Disappear;

	public int Index
	{
		get{ return m_index; }
	}

	public void InitPiece(bool show)
	{
		m_Disappear = false;
		Color col = m_Background.color;
		col.a = 1;
		m_Background.color = col;
		this.gameObject.SetActive(show);
	}

	public void SetPressEffect(bool show)
	{
		// While the cover is fading, the hint stays off.
		if(!m_Disappear)
		{
			m_CanPress.enabled = show;
			m_CanPress.gameObject.SetActive(show);
		}
	}

	public void OpenPiece()
	{
		m_Disappear = true;
		m_CanPress.enabled = false;
		m_CanPress.gameObject.SetActive(false);
	}

	private void Update()
	{
		if(m_Disappear)
		{
			bool send = false;
			Color col = m_Background.color;
			// Alpha starts at 1, so the fade lasts about one second.
			col.a -= Time.deltaTime;
			if(col.a <= 0)
			{
				col.a = 0;
				send = true;
				m_Disappear = false;
			}
			m_Background.color = col;
			if(send)
			{
				this.gameObject.SetActive(false);
			}
		}
	}
}
