using UnityEngine;
using System.Collections;

public class InfocardUI_WishItem : MonoBehaviour
{
    [SerializeField]
    UILabel             m_ItemName = null;
    [SerializeField]
    UISprite            m_ItemIcon = null;
    [SerializeField]
    GameObject          m_BtnGroup = null;

    [SerializeField]
    UIAtlas             m_DefaultAtlas = null;
    [SerializeField]
    GameObject          m_NoneRes = null;

    public InfocardUI_Control m_EventReciv = null;

    ushort              m_ItemID = 0;
    CItemInfo           m_ItemInfo = null;
    string              m_LoadedItemName = null;

    /// <summary>
    /// Returns at once when the same item ID is already shown, and hasRes then stays true so the
    /// no-resource marker is hidden. An ID with no static data leaves the earlier state as it was.
    /// </summary>
    public IEnumerator SetWishItemInfo(ushort itemID)
    {
        var hasRes = true;
        if (m_ItemInfo == null ||
            m_ItemID == 0 ||
            m_ItemID != itemID)
        {
            var info = StaticData.ItemDataMgr.GetByID(itemID);
            if (info != null)
            {
                m_ItemID            = itemID;
                m_ItemName.text     = info.m_strName;

                // The previous atlas is released before the new load, so after a switch the entry
                // holds only the new item's atlas.
                if (m_ItemInfo != null)
                {
                    UIAtlasLoader.ReleaseUIAtlas(m_ItemInfo.m_strAtlas);
                    m_ItemInfo      = null;
                }
                var itor = UIAtlasLoader.LoadUIAtlasAsync(info.m_strAtlas);
                // Set before waiting so a disable during loading still releases this atlas through
                // OnDisable.
                m_LoadedItemName = info.m_strAtlas;
                while(itor.MoveNext())
                {
                    yield return null;
                }
                var itemAtlas       = UIAtlasLoader.GetUIAtlas(info.m_strAtlas);
                if (itemAtlas != null)
                {
                    m_ItemIcon.atlas    = itemAtlas;
                    m_ItemIcon.spriteName = info.m_strIcon;
                    Vector3 newScale    = GlobalFunc.SpriteScale(m_ItemIcon.atlas, m_ItemIcon.spriteName);
                    m_ItemIcon.gameObject.transform.localScale = newScale;
                }
                else
                {
                    Debug.LogError("Atlas: " + info.m_strAtlas + " not exist");
                }

                m_ItemInfo          = info;

                // Under the New package type, a cloth item not flagged new is marked as lacking
                // resources, which turns on m_NoneRes.
                if ( GlobalValue.s_PackageType == Package_Type.New && !m_ItemInfo.m_bIsNew &&　m_ItemInfo.IsCloth() )
                {
                    hasRes = false;
                }
            }
        }
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(!hasRes);
        }
    }
    void OnDisable()
    {
        // With finished info, releases its atlas and restores the default atlas and fixed sprite
        // name. Otherwise it releases only the atlas whose load had started.
        if ( m_ItemInfo != null )
        {
            m_ItemIcon.atlas    = m_DefaultAtlas;
            m_ItemIcon.spriteName = "wenhao";
            UIAtlasLoader.ReleaseUIAtlas(m_ItemInfo.m_strAtlas);
            m_ItemInfo          = null;
            m_LoadedItemName    = null;
        }
        else if ( m_LoadedItemName != null )
        {
            UIAtlasLoader.ReleaseUIAtlas(m_LoadedItemName);
            m_LoadedItemName    = null;
        }
    }
    
    void OnClickSendBtn()
    {
        if (m_EventReciv != null)
        {
            m_EventReciv.RequestSendItem(m_ItemID);
        }
        // The buttons are hidden after either request, even when no receiver is set.
        m_BtnGroup.SetActive(false);
    }
    void OnClickWishBtn()
    {
        if (m_EventReciv != null)
        {
            m_EventReciv.RequestWishItem(m_ItemID);
        }
        m_BtnGroup.SetActive(false);
    }

    void OnClick()
    {
        if ( m_ItemInfo != null && !m_ItemInfo.m_bIsNew &&　GlobalValue.s_PackageType == Package_Type.New )
        {
            // The yes callback opens the package download; the no choice has no handler.
            TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent( "UpdateResource_DownTips", string.Empty , GlobalValue.PackageSize ), OnDownPackageCallBk, null );
        }
    }
    void OnDownPackageCallBk( )
    {
        GlobalFunc.ShowDownloadPackage( );
    }
}
