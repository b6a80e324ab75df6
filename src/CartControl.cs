/*
 * Shows the mall shopping cart and handles paying for it, presenting it and asking for it. On
 * show, it reads the MallCartParam from the window data. If mall goods are not loaded yet, it
 * requests them and builds the cart when the goods-result message arrives. Otherwise it copies
 * either the param's own goods or the shared MallCartData into shoppingCartGoods, skipping
 * precious items, then spawns one CartUnit per good and totals their prices. Paying compares the
 * player's three balances with the actual total and lets some currency shortfalls be covered by
 * others, after a confirmation. Server replies registered in Start close the window, clear
 * MallCartData and advance the process guide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CartControl : UIWnd
{
    /// <summary>
    /// Only Default and SaveCurrent change behaviour in this class: Default shows the present and
    /// ask-for buttons, and SaveCurrent takes its goods from the param and buys with mode 1.
    /// </summary>
    public enum CartType
    {
        Default = 0,
        SaveCurrent = 1,
        MyWish = 2,
        InfoCard = 3,
        Chat = 4,
        ItemBag = 5,
        HornMallCart = 6,
        Antique = 7,
        UnitCart = 8,
        CLOTH = 9,
        CartType_Lantern = 10,
        MALL_SCHOOL = 11,
        LuckyDraw = 12,
        DHZ_Diamond = 13,
        StudioCreate = 14,
        DecoCart = 15,
        CART_TYPE_PROPS = 16,
        CARD_TYPE = 17,
        FACTION = 18,
    }

    // 购物车里的商品数据
    private Dictionary<ushort, MallGood> shoppingCartGoods = new Dictionary<ushort, MallGood>();

    // 购物车里的商品
    private Dictionary<ushort, CartUnit> cartGoodsUnits = new Dictionary<ushort, CartUnit>();

    /// <summary>
    /// Used only to project the two guide markers into screen space while the pay step of the guide
    /// is active.
    /// </summary>
    [SerializeField]
    private Camera m_MainCamera = null;

    [SerializeField]
    private GameObject prefabCartGoods;

    [SerializeField]
    private UIDraggablePanel cartGoodsPanel;

    [SerializeField]
    private UISimpleGrid cartGrid;

    [SerializeField]
    private UILabel totalOrgPrice;

    [SerializeField]
    private UILabel totalActPrice;

    [SerializeField]
    private GoodsPresent presentCtl;
    [SerializeField]
    private GoodsPresent askForCtl;

    /// <summary>
    /// Both containers are shown only for Default carts when the iOS hide flag is off.
    /// </summary>
    [SerializeField]
    private GameObject presentAll = null;

    [SerializeField]
    private GameObject askForAll = null;

    // 这两个指示点用来计算引导的位置
    [SerializeField]
    private Transform m_PayGoodsTL;
    [SerializeField]
    private Transform m_PayGoodsBR;

    // 实际的钱数
    [SerializeField] private UISprite m_iconActualMB;
    [SerializeField] private UISprite m_iconActualMBbind;
    [SerializeField] private UISprite m_iconActualGlodCoin;

    // 门市价的钱数
    [SerializeField] private UISprite m_iconOriginalMB;
    [SerializeField] private UISprite m_iconOriginalMBbind;
    [SerializeField] private UISprite m_iconOriginalGlodCoin;

    /// <summary>
    /// Set on every rebuild; later read for button visibility and for the buy mode in OnBuyGoods.
    /// </summary>
    private CartType cartType;

    /// <summary>
    /// The origin total counts rebated goods at their origin price and the rest at their actual
    /// price, so it equals the actual total when nothing is rebated.
    /// </summary>
    private CartUnit.GoodsPrice totalOriginPrice;
    private CartUnit.GoodsPrice totalActualPrice;

    /// <summary>
    /// Kept so OnGetGoodsResult can build the cart from the same parameters once the goods data
    /// arrives.
    /// </summary>
    private MallCartParam cartParam;

    // 记录界面加载的图集资源以便关闭的时候释放
    private List<string> m_AtlasList = new List<string>();

    /// <summary>
    /// 初始化购物车数量和界面
    /// </summary>
    /// <param name="wndData"></param>
    public override void OnShowWnd(WndData wndData)
    {
        // The atlas list restarts on each show; closing empties it again after releasing.
        m_AtlasList.Clear();
        // An explicit cast, so ExData of any other type throws InvalidCastException.
        cartParam = (MallCartParam)wndData.ExData;

        // When data is missing, only a request is sent here; the cart is built later by
        // OnGetGoodsResult.
        if (!MallGoodsData.IsGoodsLoaded)
        {
            MallGoodsData.Request();
        }
        else
        {
            // Started on MainGame's behaviour, so the coroutine runs on that component rather than
            // on this window.
            MainGame.maingame.StartCoroutine(InitGoods(cartParam));
        }

        // 引导购物车结算商品
        if (MainLogic.ProcGuideStep == ProcGuide.Cart_ToPayGoods)
        {
            // The two marker corners are converted to screen points to frame the highlight
            // rectangle for the guide bubble.
            Vector3 _topLeftScreen = m_MainCamera.WorldToScreenPoint(m_PayGoodsTL.position);
            Vector3 _bottomRightScreen = m_MainCamera.WorldToScreenPoint(m_PayGoodsBR.position);
            string tips = SystemTips.GetTipsContent("ProcGuide_ToPayGoods");
            ProcGuideControl.ShowGuide(_topLeftScreen, _bottomRightScreen, BubblePos.TL, tips);
        }

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// 商品数据加载完成后初始化购物车
    /// </summary>
    /// <returns></returns>
    public IEnumerator InitGoods(MallCartParam cartData)
    {
        // Does nothing if goods data is still not loaded.
        if (!MallGoodsData.IsGoodsLoaded)
        {
            yield break;
        }

        // SaveCurrent carts list the goods carried in the param; every other type lists the shared
        // MallCartData.
        if (cartData.CartType == CartType.SaveCurrent)
        {
            IEnumerator itor = InitGoods(cartData.CartGoods, cartData.CartType);
            // The inner iterator is pumped by hand and yields null once per step, so any values it
            // yields are not passed on.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            IEnumerator itor = InitGoods(MallCartData.Data, cartData.CartType);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// 购物车初始化
    /// </summary>
    /// <param name="cartGoods"></param>
    /// <param name="ct"></param>
    /// <returns></returns>
    private IEnumerator InitGoods(Dictionary<ushort, MallGood> cartGoods, CartType ct)
    {
        // 由于涉及到异步资源加载，因此只需要拿一份数据的拷贝
        Dictionary<ushort, MallGood> dicGoods = new Dictionary<ushort, MallGood>(cartGoods);

        // The copy is taken before this Clear, so DeleteCartGoods can pass shoppingCartGoods
        // itself in as the source.
        shoppingCartGoods.Clear();

        bool bHasPrecious = false;
        foreach (KeyValuePair<ushort, MallGood> kvp in dicGoods)
        {
            // Precious goods are left out, and one tip is shown afterwards however many there
            // were.
            if (kvp.Value.IsPrecious)
            {
                bHasPrecious = true;
            }
            else
            {
                shoppingCartGoods.Add(kvp.Key, kvp.Value);
                // Names are appended on every rebuild, so after a deletion the same atlas can
                // appear more than once; ReleaseAllAtlas releases once per entry.
                m_AtlasList.Add(kvp.Value.m_ItemInfo.m_strAtlas);
            }
        }
        if (bHasPrecious)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Mall_CanNotAddPreciousGoodsInCart"));
        }

        cartType = ct;
        // Empties the unit map and the grid, so each rebuild starts from no units.
        Clear();

        // ios的赠送功能走不同的服务器，目前服务器没有提供，所以服务器直接控制关掉
        // 但是客户端这边还得控制一下
        if ((cartType == CartType.Default) && !StaticData.SysMgr.m_bHideForIos)
        {
            presentAll.SetActive(true);
            askForAll.SetActive(true);

        }
        else
        {
            presentAll.SetActive(false);
            askForAll.SetActive(false);
        }


        // Units are created one at a time, and each unit's Init finishes, one frame per step,
        // before the next prefab is instantiated.
        foreach (ushort goodsId in shoppingCartGoods.Keys)
        {
            GameObject goodsObj = (GameObject)Object.Instantiate(prefabCartGoods);
            cartGrid.AddItemToGrid(goodsObj);

            CartUnit unit = goodsObj.GetComponent<CartUnit>();
            cartGoodsUnits.Add(goodsId, unit);

            IEnumerator itor = unit.Init(shoppingCartGoods[goodsId]);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        // Totals are computed only after every unit has finished Init.
        Calculate();

        cartGoodsPanel.ResetPosition();
    }

    /// <summary>
    /// 删除购物车中的指定商品
    /// </summary>
    /// <param name="goodsId"></param>
    public void DeleteCartGoods(ushort goodsId)
    {
        // The indexer throws KeyNotFoundException if the id has no unit. The good is removed from
        // both the shared MallCartData and the local copy, then the list is rebuilt and totalled
        // again.
        Object.Destroy(cartGoodsUnits[goodsId].gameObject);
        cartGoodsUnits.Remove(goodsId);

        MallCartData.Remove(goodsId);
        shoppingCartGoods.Remove(goodsId);

        StartCoroutine(InitGoods(shoppingCartGoods, cartType));
    }

    /// <summary>
    /// 计算总价
    /// </summary>
    public void Calculate()
    {
        // Both totals start from new GoodsPrice values on each call. For example, a rebated unit
        // with origin 100 and actual 80 plus an unrebated unit at 50 give an origin total of 150
        // and an actual total of 130.
        totalOriginPrice = new CartUnit.GoodsPrice();
        totalActualPrice = new CartUnit.GoodsPrice();
        foreach (CartUnit item in cartGoodsUnits.Values)
        {
            if (item.OriginGoodsPrice.IsRebate)
            {
                totalOriginPrice = totalOriginPrice + item.OriginGoodsPrice;
            }
            else
            {
                totalOriginPrice = totalOriginPrice + item.ActualGoodsPrice;
            }

            totalActualPrice = totalActualPrice + item.ActualGoodsPrice;
        }

        totalOriginPrice.ToText(totalOrgPrice, totalOrgPrice.font, m_iconOriginalMB, m_iconOriginalMBbind, m_iconOriginalGlodCoin, 1.5f);
        totalActualPrice.ToText(totalActPrice, totalActPrice.font, m_iconActualMB, m_iconActualMBbind, m_iconActualGlodCoin, 1.5f);
    }

    /// <summary>
    /// Shared by the purchase, present and ask-for success paths to close the window.
    /// </summary>
    public void PayOffResult()
    {
        OnClickClose();
    }

    private void Start()
    {
        // Routes server replies for goods data, purchases, ask-for and present to the handlers
        // below.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, new NetMsgProcessor(OnGetGoodsResult));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, new NetMsgProcessor(OnBuyResult));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_ASKFORRESULT, new NetMsgProcessor(OnAskForResult));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_SENDRESULT, new NetMsgProcessor(OnSendResult));
    }

    private void Clear()
    {
        // Leaves shoppingCartGoods and the atlas list as they are; atlases are released separately
        // on close.
        cartGoodsUnits.Clear();

        cartGrid.DestoryItems();

        totalOriginPrice = new CartUnit.GoodsPrice();
        totalActualPrice = new CartUnit.GoodsPrice();
        totalActPrice.text = string.Empty;
        totalOrgPrice.text = string.Empty;
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    private void ReleaseAllAtlas()
    {
        foreach (string atlas in m_AtlasList)
        {
            UIAtlasLoader.ReleaseUIAtlas(atlas);
        }
        m_AtlasList.Clear();
    }

    /// 关闭界面
    private void OnClickClose()
    {
        // Units are destroyed before their atlases are released.
        Clear();        
        ReleaseAllAtlas();
        UIMgr.HideUI(UIFlag.UI_MallCart);
    }

    /// 索取
    private void OnClickAskFor()
    {
        // Gives the ask-for panel the filtered goods and the current actual total; the server
        // reply lands in OnAskForResult.
        askForCtl.Activate();
        StartCoroutine(askForCtl.InitGoods(shoppingCartGoods, totalActualPrice));
    }

    /// 赠送
    private void OnClickPresent()
    {
        // Gives the present panel the filtered goods and the actual total; the reply lands in
        // OnSendResult.
        presentCtl.Activate();
        StartCoroutine(presentCtl.InitGoods(shoppingCartGoods, totalActualPrice));
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Present_Avoid_Responsibility"));
    }

    /// 结算
    private void OnClickPay()
    {
        // 引导购物车结算商品
        if (MainLogic.ProcGuideStep == ProcGuide.Cart_ToPayGoods)
        {
            // During the guide the step advances and the purchase is sent at once, with no
            // empty-cart check and no confirmation.
            MainLogic.ProcGuideStep = ProcGuide.Cart_ToReturnRoom;
            MainLogic.ReportProcGuideStep();

            OnBuyGoods();
            return;
        }

        // Emptiness is judged by the created units, not by the goods map.
        if (cartGoodsUnits.Count == 0)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_EmptyCart"));
            return;
        }

        // PayOff runs only if the player confirms.
        TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_SurePaying"), PayOff);
    }

    private void PayOff()
    {
        // 检查支付是否可用
        uint self_MB = NewPlayer.MainPlayer.RoleAttr.Pt;
        uint self_MBbind = NewPlayer.MainPlayer.RoleAttr.PtBind;
        uint self_Glod = NewPlayer.MainPlayer.RoleAttr.Money;

        // Checks the player's Pt, PtBind and Money against the PriceM, PriceMbind and PriceG of
        // the actual total.
        uint total_MB = totalActualPrice.PriceM;
        uint total_MBbind = totalActualPrice.PriceMbind;
        uint total_Glod = totalActualPrice.PriceG;

        // The extra values start as the full totals and are replaced by the amount actually drawn
        // from each balance when a shortfall is covered by another currency.
        uint extraMB = total_MB;
        uint extraMBbind = total_MBbind;
        uint extraGlod = total_Glod;

        // 检测花费是否可用
        bool bValidPayType = false;
        // Unsigned subtraction wraps when the total exceeds the balance, and the cast to int turns
        // that into a negative shortfall. Example: balance 30 and total 50 give -20.
        int curMB = (int)(self_MB - total_MB);
        int curMBBind = (int)(self_MBbind - total_MBbind);
        int curGlod = (int)(self_Glod - total_Glod);

        // 通过与玩家的实际MG货币比较，确定Valid也即正数的方式
        if (curMB >= 0)
        {
            // M must cover its own total. A bind shortfall may draw on the M surplus, and a gold
            // shortfall on the bind surplus and then the M surplus. Surplus gold never covers the
            // other currencies.
            if (curMBBind >= 0)
            {
                if (curGlod >= 0)
                {
                    bValidPayType = true;
                }
                else if (curMB + curMBBind + curGlod >= 0)
                {
                    // 消耗金币作为补充
                    bValidPayType = true;
                    extraGlod = self_Glod;
                    if ((curMBBind + curGlod) >= 0)
                    {
                        // The bind surplus alone covers the gold shortfall. Example: bind total
                        // 10, gold total 30 and gold balance 10 give a bind spend of 10 + 30 - 10
                        // = 30.
                        extraMBbind = total_MBbind + total_Glod - self_Glod;
                    }
                    else
                    {
                        // Example: balances M 100, bind 20, gold 10 against totals 50, 10, 30.
                        // Gold is short by 20 and the bind surplus of 10 is not enough, so all 20
                        // bind is spent and M pays 50 + 20 - 10 = 60.
                        extraMBbind = self_MBbind;
                        extraMB = total_MB + (total_Glod - self_Glod) - (self_MBbind - total_MBbind);
                    }
                }
            }
            else if (curMB + curMBBind >= 0)
            {
                // Bind is short but the M surplus covers it: all bind is spent, and M pays its own
                // total plus the bind shortfall.
                if (curGlod >= 0)
                {
                    // 消耗M币作为补充
                    bValidPayType = true;
                    extraMBbind = self_MBbind;
                    extraMB = total_MB + (total_MBbind - self_MBbind);
                }
                else if (curMB + curMBBind + curGlod >= 0)
                {
                    // 消耗M币和金币一起作为补充
                    bValidPayType = true;
                    // Bind and gold are both short: all of both are spent, and M absorbs both
                    // shortfalls.
                    extraGlod = self_Glod;
                    extraMBbind = self_MBbind;
                    extraMB = total_MB + (total_MBbind - self_MBbind) + (total_Glod - self_Glod);
                }
            }
        }

        // Reached on any M shortfall, or when the combined shortfall exceeds the surplus allowed
        // to cover it.
        if (!bValidPayType)
        {
            // 金额不足以支付，提示玩家进行充值
            QueryWhetherNeedCharge();
        }
        else
        {
            // No currency is short, so the purchase is sent without a second prompt.
            if (curGlod >= 0 && curMBBind >= 0 && curMB >= 0)
            {
                OnBuyGoods();
            }
            else
            {
                // The breakdown lists only currencies with a nonzero spend.
                string tips = extraMB > 0 ? SystemTips.GetTipsContent("Goods_Pay_Show_MB", string.Empty, extraMB.ToString()) : string.Empty;
                tips += extraMBbind > 0 ? SystemTips.GetTipsContent("Goods_Pay_Show_MBbind", string.Empty, extraMBbind.ToString()) : string.Empty;
                tips += extraGlod > 0 ? SystemTips.GetTipsContent("Goods_Pay_Show_Glod", string.Empty, extraGlod.ToString()) : string.Empty;

                // The tip key depends on which currencies are short; confirming sends the
                // purchase.
                if (curGlod < 0 && curMBBind < 0)
                {
                    TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Pay_Extra_GlodMbind", string.Empty, tips), OnBuyGoods);
                }
                else if (curGlod < 0 && curMBBind >= 0)
                {
                    TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Pay_Extra_Glod", string.Empty, tips), OnBuyGoods);
                }
                else if (curGlod >= 0 && curMBBind < 0)
                {
                    TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Pay_Extra_Mbind", string.Empty, tips), OnBuyGoods);
                }
                else
                {
                    Debug.LogError("invalidate cart pay type." + curMB + "," + curMBBind + "," + curGlod);
                }
            }
        }
    }

    private void PaySuccess()
    {
        // Closes the window first, then empties the shared cart data.
        PayOffResult();

        MallCartData.Clear();

        // The guide moves to the dance step only when it is at the return step and a RoomScene is
        // current.
        if ((MainLogic.ProcGuideStep == ProcGuide.Cart_ToReturnRoom) && CSceneBehaviour.Current != null && CSceneBehaviour.Current.GetComponent<RoomScene>() != null)
        {
            MainLogic.ProcGuideStep = ProcGuide.Room_ToStartDance;
            MainLogic.ReportProcGuideStep();

            UIMgr.ShowUISync(UIFlag.UI_Room, null, UIFlag.UI_Mall);
        }
    }

    /// 发送购物请求
    private void OnBuyGoods()
    {
        // 批量购买的商品
        GoodsBill goodsbill = new GoodsBill();

        // 根据购物车商品来构造批量购买的商品
        foreach (MallGood item in shoppingCartGoods.Values)
        {
            // Only the filtered goods are billed, so skipped precious items are never bought here.
            goodsbill.Add(item);
        }

        // 要购买的是不是修改过的，是则是立即修改
        if (cartType == CartType.SaveCurrent)
        {
            MallUtil.OnBuy(goodsbill, 1);
        }
        else
        {
            MallUtil.OnBuy(goodsbill, 0);
        }
    }

    /// 响应获取商品请求，初始化商品列表
    private void OnGetGoodsResult(GameMsgBase msg)
    {
        // Runs each time goods data arrives and builds the cart from the param saved in OnShowWnd.
        StartCoroutine(InitGoods(cartParam));
    }

    /// 响应购买结果
    private void OnBuyResult(GameMsgBase msg)
    {
        GameMsg_S2C_MallMallBuyResult gmsmbr = (GameMsg_S2C_MallMallBuyResult)msg;
        // A result of 0 means success and 4 leads to the recharge query. Any other code shows the
        // server's return string, looked up as a tip key.
        if (gmsmbr.nResult == 0)
        {
            if (MainLogic.ProcGuideStep == ProcGuide.Cart_ToReturnRoom)
            {
                ProcGuideControl.HideGuide();
            }

            // PaySuccess is passed as the tip box callback rather than called directly.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Pay_OK"), PaySuccess);

            // Broadcast without requiring a registered listener.
            Messenger<ushort>.Broadcast("QuestFunction", (ushort)5, MessengerMode.DONT_REQUIRE_LISTENER);
        }
        else if (gmsmbr.nResult == 4)
        {
            //购买货币不足，提示玩家是否充值，充值后再购买。
            QueryWhetherNeedCharge();
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(gmsmbr.strReturn));
        }

    }

    /// 响应索取结果
    private void OnAskForResult(GameMsgBase msg)
    {
        // On success the panel is notified, the window closed and the shared cart cleared; the
        // server's string is shown in every case.
        GameMsg_S2C_MallMallAskForResult mamafr = (GameMsg_S2C_MallMallAskForResult)msg;
        if (mamafr.nResult == 0)
        {
            askForCtl.SendResult();
            PayOffResult();
            MallCartData.Clear();
        }

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(mamafr.strReturn));
    }

    /// 响应赠送结果
    private void OnSendResult(GameMsgBase msg)
    {
        // Same flow as OnAskForResult, but for the present panel.
        GameMsg_S2C_MallMallSendResult mamafr = (GameMsg_S2C_MallMallSendResult)msg;
        if (mamafr.nResult == 0)
        {
            presentCtl.SendResult();
            PayOffResult();
            MallCartData.Clear();
        }

        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(mamafr.strReturn));
    }

    /// 余额不足，询问玩家是否需要充值
    private void QueryWhetherNeedCharge()
    {
        string text1 = SystemTips.GetTipsContent("Goods_AskForCharge");
        string text2 = SystemTips.GetTipsContent("All_Recharge");
        // Yes, labelled with the recharge text, leads to AskForCharge; No has no callback.
        TipsBoxControl.ShowYesNoTipsBox(text1, text2, AskForCharge, null);
    }

    /// 提示需要充值
    private void AskForCharge()
    {
        // 暂时打开充值功能
        if (StaticData.SysMgr.m_OpenCharge)
        {
            // A recharge is requested only when the system flag allows it; otherwise a not-open
            // tip is shown.
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    /// <summary>
    /// 加载购物车
    /// </summary>
    public static void CallMallCart(CartType type, List<ushort> itemList)
    {
        // Prepare runs before the ids are added. The param carries only the type, so the window
        // reads whatever MallCartData holds unless the type is SaveCurrent.
        MallCartData.Prepare();
        foreach (ushort itemid in itemList)
        {
            MallCartData.Add(itemid);
        }

        MallCartParam _param = new MallCartParam();
        _param.CartType = type;

        UIMgr.ShowUISync(UIFlag.UI_MallCart, _param);
    }
}

/// <summary>
/// Window data for the cart; CartGoods is read only when CartType is SaveCurrent.
/// </summary>
public class MallCartParam
{
    private Dictionary<ushort, MallGood> cartGoods;
    public Dictionary<ushort, MallGood> CartGoods
    {
        get { return cartGoods; }
        set { cartGoods = value; }
    }

    private CartControl.CartType cartType;
    public CartControl.CartType CartType
    {
        get { return cartType; }
        set { cartType = value; }
    }


    private UIMallControl mallCtl;
    public UIMallControl UIMallCtl
    {
        get { return mallCtl; }
        set { mallCtl = value; }
    }
}
