/*
 * Static mall goods catalog. Goods arrive either all at once (SerializeData calls Load) or in
 * numbered batches through LoadPart. Each good gets its item info from StaticData and a running
 * m_nSortedIndex that records arrival order. It is then indexed by id and under every goods type
 * that GoodsCategory assigns to it. IsGoodsLoaded turns true only after the full set or the last
 * batch arrives, and MallCartData checks it. Queries filter by gender and coin category and order
 * by sorted index; outside the All package type, new clothes and non-clothes come before older
 * clothes.
 */
using System.Collections.Generic;

public class MallGoodsData
{
    public static string m_strMallHelpContent = string.Empty;
    public static string m_strMallHelpTitle = string.Empty;

    private static bool m_bIsGoodsLoaded = false;
    //商城领域的当前id对应的数据存储
    private static XQHashtable m_XQGoodsMap;

    /// GOODS TYPE MAP ///
    //商品唯一Id以及唯一数据对应，其中数据中的m_nid的仅仅用来查询StaticData[Item]，与商城系统分开
    private static Dictionary<ushort, MallGood> s_dicMallGoods = new Dictionary<ushort, MallGood>();

    //goods分类存储
    private static Dictionary<GoodsType, List<MallGood>> s_dicDataByGoodsType = new Dictionary<GoodsType, List<MallGood>>();

    // 分批加载时的排序索引
    private static int m_SortedIndex = 1;

    public static bool IsGoodsLoaded
    {
        get
        {
            return m_bIsGoodsLoaded;
        }
    }

