/*
 * Controls one goods cell in the mall grid. It loads the good's icon atlas, shows the price in the
 * right currency layout, and shows the buy, desire or precious-info buttons along with a popup
 * group. Clicks go to the UIMallControl given through SetMallControl, which must be set before
 * InitGoodItem because refreshing the buttons reads its ClickedGoods. Awake records the original
 * positions of the currency icons and the second price label, and InitCoinLabel resets them to
 * those positions on each use before applying a layout.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UI对应的查看装备接口
/// </summary>
public class MallGoodsItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_labelTitle;

    [SerializeField]
    private UISprite m_iconGoods;

    [SerializeField]
    private UISprite m_iconTag;

    [SerializeField]
    private GameObject m_iconRebate;

    [SerializeField]
    private GameObject m_iconMB;

    [SerializeField]
    private GameObject m_iconGlodCoin;

    [SerializeField]
    private GameObject m_iconMBind;

    [SerializeField]
    private UILabel m_labelValue1;

    [SerializeField]
    private UILabel m_labelValue2;
    
    ///////// Start : Pop Down Small Icon /////
    [SerializeField]
    private GameObject m_btnUndress;

    [SerializeField]
    private GameObject m_btnDetail;

    /////////   End : Pop Down Small Icon /////

    [SerializeField]
    private PlayMakerFSM m_FSMPopGroup;

    [SerializeField]
    private PlayMakerFSM m_FSMGoodsUnit;

    [SerializeField]
    private GameObject m_btnBuy;

    [SerializeField]
    private GameObject m_btnDesire;

    [SerializeField]
    private GameObject m_btnPreciousInfo;

    [SerializeField]
    private UIAtlas m_DefaultAtlas;

    [SerializeField]
    private GameObject m_NoRes;

    /// <summary>
    /// Null before the first InitGoodItem and again after DestroyGoodItem. A null here forces the
    /// next InitGoodItem to reload everything.
    /// </summary>
    MallGood m_mallGood;
    
    // mall control ref cache
    UIMallControl m_UIMallCtrl;

    /// <summary>
    /// Original local positions captured in Awake, so layout changes from one good do not carry
    /// over to the next good shown in this cell.
    /// </summary>
    Vector3 mOriLabelVal2Pos = Vector3.zero;
    Vector3 mOriIconMBPos = Vector3.zero;
    Vector3 mOriIconMBbindPos = Vector3.zero;
    Vector3 mOriIconGlodCoinPos = Vector3.zero;

    public CItemInfo ItemInfo
    {
        get
        {
            return m_mallGood.m_ItemInfo;
        }
    }

    public MallGood GoodsData
    {
        get
        {
            return m_mallGood;
        }
    }

    void Awake()
    {
        mOriLabelVal2Pos = m_labelValue2.transform.localPosition;
        mOriIconMBPos = m_iconMB.transform.localPosition;
        mOriIconMBbindPos = m_iconMBind.transform.localPosition;
        mOriIconGlodCoinPos = m_iconGlodCoin.transform.localPosition;
    }

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnDestroy()
    {
        DestroyGoodItem();
    }

    public void SetMallControl(UIMallControl mallCtrl)
    {
        m_UIMallCtrl = mallCtrl;
    }

    public IEnumerator InitGoodItem(MallGood refreshData)
    {
        if (refreshData != null)
        {
            // When the same good is shown again, the atlas load and label setup are skipped and
            // only the button state is refreshed.
            if (m_mallGood != refreshData)
            {
                IEnumerator itor = InitGoodItemSelf(refreshData);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else
            {
                _RefreshAllButton();
            }
        }
    }

    public void DestroyGoodItem()
    {
        // Puts back the default atlas and sprite, releases the good's atlas, and clears the
        // reference. A second call does nothing.
        if (m_mallGood != null)
        {
            m_iconGoods.atlas = m_DefaultAtlas;
            m_iconGoods.spriteName = "wenhao";
            UIAtlasLoader.ReleaseUIAtlas(m_mallGood.m_ItemInfo.m_strAtlas);
            m_mallGood = null;
        }
    }

    /// 当遗忘商品时
    ///     当选中状态保留时，弹出框复位问题 Fix.
    public void RefreshGoodItem()
    {
        _RefreshAllButton();
    }

    IEnumerator InitGoodItemSelf(MallGood mg)
    {
        if (null != m_iconGoods)
        { 
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(mg.m_ItemInfo.m_strAtlas);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // The atlas is read only after the async load has been fully stepped through. If it is
            // missing, the error is logged and the previous icon stays.
            UIAtlas goodAtlas = UIAtlasLoader.GetUIAtlas(mg.m_ItemInfo.m_strAtlas);
            if (null != goodAtlas)
            {
                m_iconGoods.atlas = goodAtlas;
                m_iconGoods.spriteName = mg.m_ItemInfo.m_strIcon;

                Vector3 spriteScale = GlobalFunc.SpriteScale(m_iconGoods.atlas, m_iconGoods.spriteName);
                m_iconGoods.transform.localScale = spriteScale;
            }
            else
            {
                Debug.LogError("Atlas: " + mg.m_ItemInfo.m_strAtlas + " not exist");
            }


            // A cloth item is marked as having no resource when the package type is New and the
            // item is not flagged new.
            bool hasRes = true;
            if( mg != null 
                && mg.m_ItemInfo != null
                && mg.m_ItemInfo.IsCloth() 
                && (GlobalValue.s_PackageType == Package_Type.New
                && !mg.m_ItemInfo.m_bIsNew) )
            {
                hasRes = false;
            }
            if(m_NoRes != null)
            {
                m_NoRes.SetActive(!hasRes);
            }
        }

        // The previous good's atlas is released only after the new atlas has been loaded and
        // assigned.
        if (m_mallGood != null)
        {
            UIAtlasLoader.ReleaseUIAtlas(m_mallGood.m_ItemInfo.m_strAtlas);
        }
        
        // 商品标签
        if (null != m_iconTag)
        {
            MallUtil.SetTagIconForGoods(mg, m_iconTag, true);
        }

        // m_mallGood is assigned before InitCoinLabel and the button setup, because both read it.
        m_mallGood = mg;

        InitCoinLabel();
        
        _InitPopButton();
        _RefreshAllButton();
    }

    void _InitPopButton()
    {
        // Precious goods show only the info button. Other goods show buy and desire.
        m_btnBuy.SetActive(!m_mallGood.IsPrecious);
        m_btnDesire.SetActive(!m_mallGood.IsPrecious);
        m_btnPreciousInfo.SetActive(m_mallGood.IsPrecious);

        // This hide flag overrides the desire button regardless of whether the good is precious.
        if(StaticData.SysMgr.m_bHideForIos)
        {
            m_btnDesire.SetActive(false);
        }
    }

    void _RefreshAllButton()
    {
        bool bActive = false;

        // The cell counts as selected when its item type equals the type of the control's clicked
        // goods. That turns on the popup group and small icons.
        if (m_UIMallCtrl.ClickedGoods != null)
        {
            bActive = (ItemInfo.m_nType == m_UIMallCtrl.ClickedGoods.m_nType);
        }

        ShowPopGroup(bActive);

        if (bActive)
        {
            ShowSmallIcon();
        }
        else
        {
            HideSmallIcon();
        }
    }

    /////////////////////////////////////////////////
    //             内部使用部分                    //
    /////////////////////////////////////////////////
    /// <summary>
    /// 该商品是否可脱下
    /// 
    /// 适用于穿戴的物品：服饰和徽章
    /// </summary>
    public bool CanBeUndress
    {
        get
        {
            bool bRet = false;
            // Only equippable items qualify. A cloth always qualifies, and a badge qualifies only
            // when m_anType[2] equals the Clone or Common badge type.
            if (ItemInfo != null && ItemInfo.IsEquip())
            {
                if (ItemInfo.IsCloth())
                {
                    bRet = true;
                }
                else if (ItemInfo.IsBadge())
                {
                    if (ItemInfo.m_anType[2] == (ushort)Badge_Type.Badge_Type_Clone   //普通徽章
                        || ItemInfo.m_anType[2] == (ushort)Badge_Type.Badge_Type_Common)//可生成徽章
                    {
                        bRet = true;
                    }
                }
            }
            return bRet;
        }
    }

    public uint GoodsPrice
    {
        get
        {
            return m_mallGood.ShowPrice;
        }
    }

    ///////// Start : Pop Down Small Icon /////
    //弹出中心小图标
    public void ShowSmallIcon()
    {
        if (!ShowSmallIcon_Undress())   // 优先检查脱下情况；当没有脱下要求时，则展示查看按钮
        {
            ShowSmallIcon_Detail();
        }
    }

    //1. 显示当前物品脱下按钮情况

    private bool ShowSmallIcon_Undress()
    {
        bool bRet = false;
        // The undress button appears only when the item can be taken off and is currently being
        // tried on. It stays hidden when the player already wears it, and the detail button is
        // shown instead.
        if (CanBeUndress && m_UIMallCtrl.Fitting.IsCurrentFittingEquip(ItemInfo))
        {
            bRet = true;
            if (m_UIMallCtrl.Fitting.CurrentPlayerHasCurrentEquip((ItemCloth_Type)ItemInfo.GetClothPos(), ItemInfo.m_nType))
            {
                bRet = false;
            }
        }

        // 隐藏 or 显示 脱下按钮
        if (null != m_btnUndress)
        {
            m_btnUndress.SetActive(bRet);
        }

        return bRet;
    }

    //2. 显示当前物品的Detail按钮情况
    private void ShowSmallIcon_Detail()
    {
        // 显示 Detail 查看按钮
        if (null != m_btnDetail)
        {
            m_btnDetail.SetActive(true);
        }
    }

    //隐藏小图标
    public void HideSmallIcon()
    {
        m_btnUndress.SetActive(false);
        m_btnDetail.SetActive(false);
    }

    ///////////////////////////////////////////////////
    //             各种物品点击                      //
    ///////////////////////////////////////////////////
    
    /// <summary>
    /// 显示货币图标
    /// </summary>
    void InitCoinLabel()
    {
        // Returns early before the first good is set, because ItemInfo would throw without one.
        if (m_mallGood == null)
        {
            return;
        }
        // 默认隐藏所有带"图标"+"价格"的货币矩阵
        m_iconMB.SetActive(false);
        // Every currency icon is hidden and moved back to its Awake position, so only the branch
        // below decides what shows.
        m_iconMB.transform.localPosition = mOriIconMBPos;
        m_iconMBind.SetActive(false);
        m_iconMBind.transform.localPosition = mOriIconMBbindPos;
        m_iconGlodCoin.SetActive(false);
        m_iconGlodCoin.transform.localPosition = mOriIconGlodCoinPos;
        m_iconRebate.SetActive(false);

        // 默认隐藏所有带"图标"+"价格"的货币矩阵 中的"价格"
        m_labelValue1.gameObject.SetActive(false);
        m_labelValue2.gameObject.SetActive(true);
        m_labelValue2.transform.localPosition = mOriLabelVal2Pos;
        m_labelValue2.gameObject.SetActive(false);

        // 商品名
        m_labelTitle.text = ItemInfo.m_strName;

        // Precious goods show the first currency icon with "--" in place of a price, and the label
        // is aligned to the icon group's height.
        if(m_mallGood.IsPrecious)
        {
            m_iconMB.SetActive(true);
            m_labelValue2.gameObject.SetActive(true);
            m_labelValue2.text = "--";
            Vector3 pos = mOriLabelVal2Pos;
            pos.y = m_iconMB.transform.parent.localPosition.y;
            m_labelValue2.transform.localPosition = pos;
        }
        else if (m_mallGood.m_nPayType == (int)Pay_Type.MBbindAndGlodCoinPencent)  // 金币
        {
            m_iconGlodCoin.SetActive(true);
            Vector3 posIconGlodCoin = m_iconGlodCoin.transform.localPosition;
            // The two icons are placed symmetrically around y 0. For example, a coin icon with y
            // scale 20 sits at y 10 and the bound-currency icon at y -10.
            posIconGlodCoin.y = m_iconGlodCoin.transform.localScale.y / 2;
            m_iconGlodCoin.transform.localPosition = posIconGlodCoin;

            m_iconMBind.SetActive(true);
            Vector3 posIconMBind = m_iconMBind.transform.localPosition;
            posIconMBind.y = -posIconGlodCoin.y;
            m_iconMBind.transform.localPosition = posIconMBind;

            //打折
            m_labelValue1.gameObject.SetActive(true);
            // This layout shows the good's use-change percentage in the first label and the plain
            // price in the second.
            m_labelValue1.text = m_mallGood.m_nUseChangePercent + "%";

            m_labelValue2.gameObject.SetActive(true);
            m_labelValue2.text = GoodsPrice.ToString();
        }
        else
        {
            //总是影响第一个价格标签的计算
            if (m_mallGood.m_nPayType == (int)Pay_Type.MB) // 积分
            {
                m_iconMB.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == (int)Pay_Type.GlodCoin)
            {
                m_iconGlodCoin.SetActive(true);
            }
            else if (m_mallGood.m_nPayType == (int)Pay_Type.MBbind)
            {
                m_iconMBind.SetActive(true);
            }
            else
            {
                Debug.LogError("Invalid pay type of mall good. ID = " + ItemInfo.m_nType);
            }

            // 根据是否打折决定是否显示折扣图标
            if (MallUtil.IsRebate(m_mallGood))
            {
                // When discounted, the first label shows the full price and the second shows price
                // times m_nDiscount / 100 in integer arithmetic. For example, price 200 with
                // discount 85 gives 170.
                m_iconRebate.SetActive(true);
                m_labelValue1.gameObject.SetActive(true);
                m_labelValue1.text = GoodsPrice.ToString();
                m_labelValue2.gameObject.SetActive(true);
                m_labelValue2.text = ((GoodsPrice*m_mallGood.m_nDiscount)/100).ToString();
            }
            else
            {
                m_labelValue2.gameObject.SetActive(true);
                m_labelValue2.text = GoodsPrice.ToString();

                // Without a discount, only the second label shows, moved to the icon group's
                // height.
                Vector3 pos = mOriLabelVal2Pos;
                pos.y = m_iconMB.transform.parent.localPosition.y;
                m_labelValue2.transform.localPosition = pos;
            }
        }
    }

    ///////////////////////////////////////////////////
    //             各种物品事件                      //
    ///////////////////////////////////////////////////
    void OnClickGoods()
    {
        m_UIMallCtrl.DressGoodsUnit(this);
    }

    void OnClickUndress()
    {
        m_UIMallCtrl.UndressGoodsUnit(this);
    }

    void OnClickDetail()
    {
        TipsBoxControl.ShowOKTipsBox(ItemInfo.m_strIntro, null);
    }

    void OnClickBuy()
    {
        // Buy and desire do nothing for precious goods. Otherwise the popup and small icons are
        // hidden before the request goes to the mall control.
        if (m_mallGood.IsPrecious)
        {
            return;
        }

        ShowPopGroup(false);
        HideSmallIcon();
        m_UIMallCtrl.BuyMallGoods(this);
    }

    void OnClickDesire()
    {
        if (m_mallGood.IsPrecious)
        {
            return;
        }

        ShowPopGroup(false);
        HideSmallIcon();
        m_UIMallCtrl.DesireMallGoods(this);
    }

    void OnClick_PreciousInfo()
    {
        // Only precious goods open the intro tip from this button.
        if (!m_mallGood.IsPrecious)
        {
            return;
        }

        OnClickDetail();
    }
    
    bool IsAlive()
    {
        // This relies on Unity's overloaded null comparison, which treats a destroyed component as
        // null.
        if (null == this)
        {
            Debug.LogWarning("The Goods unit is not alive now.");
            return false;
        }
        return true;
    }

    //===========================
    //对外接口
    //===========================
    public void ShowPopGroup(bool bActive)
    {
        // Both FSM events are sent only when the FSM is assigned. An unassigned FSM leaves the
        // popup unchanged.
        if (null != m_FSMPopGroup)
        {
            if (bActive)
            {
                m_FSMPopGroup.SendEvent("ShowPopGroup");
            }
            else
            {
                m_FSMPopGroup.SendEvent("Hide_Other");
            }
        }
    }
}
