/*
 * Shows one badge icon in a grid cell and ties an atlas load to the badge on display. SetBadgeItem
 * loads the new atlas before it releases the old one. InitBadgeGrid and OnDisable switch back to
 * the default atlas and release whatever is held. m_LoadedItemName tracks an atlas whose load is
 * still running, so OnDisable can release that one too.
 */
using UnityEngine;
using System.Collections;

public class MallBadgeGrid : MonoBehaviour {
	
	[SerializeField] UISprite		m_BadgeIcon;
	[SerializeField] UIAtlas		m_DefaultAtlas;

	//属性
	private int						m_nBadgePos;
	public int BadgePos
	{
		get { return m_nBadgePos; }
		set { m_nBadgePos = value; }
	}
	CItemInfo						m_BadgeItem;
	private string					m_LoadedItemName;

	public CItemInfo BadgeItem
	{
		get { return m_BadgeItem; } 
	}

	//外观设置接口
	public IEnumerator SetBadgeItem( CItemInfo badgeItem )
	{
		if (badgeItem != null)
		{
			m_BadgeIcon.gameObject.SetActive(true);
			// A badge of the same type as the current one keeps its atlas and sprite; only the
			// stored item is replaced at the end.
			if(m_BadgeItem == null || badgeItem.m_nType != m_BadgeItem.m_nType)
			{
				IEnumerator itor =UIAtlasLoader.LoadUIAtlasAsync(badgeItem.m_strAtlas);

				m_LoadedItemName = badgeItem.m_strAtlas;
				while(itor.MoveNext())
				{
					yield return null;
				}
				// The coroutine runs on MainGame, so it goes on after OnDisable has released the
				// atlas; the loaded atlas is then dropped.
				if(m_LoadedItemName == null)
				{
					yield break;
				}
				m_LoadedItemName = null;

				UIAtlas badgeAtlas = UIAtlasLoader.GetUIAtlas(badgeItem.m_strAtlas);
				if(badgeAtlas != null)
				{
					m_BadgeIcon.atlas = badgeAtlas;
					m_BadgeIcon.spriteName = badgeItem.m_strIcon;
				}
				else
				{
					Debug.LogError("Atlas: " + badgeItem.m_strAtlas + " not exist");
				}

				// The previous badge's atlas is released only after the new sprite has been set on
				// the icon.
				if(m_BadgeItem != null)
				{
					UIAtlasLoader.ReleaseUIAtlas(m_BadgeItem.m_strAtlas);
					m_BadgeItem = null;
				}
			}
		}
		else
		{
			if(m_BadgeItem != null)
			{
				m_BadgeIcon.atlas = m_DefaultAtlas;
				m_BadgeIcon.spriteName = "wenhao";
				UIAtlasLoader.ReleaseUIAtlas(m_BadgeItem.m_strAtlas);
				m_BadgeItem = null;
			}
			m_BadgeIcon.gameObject.SetActive(false);
		}

		// This line is not reached when OnDisable cut the load short, so m_BadgeItem then stays
		// null.
		m_BadgeItem = badgeItem;
	}

	public void InitBadgeGrid()
	{
		if(m_BadgeItem != null)
		{
			m_BadgeIcon.atlas = m_DefaultAtlas;
			m_BadgeIcon.spriteName = "wenhao";
			UIAtlasLoader.ReleaseUIAtlas(m_BadgeItem.m_strAtlas);
			m_BadgeItem = null;
		}
		BadgePos = 0;
		m_BadgeIcon.gameObject.SetActive(false);
	}

	void OnDisable()
	{
		
		if(m_BadgeItem != null)
		{
			m_BadgeIcon.atlas = m_DefaultAtlas;
			m_BadgeIcon.spriteName = "wenhao";
			UIAtlasLoader.ReleaseUIAtlas(m_BadgeItem.m_strAtlas);
			m_BadgeItem = null;
			m_BadgeIcon.gameObject.SetActive(false);
		}
		if(m_LoadedItemName != null)
		{
			UIAtlasLoader.ReleaseUIAtlas(m_LoadedItemName);
			m_LoadedItemName = null;
		}
	}
}
