/*
 * Drives one item slot in a list. The Init methods fill its icon, name and secondary text from
 * gold, bind coin, a mystery entry or an item ID looked up in static data. The item-ID overloads
 * are coroutines that load the item's atlas asynchronously, so the caller must run them. The slot
 * releases the shown item's atlas when another item replaces it, when the slot is disabled, or
 * through ClearCurItem, and OnEnable reloads it through ResetIcon. A click shows the item's intro,
 * or offers a package download for items not flagged new in a New-type package.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 道具item控制类
/// </summary>
public class GlobUI_GoodsItem : MonoBehaviour
{
    #region Variables
	
    [SerializeField]
    private UILabel m_NameLabel;

    [SerializeField]
    private UILabel m_OtherLabel;
	
    [SerializeField]
    private UISprite m_IconSprite;
    
    [SerializeField]
    private UIDragPanelContents m_PanelContent;
	
    [SerializeField]
    private UIAtlas m_DefaultAtlas;
    
    [SerializeField]
    private UIImageButton m_Button;
    
    [SerializeField]
    private GameObject m_NoneRes;
	
    private UIAtlas m_CurAtlas;
    private CItemInfo m_CurItemInfo;
	
    /// <summary>
    /// Set by the money, coin and item Init methods and cleared in OnDisable; ResetIcon applies its
    /// reloaded atlas only while this is still false, so a late reload never overwrites newer
    /// content.
    /// </summary>
    private bool m_InfoChange;
	#endregion
	
    public UIAtlas CurAtlas
    {
        get { return m_CurAtlas; }
    }
	
    public CItemInfo CurItemInfo
    {
        get { return m_CurItemInfo; }
    }
	
    private void Start()
    {
        // Labels use the font GameStart.Awake stored in GlobalValue.s_UIFont.
        if (m_NameLabel != null)
        {
            m_NameLabel.font = GlobalValue.s_UIFont;
        }
		
        if (m_OtherLabel != null)
        {
            m_OtherLabel.font = GlobalValue.s_UIFont;
        }
    }
	
    #region Data_Init
    public void InitMoney(int money)
    {
        m_InfoChange = true;
        // Forgets the previous item so its atlas is released and OnEnable does not reload its icon
        // over the gold icon.
        ClearCurItem();
        SetIcon(m_DefaultAtlas, "jinquan");
        SetName(SystemTips.GetTipsContent("Goods_Gold"));
        // Non-positive amounts show no count: 500 gives "X500", while 0 leaves the label empty.
        if (money > 0)
        { SetOther( "X" + money); }
        else
        { SetOther(string.Empty); }
        // A currency entry has no item info, so the button is switched off.
        if (m_Button != null)
        {
            m_Button.isEnabled = false;
        }
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }
    }
    
    public void InitMcoin(int mcoin)
    {
        m_InfoChange = true;
        ClearCurItem();
        SetIcon(CommonUI.AtlasTexture3, "Mbpink");
        SetName(SystemTips.GetTipsContent("Goods_MbindCoin"));
        if (mcoin > 0)
        { SetOther( "X" + mcoin); }
        else
        { SetOther(string.Empty); }
        if (m_Button != null)
        {
            m_Button.isEnabled = false;
        }
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }
    }
    
    public void InitMoney(int money, bool bshowName)
    {
        m_InfoChange = true;
        ClearCurItem();
        SetIcon(m_DefaultAtlas, "jinquan");
        // When bshowName is false the name label keeps whatever text it had before.
        if (bshowName)
        { SetName(SystemTips.GetTipsContent("Goods_Gold")); }
        if (money > 0)
        { SetOther( "X" + money); }
        else
        { SetOther(string.Empty); }
        if (m_Button != null)
        {
            m_Button.isEnabled = false;
        }
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }
    }
    
    /// <summary>
    /// Unlike the other Init methods, this neither clears the current item nor changes the icon, so
    /// both stay from the previous content.
    /// </summary>
    public void InitMysterious()
    {
        SetName(SystemTips.GetTipsContent("Festival_Mysterious"));
        SetOther(string.Empty);
        if (m_Button != null)
        {
            m_Button.isEnabled = false;
        }
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(false);
        }
    }
    
    public IEnumerator InitGlobItem(ushort itemId)
    {
        // For an unknown ID only the secondary text is cleared; the slot ends with no item info
        // and the no-resource marker hidden.
        CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(itemId);
        bool hasRes = true;
        SetOther(string.Empty);
        if (itemInfo != null)
        {
            m_InfoChange = true;
            // Stepping the loader's enumerator one frame at a time waits for the atlas without
            // starting a nested coroutine.
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(itemInfo.m_strAtlas);
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_CurAtlas = UIAtlasLoader.GetUIAtlas(itemInfo.m_strAtlas);
            if (m_CurAtlas != null)
            {
                SetIcon(m_CurAtlas, itemInfo.m_strIcon);
            }
            else
            {
                Debug.LogError("Atlas: " + itemInfo.m_strAtlas + " not exist");
            }
            // The previous item's atlas is released only after the new one has been loaded and
            // set.
            if (m_CurItemInfo != null)
            {
                UIAtlasLoader.ReleaseUIAtlas(m_CurItemInfo.m_strAtlas);
                m_CurItemInfo = null;
            }            
            SetName(itemInfo.m_strName);
            if (m_Button != null)
            {
                m_Button.isEnabled = true;
            }
            // In a New-type package, cloth items not flagged m_bIsNew show the no-resource marker.
            if (GlobalValue.s_PackageType == Package_Type.New && !itemInfo.m_bIsNew && itemInfo.IsCloth())
            { hasRes = false; }
        }
        m_CurItemInfo = itemInfo;
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(!hasRes);
        }
    }
    
    public IEnumerator InitGlobItem(ushort itemId, ushort itemCount, int validTime)
    {
        bool hasRes = true;
        CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(itemId);
        if (itemInfo != null)
        {
            m_InfoChange = true;
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(itemInfo.m_strAtlas);
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_CurAtlas = UIAtlasLoader.GetUIAtlas(itemInfo.m_strAtlas);
            if (m_CurAtlas != null)
            {
                SetIcon(m_CurAtlas, itemInfo.m_strIcon);
            }
            else
            {
                Debug.LogError("Atlas: " + itemInfo.m_strAtlas + " not exist");
            }
            if (m_CurItemInfo != null)
            {
                UIAtlasLoader.ReleaseUIAtlas(m_CurItemInfo.m_strAtlas);
                m_CurItemInfo = null;
            }
            SetName(itemInfo.m_strName);
            // Items for which IsExpandable() is true show the count followed by the unit tip; all
            // others show their remaining validity.
            if (itemInfo.IsExpandable())
            {
                // itemCount
                SetOther(itemCount + SystemTips.GetTipsContent("ItemBag_Unit"));
            }
            else
            {
                // expire time
                string validTimeStr = string.Empty;
                // validTime is in seconds. -1 means forever, 0 falls back to m_nMatune, and a
                // positive value is used as is. Any other negative value leaves the text empty.
                if (validTime >= 0)
                {
                    // not forever
                    if (validTime == 0)
                    {
                        validTime = itemInfo.m_nMatune;
                    }
                    // Worked example: 90061 gives 1 day, 1 hour and 1 minute, shown as day plus
                    // hour. 3720 gives 0 days, so it shows 1 hour and 2 minutes.
                    int nDay = validTime / (60 * 60 * 24);
                    int nHour = (validTime % (60 * 60 * 24)) / (60 * 60);
                    int nMinute = (validTime % (60 * 60)) / (60);
                    if (nDay > 0)
                    {
                        validTimeStr = nDay.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + nHour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                    }
                    else
                    {
                        validTimeStr = nHour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") + nMinute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                    }
                }
                else if (validTime == -1)
                {
                    // forever
                    validTimeStr = SystemTips.GetTipsContent("ItemBag_Forever");
                }
                SetOther(validTimeStr);
            }
            if (GlobalValue.s_PackageType == Package_Type.New && !itemInfo.m_bIsNew && itemInfo.IsCloth())
            { hasRes = false; }
        }
        else
        {
            Debug.LogError("CItemInfo can not be null. ItemId : " + itemId.ToString());
        }
        // Unlike the one-argument overload, this enables the button even when the item was not
        // found.
        if (m_Button != null)
        {
            m_Button.isEnabled = true;
        }
        m_CurItemInfo = itemInfo;
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(!hasRes);
        }
    }
    #endregion
	
    public void SetDragPanelContents(UIDraggablePanel panel)
    {
        if (m_PanelContent != null)
        {
            m_PanelContent.draggablePanel = panel;
        }
    }
	
    #region Element_Set
    private void SetName(string val)
    {
        if (m_NameLabel != null)
        {
            m_NameLabel.text = val;
        }
    }
	
    private void SetOther(string val)
    {
        if (m_OtherLabel != null)
        {
            m_OtherLabel.text = val;
        }
    }
    
    /// <summary>
    /// GlobalFunc.SpriteScale is computed from the atlas and sprite name, so both are set before
    /// the scale is read.
    /// </summary>
    private void SetIcon(UIAtlas atl, string spName)
    {
        m_IconSprite.atlas = atl;
        m_IconSprite.spriteName = spName;
        Vector3 spriteScale = GlobalFunc.SpriteScale(m_IconSprite.atlas, m_IconSprite.spriteName);
        m_IconSprite.gameObject.transform.localScale = spriteScale;
    }
    
    /// <summary>
    /// The atlas is always loaded again, but the sprite is reassigned only if no Init has run since
    /// OnDisable reset m_InfoChange.
    /// </summary>
    private IEnumerator ResetIcon(CItemInfo info)
    {
        if (info != null)
        {
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(info.m_strAtlas);
            while (itor.MoveNext())
            {
                yield return null;
            }
            if (!m_InfoChange)
            {
                m_CurAtlas = UIAtlasLoader.GetUIAtlas(info.m_strAtlas);
                if (m_CurAtlas != null)
                {
                    SetIcon(m_CurAtlas, info.m_strIcon);
                }
                else
                {
                    Debug.LogError("Atlas: " + info.m_strAtlas + " not exist");
                }
            }
        }
    }
    #endregion

    private void OnClickEvent()
    {
        if (m_CurItemInfo != null)
        {
            // Items not flagged new in a New-type package ask to download the package; every other
            // item shows its intro text.
            if (GlobalValue.s_PackageType == Package_Type.New && !m_CurItemInfo.m_bIsNew)
            {
                TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[]{string.Empty,GlobalValue.PackageSize}), OnDownPackageCallBk);
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(m_CurItemInfo.m_strIntro);
            }
        }
    }
    
    private void OnEnable()
    {
        if (m_CurItemInfo != null)
        {
            StartCoroutine(ResetIcon(m_CurItemInfo));
        }
    }
    private void OnDisable()
    {
        if (m_CurItemInfo != null)
        {
            // The icon falls back to a placeholder in the default atlas while the item's atlas is
            // released; OnEnable reloads it through ResetIcon.
            m_IconSprite.atlas = m_DefaultAtlas;
            m_IconSprite.spriteName = "wenhao";
            UIAtlasLoader.ReleaseUIAtlas(m_CurItemInfo.m_strAtlas);
            m_InfoChange = false;
        }
    }
    
    /// <summary>
    /// The item shown before is forgotten, so OnEnable does not load its icon again; its atlas is
    /// released here unless OnDisable already released it.
    /// </summary>
    private void ClearCurItem()
    {
        if (m_CurItemInfo != null)
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                UIAtlasLoader.ReleaseUIAtlas(m_CurItemInfo.m_strAtlas);
            }
            m_CurItemInfo = null;
        }
    }

    private void OnDownPackageCallBk()
    {
        GlobalFunc.ShowDownloadPackage();
    }
}
