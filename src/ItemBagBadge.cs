using UnityEngine;
using System.Collections;

public class ItemBagBadge : MonoBehaviour
{
    [SerializeField]
    UISprite            m_BadgeIcon = null;
    [SerializeField]
    UISprite            m_OpenIcon = null;

    [SerializeField]
    UIAtlas             m_DefaultAtlas = null;

    bool                m_bHasOpen = false;
    /// <summary>
    /// 0xffff until SetAsOpen supplies a position.
    /// </summary>
    ushort              m_nBadgePos = 0xffff;
    CEquipItem          m_BadgeItem = null;
    string              m_LoadedItemName = null;

    public bool IsOpen
    {
        get { return m_bHasOpen; }
    }
    public ushort BadgePos
    {
        get { return m_nBadgePos; }
    }
    public CEquipItem BadgeItem
    {
        get { return m_BadgeItem; }
    }

    public void SetAsOpen(bool bOpen, ushort badgePos)
    {
        m_bHasOpen      = bOpen;
        m_nBadgePos        = badgePos;
        m_BadgeIcon.gameObject.SetActive(false);
        // The open icon shows only for a slot that is not open. The badge icon stays hidden until
        // InitBadge is given an item.
        m_OpenIcon.gameObject.SetActive(!m_bHasOpen);
    }

    public IEnumerator InitBadge(CEquipItem badgeItem)
    {
        if (badgeItem != null)
        {
            m_BadgeIcon.gameObject.SetActive(true);
            // A badge of the same item type keeps the current atlas and icon, and only m_BadgeItem
            // is replaced at the end.
            if (m_BadgeItem == null || 
                badgeItem.m_ItemInfo.m_nType != m_BadgeItem.m_ItemInfo.m_nType)
            {
                var itor = UIAtlasLoader.LoadUIAtlasAsync(badgeItem.m_ItemInfo.m_strAtlas);
                m_LoadedItemName = badgeItem.m_ItemInfo.m_strAtlas;
                while(itor.MoveNext())
                {
                    yield return null;
                }
                var badgeAtlas       = UIAtlasLoader.GetUIAtlas(badgeItem.m_ItemInfo.m_strAtlas);
                if (badgeAtlas != null)
                {
                    m_BadgeIcon.atlas    = badgeAtlas;
                    m_BadgeIcon.spriteName = badgeItem.m_ItemInfo.m_strIcon;
                    Vector3 newScale    = GlobalFunc.SpriteScale(m_BadgeIcon.atlas, m_BadgeIcon.spriteName);
                    m_BadgeIcon.transform.localScale = newScale;
                }
                else
                {
                    Debug.LogError("Atlas: " + badgeItem.m_ItemInfo.m_strAtlas + " not exist");
                }

                // The old badge's atlas is released only after the new one has loaded.
                if (m_BadgeItem != null)
                {
                    UIAtlasLoader.ReleaseUIAtlas(m_BadgeItem.m_ItemInfo.m_strAtlas);
                    m_BadgeItem     = null;
                }
            }
        }
        else
        {
            if (m_BadgeItem != null)
            {
                m_BadgeIcon.atlas    = m_DefaultAtlas;
                m_BadgeIcon.spriteName = "wenhao";

                UIAtlasLoader.ReleaseUIAtlas(m_BadgeItem.m_ItemInfo.m_strAtlas);
                m_LoadedItemName = null;
                m_BadgeItem     = null;
            }
            m_BadgeIcon.gameObject.SetActive(false);
        }
        // Stored last, so during the wait m_BadgeItem still points to the old badge and only
        // m_LoadedItemName names the new atlas.
        m_BadgeItem     = badgeItem;
    }

    void OnDisable()
    {
        // Releases the stored badge's atlas if there is one. The loaded name covers a disable
        // during loading, before m_BadgeItem was set.
        if (m_BadgeItem != null)
        {
            UIAtlasLoader.ReleaseUIAtlas(m_BadgeItem.m_ItemInfo.m_strAtlas);
            m_BadgeItem     = null;
            m_LoadedItemName = null;
            m_BadgeIcon.atlas    = m_DefaultAtlas;
            m_BadgeIcon.spriteName = "wenhao";
            m_BadgeIcon.gameObject.SetActive(false);
        }
        else if ( m_LoadedItemName != null )
        {
            UIAtlasLoader.ReleaseUIAtlas(m_LoadedItemName);
            m_LoadedItemName = null;
        }
    }
}
