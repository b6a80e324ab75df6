/*
 * Shows the room header: name, padded ID, lock icon, a background chosen from the room colour, and
 * a host-only reset button that opens the edit panel. Awake saves the starting atlas and sprite so
 * they can be restored for a colour that has no badge art. ChangeRoomColor runs a coroutine that
 * may load an atlas over several frames before swapping the sprite.
 */
using System.Collections;
using UnityEngine;

public class RoomUI_RoomInfomation : MonoBehaviour
{
	[SerializeField]
	private RoomUI_Control m_Control;

	[SerializeField]
	private RoomUI_RoomInfomationSet m_RoomInfoSet;

	[SerializeField]
	private UISprite m_LockIcon;

	[SerializeField]
	private UILabel m_RoomId;

	[SerializeField]
	private UILabel m_RoomName;

	[SerializeField]
	private UISprite m_RoomBackground;

	[SerializeField]
	private UIImageButton m_ResetBtn;

	private UIAtlas mOriBGAtlas;

	private string mOriBGSpriteName = string.Empty;

	private void Awake()
	{
		this.mOriBGAtlas = this.m_RoomBackground.atlas;
		this.mOriBGSpriteName = this.m_RoomBackground.spriteName;
	}

	public void UpdateRoomInfo(uint id, string name)
	{
		this.m_RoomName.text = name;
		// D3 pads to at least three digits: 7 becomes "007", while 1234 stays "1234".
		this.m_RoomId.text = id.ToString("D3");
	}

	public void ChangeRoomColor(byte color)
	{
		base.StartCoroutine(this.GetSpriteFromRoomColor(color));
	}

	public void UpdateRoomLock(bool tolock)
	{
		this.m_LockIcon.gameObject.SetActive(tolock);
	}

	public void SetAuthority(bool ishost)
	{
		this.m_ResetBtn.gameObject.SetActive(ishost);
	}

	private void OnClickResetBtn()
	{
		// The panel is activated first, then PrepareReset fills its inputs with the current name
		// and password.
		this.m_RoomInfoSet.gameObject.SetActive(true);
		this.m_RoomInfoSet.PrepareReset();
	}

	private IEnumerator GetSpriteFromRoomColor(byte roomBadgeInfoID)
	{
		CRoomBadgeInfo pRoomBadgeInfo = StaticData.EffectInfoMgr.GetRoomBadgeInfoByID(roomBadgeInfoID);
		if (pRoomBadgeInfo != null)
		{
			string strAtlasName = pRoomBadgeInfo.m_RoomBackground.m_AtalasName;
			if (!string.IsNullOrEmpty(strAtlasName))
			{
				UIAtlas backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
				if (backgroundAtlas == null)
				{
					// Advances the loader one MoveNext per frame, yielding null between steps,
					// then looks the atlas up again.
					IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
					while (itor.MoveNext())
					{
						yield return null;
					}
					backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
				}
				if (backgroundAtlas != null)
				{
					this.m_RoomBackground.atlas = backgroundAtlas;
					this.m_RoomBackground.spriteName = pRoomBadgeInfo.m_RoomBackground.m_SpriteName;
					// Badge backgrounds use a height of 61 and the default one uses 40; the width
					// stays 376 in both.
					this.m_RoomBackground.transform.localScale = new Vector3(376f, 61f, 1f);
				}
				else
				{
					// When loading fails, the background is left as it was.
					Debug.LogError("Load room title background atlas failed.RoomBadgeInfoID=" + roomBadgeInfoID);
				}
			}
			else
			{
				// An empty atlas name, or an unknown badge ID in the branch below, restores the
				// saved default background.
				this.m_RoomBackground.atlas = this.mOriBGAtlas;
				this.m_RoomBackground.spriteName = this.mOriBGSpriteName;
				this.m_RoomBackground.transform.localScale = new Vector3(376f, 40f, 1f);
			}
		}
		else
		{
			this.m_RoomBackground.atlas = this.mOriBGAtlas;
			this.m_RoomBackground.spriteName = this.mOriBGSpriteName;
			this.m_RoomBackground.transform.localScale = new Vector3(376f, 40f, 1f);
		}
		yield break;
	}
}
