/*
 * Shows one wished item. SetWishItemInfo looks up the static item data, sets the name, and loads
 * the icon atlas asynchronously, first putting the default atlas's "wenhao" sprite in place and
 * releasing any earlier atlas. mLoadedItemName names the atlas whose load has started, and
 * m_ItemInfo is set once the lookup has been applied; OnDisable releases whichever one is held.
 * The buy click and the confirmed delete go to the MyWishUI_Control in m_EventReciv. In a New
 * package, clicking an item not marked new offers the package download.
 */
using System.Collections;
using UnityEngine;

public class MyWishUI_WishItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ItemName;
    [SerializeField]
    private UISprite m_ItemIcon;
    [SerializeField]
    private GameObject m_BuyBtn;
    [SerializeField]
    private UIAtlas m_DefaultAtlas;
    [SerializeField]
    private GameObject m_NoneRes;

    public MyWishUI_Control m_EventReciv;
    
    private ushort m_ItemID;
    private CItemInfo m_ItemInfo;
    private string mLoadedItemName;
    public IEnumerator SetWishItemInfo(ushort itemID)
    {
        bool hasRes = true;
        // When the same id is already applied, the lookup and atlas load are skipped and only the
        // marker line below runs.
        if (m_ItemInfo == null || m_ItemID == 0 || m_ItemID != itemID)
        {
            CItemInfo info = StaticData.ItemDataMgr.GetByID(itemID);
            // An id with no static data leaves the name and icon unchanged.
            if (info != null)
            {
                // itemid
                m_ItemID = itemID;
                // name
                m_ItemName.text = info.m_strName;

                // icon: load atlas
                if (mLoadedItemName != null)
                {
                    // The placeholder sprite is shown while the old atlas is released and the new
                    // one loads.
                    m_ItemIcon.atlas = m_DefaultAtlas;
                    m_ItemIcon.spriteName = "wenhao";
                    UIAtlasLoader.ReleaseUIAtlas(mLoadedItemName);
                    mLoadedItemName = null;
                    m_ItemInfo = null;
                }
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(info.m_strAtlas);
                // The name is recorded before the wait, so OnDisable can release an atlas whose
                // load is still running.
                mLoadedItemName = info.m_strAtlas;
                while (itor.MoveNext()) yield return null;
                // The load may run on after OnDisable has released the atlas; it is then dropped.
                if (mLoadedItemName == null)
                    yield break;
                UIAtlas itemAtlas = UIAtlasLoader.GetUIAtlas(info.m_strAtlas);
                if (itemAtlas != null)
                {
                    m_ItemIcon.atlas = itemAtlas;
                    m_ItemIcon.spriteName = info.m_strIcon;
                    // The icon's local scale is set from the sprite's size in its atlas.
                    Vector3 spriteScale = GlobalFunc.SpriteScale(m_ItemIcon.atlas, m_ItemIcon.spriteName);
                    m_ItemIcon.transform.localScale = spriteScale;
                }
                else
                    Debug.LogError("Atlas: " + info.m_strAtlas + " not exist");

                // m_ItemInfo is set even when the atlas was not found, so OnDisable later releases
                // that atlas name.
                m_ItemInfo = info;
                // tips
                if (GlobalValue.s_PackageType == Package_Type.New 
                    && !m_ItemInfo.m_bIsNew && m_ItemInfo.IsCloth())
                    hasRes = false;
            }
        }
        // set none res
        if (m_NoneRes != null)
            m_NoneRes.SetActive(!hasRes);
    }

    void OnDisable()
    {
        // If m_ItemInfo is set, OnDisable releases its atlas and restores the placeholder. If only
        // a load had started, it releases that name, which makes the pending load drop its result.
        if (m_ItemInfo != null)
        {
            m_ItemIcon.atlas = m_DefaultAtlas;
            m_ItemIcon.spriteName = "wenhao";
            UIAtlasLoader.ReleaseUIAtlas(m_ItemInfo.m_strAtlas);
            m_ItemInfo = null;
        }
        else  if (mLoadedItemName != null)
        {
            UIAtlasLoader.ReleaseUIAtlas(mLoadedItemName);
        }
        mLoadedItemName = null;
    }
    
    void OnClickBuyBtn()
    {
        if (m_EventReciv != null)
            m_EventReciv.RequestBuyItem(m_ItemID);
        // The buy button is hidden after one click, and nothing here shows it again.
        m_BuyBtn.SetActive(false);
    }

    void OnClickDeleteBtn()
    {
        TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("MyWish_ConfirmDelete"), DeleteWishYesCallBack);
    }

    void DeleteWishYesCallBack()
    {
        if (m_EventReciv != null)
            m_EventReciv.RequestDeleteItem(m_ItemID);
    }

    void OnClick()
    {
        // This check omits the clothing test used for the marker, so it offers the download for
        // any item not marked new under a New package.
        if (m_ItemInfo != null && !m_ItemInfo.m_bIsNew
            && GlobalValue.s_PackageType == Package_Type.New)
            TipsBoxControl.ShowYesNoTipsBox( SystemTips.GetTipsContent("UpdateResource_DownTips",
                                new string[] { string.Empty, GlobalValue.PackageSize }),  OnDownPackageCallBk);
    }

    void OnDownPackageCallBk()
    {
        GlobalFunc.ShowDownloadPackage();
    }
}