    public static void Request()
    {
        // Sends only while goods are not loaded, so a repeat call before the reply arrives sends
        // the request again. It then waits for MSG_S2C_MALL_GETGOODSRESULT.
        if (IsGoodsLoaded == false)
        {
            GameMsg_C2S_MallGoodsInfo GoodsUpdate = new GameMsg_C2S_MallGoodsInfo();
            GoodsUpdate.nGoodType = 0;
            MainLogic.SendMsg(GoodsUpdate);
            MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_MALL_GETGOODSRESULT });
        }
    }
    //加载商城的商品数据，并且解析成程序方便存储的数据
    public static void Load(XQHashtable goodsMap)
    {
        m_XQGoodsMap = goodsMap;//服务器传来的数据map

        // Add appends to the existing type lists, so without this clear a reload would list every
        // good twice. Numbering restarts at 1 and follows the hashtable's key order.
        Clear();

        // 加载 MallGoods
        int nSortedIndex = 1;
        foreach (ushort id in m_XQGoodsMap.Keys)
        {
            MallGood good = (MallGood)goodsMap[id];
            good.m_nSortedIndex = nSortedIndex;

            Add(good);
            nSortedIndex++;
        }

        m_bIsGoodsLoaded = true;
    }

    public static void LoadPart(GameMsg_S2C_AllMallGoodsInfo res)
    {
        // Batch 1 resets the catalog, the counter and the loaded flag, and later batches append.
        // With m_Total 3 the flag stays false after batches 1 and 2 and becomes true after batch
        // 3.
        if (res.m_CurrentIndex == 1)
        {
            DestroyData();
        }

        m_XQGoodsMap = res.aGoodMap;//服务器传来的数据map

        // 加载 MallGoods
        foreach (ushort id in m_XQGoodsMap.Keys)
        {
            MallGood good = (MallGood)res.aGoodMap[id];
            good.m_nSortedIndex = m_SortedIndex;

            Add(good);
            m_SortedIndex++;
        }
    
        // 所有数据到达的时候才认为商品已经加载完成
        if (res.m_CurrentIndex == res.m_Total)
        {
            m_bIsGoodsLoaded = true;
        }
    }

    //根据id得到商品
    public static MallGood GetMallGoods(ushort id)
    {
        MallGood good = null;
        s_dicMallGoods.TryGetValue(id, out good);
        return good;
    }

    /// 分类读取操作 ///
    //按类别载入数据
    private static List<MallGood> GetGoodsListByType(GoodsType type)
    {
        List<MallGood> list = null;
        s_dicDataByGoodsType.TryGetValue(type, out list);
        return list;
    }

    //获取货币类型分解之后的商城分返回列表数据
    private static List<MallGood> GetGoodsList(GoodsType type, GoodsCoinCategory coinType)
    {
        List<MallGood> list = GetGoodsListByType(type);
        if (list == null)
        {
            return new List<MallGood>();
        }
        // When the gender filter is None, the stored list is returned as it is, with coinType not
        // applied. A caller changing that list changes the catalog.
        if (MallGenderFilter.GenderFilter != Sex_Type.None)
        {
            List<MallGood> newlist = new List<MallGood>();
            foreach (MallGood good in list)
            {
                if (MallGenderFilter.IsCurrentSexGood(good.m_ItemInfo.m_SexNeed) == true && CheckGoodsCoinType(coinType, (Pay_Type)good.m_nPayType) == true)
                {
                    newlist.Add(good);
                }
            }
            return newlist;
        }
        return list;
    }

    private static bool CheckGoodsCoinType(GoodsCoinCategory coinType, Pay_Type payType)
    {
        // GlodCoin accepts GlodCoin and MBbindAndGlodCoinPencent, and MB accepts MB and MBbind.
        // Any other category is logged and matches nothing.
        if (coinType == GoodsCoinCategory.ALL)
        {
            return true;
        }
        if (coinType == GoodsCoinCategory.GlodCoin)
        {
            return payType == Pay_Type.GlodCoin || payType == Pay_Type.MBbindAndGlodCoinPencent;
        }
        if (coinType == GoodsCoinCategory.MB)
        {
            return payType == Pay_Type.MB || payType == Pay_Type.MBbind;
        }
        UnityEngine.Debug.LogError("MallGoodsData Invalide GoodsCoinType=" + coinType);
        return false;
    }
    //按照筛选的数组，得到最后存储好的数据
    public static List<MallGood> GetGoodsListByTypeArray(GoodsType[] types , GoodsCoinCategory coinType)
    {
        List<MallGood> list = new List<MallGood>();
        if (GlobalValue.s_PackageType == Package_Type.All)
        {
            foreach (GoodsType type in types)
            {
                // A good filed under several types is added once for each matching type in the
                // array, so it can appear more than once.
                list.AddRange(GetGoodsList(type, coinType));
            }
            list.Sort(Compare_SortGoods);
        }
        else
        {
            // Example: a new cloth with index 5, a non-cloth with index 2 and an old cloth with
            // index 1 give the first group [2, 5] followed by [1].
            List<MallGood> cloths = new List<MallGood>();
            List<MallGood> others = new List<MallGood>();
            foreach (GoodsType type in types)
            {
                foreach (MallGood good in GetGoodsList(type, coinType))
                {
                    if (good.m_ItemInfo.IsCloth())
                    {
                        if (good.m_ItemInfo.m_bIsNew)
                        {
                            cloths.Add(good);
                        }
                        else
                        {
                            others.Add(good);
                        }
                    }
                    else
                    {
                        cloths.Add(good);
                    }
                }
            }
            cloths.Sort(Compare_SortGoods);
            others.Sort(Compare_SortGoods);
            list.AddRange(cloths);
            list.AddRange(others);
        }
        return list;
    }
	//按名字筛选
    public static List<MallGood> GetGoodsListByGoodsName(string strName)
    {
        // Matches with string.Contains, which is ordinal and case-sensitive, and an empty name
        // matches every good. Coin type is not checked, and neither branch sorts, so order follows
        // dictionary enumeration.
        List<MallGood> list = new List<MallGood>();
        if (GlobalValue.s_PackageType == Package_Type.All)
        {
            foreach (MallGood item in s_dicMallGoods.Values)
            {
                if (MallGenderFilter.IsCurrentSexGood(item.m_ItemInfo.m_SexNeed) == true && item.m_ItemInfo.m_strName.Contains(strName))
                {
                    list.Add(item);
                }
            }
        }
        else
        {
            List<MallGood> cloths = new List<MallGood>();
            List<MallGood> others = new List<MallGood>();
            foreach (MallGood good in s_dicMallGoods.Values)
            {
                if (MallGenderFilter.IsCurrentSexGood(good.m_ItemInfo.m_SexNeed) == true && good.m_ItemInfo.m_strName.Contains(strName))
                {
                    if (good.m_ItemInfo.IsCloth())
                    {
                        if (good.m_ItemInfo.m_bIsNew)
                        {
                            cloths.Add(good);
                        }
                        else
                        {
                            others.Add(good);
                        }
                    }
                    else
                    {
                        cloths.Add(good);
                    }
                }
            }
            list.AddRange(cloths);
            list.AddRange(others);
        }
        return list;
    }

    private static bool LoadItemInfo(MallGood goods)
    {
        // Goods whose item id is not in StaticData are logged and left out of the catalog by Add.
        CItemInfo info = StaticData.ItemDataMgr.GetByID(goods.m_nType);
        if (info != null)
        {
            goods.m_ItemInfo = info;
            return true;
        }
        UnityEngine.Debug.LogError("Cannot load item info by id." + goods.m_nType);
        return false;
    }

    private static void Add(MallGood goods)
    {
        if (LoadItemInfo(goods) == false)
        {
            return;
        }
        // The first good seen for an id is kept here, but the type lists below still receive every
        // good added.
        if (!s_dicMallGoods.ContainsKey(goods.m_nType))
        {
            s_dicMallGoods.Add(goods.m_nType, goods);
        }
        /// add to goods type list and select type list
        List<GoodsType> goodsTypeList = GoodsCategory.GetGoodsTypeList(goods);
        foreach (GoodsType type in goodsTypeList)
        {
            List<MallGood> gl = GetGoodsListByType(type);
            if (gl == null)
            {   
                //如果该记录不存在，新建该类型
                gl = new List<MallGood>();
                s_dicDataByGoodsType[type] = gl;
            }
            gl.Add(goods);
        }
    }

    private static void Clear()
    {
        s_dicMallGoods.Clear();
        // Each type list is emptied before the map is dropped, which also empties any list
        // GetGoodsList handed out earlier.
        foreach (List<MallGood> gl in s_dicDataByGoodsType.Values)
        {
            gl.Clear();
        }
        s_dicDataByGoodsType.Clear();
    }

    public static void SerializeData(NetReadBuffer DataIn)
    {
        XQHashtable goodsMap = new XQHashtable();
        if (DataIn != null)
        {
            // Reads count goods and skips any whose id is 0. Load still runs with a null buffer,
            // which leaves an empty catalog marked as loaded.
            ushort count = DataIn.GetUShort();
            if (count > 0)
            {
                for (ushort i = count; i > 0; i--)
                {
                    MallGood goods = new MallGood();
                    if (goods != null)
                    {
                        goods.doDecode(DataIn);
                        if (goods.m_nType > 0)
                        {
                            goodsMap.Add(goods.m_nType, goods);
                        }
                    }
                }
            }
        }

        Load(goodsMap);
    }

    public static void DestroyData()
    {
        // Resets the loaded flag, the catalog and the batch counter, so the next LoadPart or Load
        // starts numbering again at 1.
        m_bIsGoodsLoaded = false;
        Clear();
        m_SortedIndex = 1;
    }

    private static int Compare_SortGoods(MallGood x, MallGood y)
    {
        // Ascending by m_nSortedIndex, which is arrival order.
        return x.m_nSortedIndex.CompareTo(y.m_nSortedIndex);
    }
}
