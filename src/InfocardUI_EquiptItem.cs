/*
 * Shows one equipment entry on the info card. A coroutine looks up the item by ID, loads its icon
 * atlas asynchronously, and fills the name label and the icon. The atlas name and item info are
 * kept so OnDisable can release the atlas and reset the icon when the entry is hidden. The buy
 * button forwards the stored item ID to the control receiver. Clicking the entry can offer a
 * package download when the item is not flagged new under the New package type.
 */
using UnityEngine;
using System.Collections;

public class InfocardUI_EquiptItem : MonoBehaviour
{
    [SerializeField]
    UILabel             m_ItemName = null;
    [SerializeField]
    UISprite            m_ItemIcon = null;
    [SerializeField]
    GameObject          m_BuyBtn = null;

    [SerializeField]
    UIAtlas             m_DefaultAtlas = null;
    [SerializeField]
    GameObject          m_NoneRes = null;

    public InfocardUI_Control m_EventReciv = null;

    ushort              m_ItemID = 0;
    CItemInfo           m_ItemInfo = null;
    string              m_LoadedItemName = null;

    /// <summary>
    /// When the same item ID is already shown, nothing is reloaded, hasRes stays true and the
    /// no-resource marker is hidden. An ID with no static data also leaves the earlier name, icon
    /// and ID untouched.
    /// </summary>
    public IEnumerator SetEquiptItemInfo(ushort itemID)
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

                var itor = UIAtlasLoader.LoadUIAtlasAsync(info.m_strAtlas);
                // The name is recorded before the wait so OnDisable can still release this atlas
                // if the entry is disabled mid-load, before m_ItemInfo is set.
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

                // Under the New package type, a cloth item that is not flagged new counts as
                // lacking resources, which turns on m_NoneRes below.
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
        // With finished item info, releases its atlas and puts the default atlas and fixed sprite
        // name back. Otherwise it releases only the atlas whose load had started.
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

    void OnClickBuyBtn()
    {
        if (m_EventReciv != null)
        {
            m_EventReciv.RequestBuyItem(m_ItemID);
        }
        // The buy button is hidden even when no receiver is set.
        m_BuyBtn.SetActive(false);
    }

    void OnClick()
    {
        if ( m_ItemInfo != null && !m_ItemInfo.m_bIsNew &&　GlobalValue.s_PackageType == Package_Type.New )
        {
            TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent( "UpdateResource_DownTips", string.Empty , GlobalValue.PackageSize ), OnDownPackageCallBk, null );
        }
    }
    void OnDownPackageCallBk( )
    {
        GlobalFunc.ShowDownloadPackage( );
    }
}
