/*
 * Shows one cart row for a mall good and works out its price. Init fills the name, tag and icon,
 * and CheckLabels turns each positive price slot of the good into one of up to three duration
 * checkboxes. When a box is ticked, OnActivate prices that slot, records the slot on the good and
 * asks the parent CartControl to recompute; the results sit in ActualGoodsPrice and
 * OriginGoodsPrice. The nested GoodsPrice holds amounts in three currencies, lays out price text
 * with coin sprites in blank gaps, and can be summed. Init must run first, since itemInfo,
 * GoodsId, Rebate and the price getters read m_mallGoods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CartUnit : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Parent cart controller, looked up in Start; OnActivate and OnClickDelete call it, so they
    /// depend on Start having run.
    /// </summary>
    CartControl cartCtl;
    [SerializeField]
    private UISprite goodsIcon = null;
    [SerializeField]
    private UISprite tagIcon = null;
    [SerializeField]
    private UILabel goodsName = null;
    [SerializeField]
    private UICheckbox sevenDays = null;
    [SerializeField]
    private UICheckbox thirtyDays = null;
    [SerializeField]
    private UICheckbox forever = null;
    [SerializeField]
    private UILabel sevenLabel = null;
    [SerializeField]
    private UILabel thirtyLabel = null;
    [SerializeField]
    private UILabel foreverLabel = null;
    [SerializeField]
    private UILabel sevenLabelChoosed = null;
    [SerializeField]
    private UILabel thirtyLabelChoosed = null;
    [SerializeField]
    private UILabel foreverLabelChoosed = null;
    [SerializeField]
    private UILabel actualPrice = null;
    [SerializeField]
    private UILabel originPrice = null;
    [SerializeField]
    private GameObject m_NoneRes = null;
    [SerializeField]
    private UISprite m_iconMB = null;
    [SerializeField]
    private UISprite m_iconMBbind = null;
    [SerializeField]
    private UISprite m_iconGlodCoin = null;
    /// <summary>
    /// Good shown by this row, set in Init; this class writes its m_bUseCoupon and m_nIndexInMap.
    /// </summary>
    private MallGood m_mallGoods;
    /// <summary>
    /// Number of visible duration boxes: the count of positive price slots, capped at labelCount
    /// (3). Box i stands for slot list[i].
    /// </summary>
    private int actualCount;
    /// <summary>
    /// Working values of CalculatePrice: the price after coupon or rebate, the undiscounted price,
    /// and the coupon share.
    /// </summary>
    private uint nActualPrice;
    private uint nOriginPrice;
    private uint nCouponPrice;
    private List<UICheckbox> checkboxes = new List<UICheckbox>();
    private List<UILabel> labels = new List<UILabel>();
    private List<UILabel> labelsChoosed = new List<UILabel>();
    /// <summary>
    /// Maps a price slot index (0 for m_nPrice up to 3 for m_nPrice3) to that slot's positive
    /// price.
    /// </summary>
    private Dictionary<uint, uint> prices = new Dictionary<uint, uint>();
    /// <summary>
    /// Slot indices with a positive price, in ascending order; list[i] is the slot behind checkbox
    /// i.
    /// </summary>
    private List<uint> list = new List<uint>();
    private int labelCount = 3;
    /// <summary>
    /// Duration captions from MallUtil.GetNumsLabel, indexed by slot index rather than by checkbox
    /// position.
    /// </summary>
    private List<string> numbersLabel = new List<string>();
    /// <summary>
    /// Prices after and before discounts for the selected slot, rebuilt by CalculatePrice; until
    /// then they are empty GoodsPrice objects with every amount zero.
    /// </summary>
    private GoodsPrice actualGP = new GoodsPrice();
    private GoodsPrice originGP = new GoodsPrice();

    #endregion

    #region Properties
    public CItemInfo itemInfo
    {
        get { return m_mallGoods.m_ItemInfo; }
    }

    public ushort GoodsId
    {
        get { return m_mallGoods.m_nType; }
    }

    /// <summary>
    /// Returns the price of the slot that CheckLabels put in the ticked box, which may be slot 0.
    /// </summary>
    public uint GoodsPriceM
    {
        get
        {
            for (int i = 0; i < actualCount; i++)
            {
                if (checkboxes[i].isChecked)
                    return prices[list[i]];
            }
            // When no visible box is ticked, m_nPrice1 is returned, even if that slot is zero.
            return m_mallGoods.m_nPrice1;
        }
    }

    public uint GoodsPriceG
    {
        get
        {
            // Checks the fixed box fields directly, forever first, then thirty days, otherwise
            // m_nPrice1; it does not go through list.
            if (forever.isChecked)
                return m_mallGoods.m_nPrice3;
            else if (thirtyDays.isChecked)
                return m_mallGoods.m_nPrice2;
            else
                return m_mallGoods.m_nPrice1;
        }
    }

    public uint Rebate
    {
        get { return m_mallGoods.m_nDiscount; }
    }

    public uint CouponRate
    {
        get { return m_mallGoods.m_nUseChangePercent; }
    }

    public GoodsPrice OriginGoodsPrice
    {
        get { return originGP; }
    }

    public GoodsPrice ActualGoodsPrice
    { 
        get { return actualGP; }   
    }
    #endregion

    #region Method
    public bool IsGold()
    {
        return false;
    }

    /// <summary>
    /// Coroutine: the caller has to run it so the atlas load advances. With a null good it only
    /// hides the no-resource marker and leaves the rest of the row unchanged.
    /// </summary>
    public IEnumerator Init(MallGood mallGoods)
    {
        bool hasRes = true;
        if (mallGoods != null)
        {
            // Blanks the texts first so a reused row shows no stale name or prices.
            Clear();
            m_mallGoods = mallGoods;
            m_mallGoods.m_bUseCoupon = true;            // 务必将此属性置为true,表示从购物车购买可使用优惠券
            goodsName.text = this.itemInfo.m_strName;
            // Needs m_mallGoods assigned just above, since the captions and price slots come from
            // it.
            CheckLabels();
            MallUtil.SetTagIconForGoods(m_mallGoods, this.tagIcon, false);
            //物品图标
            IEnumerator atlasLoading = UIAtlasLoader.LoadUIAtlasAsync(this.itemInfo.m_strAtlas);
            // Steps the atlas loader by hand, yielding one frame per step, so the icon is set only
            // after loading finishes.
            while (atlasLoading.MoveNext())
            {
                yield return null;
            }
            UIAtlas goodAtlas = UIAtlasLoader.GetUIAtlas(this.itemInfo.m_strAtlas);
            if (goodAtlas != null)
            {
                this.goodsIcon.atlas = goodAtlas;
                this.goodsIcon.spriteName = this.itemInfo.m_strIcon;
                Vector3 spriteScale = GlobalFunc.SpriteScale(this.goodsIcon.atlas, this.goodsIcon.spriteName);                
                this.goodsIcon.transform.localScale = spriteScale;
            }
            else
            {
                Debug.LogError("Atlas: " + this.itemInfo.m_strAtlas + " not exist");
            }
            // In the New package type, a cloth item not flagged m_bIsNew counts as having no
            // resource, which shows the m_NoneRes marker.
            if (GlobalValue.s_PackageType == Package_Type.New
                && this.itemInfo.IsCloth() && !this.itemInfo.m_bIsNew)
            {
                hasRes = false;
            }
        }
        if (m_NoneRes != null)
        {
            m_NoneRes.SetActive(!hasRes);            
        }
    }
    #endregion

    #region MonoBehaviour
    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
        // FindInParents walks up the hierarchy, so the row has to sit under a CartControl.
        cartCtl = NGUITools.FindInParents<CartControl>(this.gameObject);
    }
    #endregion

    #region Private
    private void Clear()
    {
        goodsName.text = string.Empty;
        actualPrice.text = string.Empty;
        originPrice.text = string.Empty;
    }
    /// <summary>
    /// Builds the box-to-slot mapping. Example: prices 0, 10, 0, 50 give list [1, 3] and
    /// actualCount 2, so the seven-day box shows the caption for slot 1, the thirty-day box the
    /// caption for slot 3, and the forever box is not turned on here. With all four slots positive,
    /// slot 3 gets no box because actualCount is capped at 3.
    /// </summary>
    private void CheckLabels()
    {
        ConfigNumbersLabel();
        checkboxes.Add(sevenDays);
        checkboxes.Add(thirtyDays);
        checkboxes.Add(forever);
        labels.Add(sevenLabel);
        labels.Add(thirtyLabel);
        labels.Add(foreverLabel);
        labelsChoosed.Add(sevenLabelChoosed);
        labelsChoosed.Add(thirtyLabelChoosed);
        labelsChoosed.Add(foreverLabelChoosed);
        // prices and list are rebuilt on each call, so slots of a previous good do not carry over.
        prices = new Dictionary<uint, uint>();
        list = new List<uint>();
        if (m_mallGoods.m_nPrice > 0)
        {
            prices.Add(0, m_mallGoods.m_nPrice);
            list.Add(0);
        }
        if (m_mallGoods.m_nPrice1 > 0)
        {
            prices.Add(1, m_mallGoods.m_nPrice1);
            list.Add(1);
        }
        if (m_mallGoods.m_nPrice2 > 0)
        {
            prices.Add(2, m_mallGoods.m_nPrice2);
            list.Add(2);
        }
        if (m_mallGoods.m_nPrice3 > 0)
        {
            prices.Add(3, m_mallGoods.m_nPrice3);
            list.Add(3);
        }
        actualCount = prices.Count;
        if (actualCount > 3)
        {
            actualCount = labelCount;
        }
        // Only the first actualCount boxes are set active; the others keep their existing active
        // state.
        for (int i = 0; i < actualCount; i++)
        {
            checkboxes[i].gameObject.SetActive(true);
            labels[i].text = numbersLabel[(int)list[i]];
            labelsChoosed[i].text = numbersLabel[(int)list[i]];
        }
    }

    /// <summary>
    /// Prices the first ticked box among the visible ones and stores its slot index in
    /// m_nIndexInMap, the same 0 to 3 numbering GoodsAskForBy switches on. If no box is ticked,
    /// nothing is recomputed and the previous prices remain.
    /// </summary>
    private void CalculatePrice()
    {
        for(int i=0 ; i<actualCount ; i++)
        {
            if (checkboxes[i].isChecked)
            {
                CalculatePrice(prices[list[i]]);
                m_mallGoods.m_nIndexInMap = (byte)list[i];
                break;
            }                  
        }
    }
    
    /// <summary>
    /// Picks one pay rule in order: coupon, M only, all gold coin, all bound M; the first that
    /// MallUtil reports wins. Both results put the amount in that rule's currency slot, and only
    /// actualGP is drawn into the actualPrice label.
    /// </summary>
    private void CalculatePrice(uint priceM)
    {
        nActualPrice = priceM;
        nOriginPrice = priceM;
        nCouponPrice = priceM;
        if(MallUtil.IsCoupon(m_mallGoods))
        {                                                              
            // Coupon split: price 200 at CouponRate 30 gives coupon 60 and actual 140, so actualGP
            // is (0, 60, 140), with the coupon in the G slot and the rest in bound M. The cast
            // truncates: 199 at 30 gives 59.
            nCouponPrice = (uint)((nActualPrice * CouponRate) / 100f);
            nActualPrice = nActualPrice - nCouponPrice;
            // A zero coupon is stored as uint.MaxValue. GoodsPrice.PriceG turns it back into 0,
            // and ToText reads it through PriceG.
            if (nCouponPrice == 0)
                nCouponPrice = uint.MaxValue;
            actualGP = new GoodsPrice(0,nCouponPrice,nActualPrice);
            originGP = new GoodsPrice(0, nCouponPrice, nOriginPrice);
        }
        else if (MallUtil.IsOnlyM(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                // Rebate is the percent of the price kept: 200 at Rebate 80 gives 160, while
                // originGP keeps 200; both carry the rebate flag.
                nActualPrice = (uint)((nActualPrice * Rebate) / 100f);
                actualGP = new GoodsPrice(nActualPrice, 0, 0,true);
                originGP = new GoodsPrice(nOriginPrice, 0, 0, true); 
            }
            else
            {
                actualGP = new GoodsPrice(nActualPrice, 0, 0);
                originGP = new GoodsPrice(nOriginPrice, 0, 0);
            }            
        }
        else if (MallUtil.CanUseAllGoldCoin(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                nActualPrice = (uint)((nActualPrice * Rebate) / 100f);
                actualGP = new GoodsPrice(0, nActualPrice, 0, true);
                originGP = new GoodsPrice(0, nOriginPrice, 0, true); 
            }
            else
            {
                actualGP = new GoodsPrice(0, nActualPrice, 0);
                originGP = new GoodsPrice(0, nOriginPrice, 0); 
            }
        }
        else if (MallUtil.CanUseAllMBbind(m_mallGoods))
        {
            if (MallUtil.IsRebate(m_mallGoods))
            {
                nActualPrice = (uint)((nActualPrice * Rebate) / 100f);
                actualGP = new GoodsPrice(0, 0, nActualPrice, true);
                originGP = new GoodsPrice(0, 0, nOriginPrice, true); 
            }          
            else
            {
                actualGP = new GoodsPrice(0, 0, nActualPrice);
                originGP = new GoodsPrice(0, 0, nOriginPrice); 
            }
        }
        else
        {
            // With no matching rule, actualGP and originGP keep their previous values and are
            // still drawn below.
            Debug.LogError("UnKnown pay type in cartUnit,MallGood id=" + m_mallGoods.m_nType);
        }
        actualGP.ToText(actualPrice, actualPrice.font ,this.m_iconMB, this.m_iconMBbind 
                                    ,this.m_iconGlodCoin ,1.5f);
    }
   
    /// <summary>
    /// Reacts only to a box turning on: this row is recomputed before the cart is asked to
    /// recompute its totals.
    /// </summary>
    private void OnActivate(bool activatied)
    {
        if(activatied)
        {
            CalculatePrice();
            cartCtl.Calculate();
        }
    }

    private void OnClickDelete()
    {
        cartCtl.DeleteCartGoods(GoodsId);
        cartCtl.Calculate();
    }

    /// <summary>
    /// Amounts in three currencies (M, G, bound M) plus a rebate flag. The G amount may hold the
    /// uint.MaxValue zero-coupon marker, which PriceG, the sprite ToText and the + operator read as
    /// 0.
    /// </summary>
    public class GoodsPrice
    {
        private uint priceM;
        private uint priceG;
        private uint priceMbind;
        private bool rebate;

        public GoodsPrice()
        {

        }

        public GoodsPrice(uint m,uint g,uint mbind)
        {
            priceM = m;
            priceG = g;
            priceMbind = mbind;
        }
        public GoodsPrice(uint m, uint g, uint mbind,bool r)
        {
            priceM = m;
            priceG = g;
            priceMbind = mbind;
            rebate = r;
        }

        public bool IsRebate
        {
            get { return rebate; }
        }

        public uint PriceM
        {
            get { return priceM; }
        }
        public uint PriceG
        {
            get { return priceG == uint.MaxValue ? 0 : priceG; }
        }
        public uint PriceMbind
        {
            get { return priceMbind; }
        }

        /// <summary>
        /// Plain text of each field above zero followed by its localized currency name, in order M,
        /// bound M, G; empty when every field is zero.
        /// </summary>
        public string ToText()
        {
            string text = string.Empty;
            if (priceM > 0)
                text += priceM + SystemTips.GetTipsContent("Goods_Mcoin");
            if (priceMbind > 0)
                text += priceMbind + SystemTips.GetTipsContent("Goods_MbindCoin");
            if (priceG > 0)
                text += priceG + SystemTips.GetTipsContent("Goods_Gold");
            return text;
        }
        /// <summary>
        /// Writes the numbers into one label with blank space after each, then centres the matching
        /// coin sprite in that space. totalLength runs left to right: with M text 40 wide and a
        /// 30-wide gap, the M sprite sits at x + 55 and a following bound-M amount starts at 70.
        /// Sprites of zero amounts are hidden. The gap size uses the gold sprite's scale for all
        /// three coins, and every sprite takes the M sprite's z.
        /// </summary>
        public void ToText(UILabel label, UIFont font, UISprite mbSprite, UISprite mbbindSprte, UISprite glodSprite, float spriteScale = 1.5f)
        {
            Vector3 pos = label.transform.localPosition;
            pos.z = mbSprite.transform.localPosition.z;
            string text = string.Empty;
            float totalLength = 0;
            string blankText = string.Empty;
            float priceTxtLength = 0;
            float spriteLength = 0;
            if (priceM > 0)
            {
                ParseText(out blankText, out priceTxtLength, out spriteLength, priceM, label,glodSprite.transform.localScale.x * spriteScale);
                text += priceM.ToString() + blankText;
                totalLength += priceTxtLength + spriteLength;
                Vector3 lPos = pos;
                mbSprite.gameObject.SetActive(true);
                lPos.x += totalLength - spriteLength / 2;
                mbSprite.transform.localPosition = lPos;
            }
            else
            {
                mbSprite.gameObject.SetActive(false);
            }
            if (priceMbind > 0)
            {
                ParseText(out blankText, out priceTxtLength, out spriteLength, priceMbind, label, glodSprite.transform.localScale.x * spriteScale);
                text += priceMbind.ToString() + blankText;
                totalLength += priceTxtLength + spriteLength;
                Vector3 lPos = pos;
                mbbindSprte.gameObject.SetActive(true);
                lPos.x += totalLength - spriteLength / 2;
                mbbindSprte.transform.localPosition = lPos;
            }
            else
            {
                mbbindSprte.gameObject.SetActive(false);
            }
            if (PriceG > 0)
            {
                ParseText(out blankText, out priceTxtLength, out spriteLength, PriceG, label,glodSprite.transform.localScale.x * spriteScale);
                text += PriceG.ToString() + blankText;
                totalLength += priceTxtLength + spriteLength;
                Vector3 lPos = pos;
                glodSprite.gameObject.SetActive(true);
                lPos.x += totalLength - spriteLength / 2;
                glodSprite.transform.localPosition = lPos;
            }
            else
            {
                glodSprite.gameObject.SetActive(false);
            }
            label.text = text;           
        }
        //解析要拼接的文本和sprite所占的长度
        private void ParseText(out string blankTxt, out float priceTxtLength, out float spriteLength, float priceCoin, UILabel label,float spriteScale)
        {
            blankTxt = string.Empty;
            priceTxtLength = 0;
            spriteLength = 0;
            if (label == null || label.font == null)
            {
                Debug.LogError("CartUnit ParseText error, label or font or can not be null.");
                return;
            }
            if (priceCoin > 0)
            {
                float labelScale = label.transform.localScale.x;
                string blank = " ";
                priceTxtLength = label.font.CalculatePrintedSize(priceCoin.ToString(), label.supportEncoding, label.symbolStyle).x * labelScale;
                float countLength = 0;
                float length = spriteScale / labelScale;
                float blankLength = label.font.CalculatePrintedSize(blank, label.supportEncoding, label.symbolStyle).x;               
                while (true)
                {                    
                    countLength += blankLength;
                    if (countLength > length)
                        break;
                    blankTxt += blank;
                    spriteLength += blankLength * labelScale;
                }
            }
            else
            {
                Debug.LogWarning("CartUnit parseText warning,price coin can not be 0.");
            }
        }


        /// <summary>
        /// Shows the sum of the three fields as one M amount with its sprite right after the text,
        /// and returns the text instead of setting the label. With a zero sum, the sprite is left
        /// as it was and empty text is returned.
        /// </summary>
        public string ToTextOnlyM(UILabel label, UISprite mbSprite, float spriteScale = 1.5f)
        {
            float price = priceM + priceG + priceMbind;
            Vector3 pos = label.transform.localPosition;
            pos.z = mbSprite.transform.localPosition.z;
            string text = string.Empty;
            string blankText = string.Empty;
            float priceTxtLength = 0;
            float spriteLength = 0;
            if (price > 0f)
            {
                ParseText(out blankText, out priceTxtLength, out spriteLength, price, label, mbSprite.transform.localScale.x * spriteScale);
                text += price.ToString() + blankText;
                Vector3 lPos = pos;
                mbSprite.gameObject.SetActive(true);
                lPos.x += priceTxtLength + spriteLength / 2;
                mbSprite.transform.localPosition = lPos;
            }          
            return text;            
        }

        /// <summary>
        /// Adds field by field into a new object without the rebate flag; G goes through PriceG, so
        /// a zero-coupon marker adds 0.
        /// </summary>
        public static GoodsPrice operator +(GoodsPrice l, GoodsPrice r)
        {
            return new GoodsPrice(l.priceM + r.priceM, l.PriceG + r.PriceG, l.PriceMbind + r.PriceMbind);
        }
    }
    #endregion

    #region ConfigData
    private void ConfigNumbersLabel()
    {
        numbersLabel = MallUtil.GetNumsLabel(m_mallGoods);
    }

    #endregion
}
