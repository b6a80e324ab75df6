/*
 * Static shopping cart of mall goods keyed by goods id. Until MallGoodsData reports the goods as
 * loaded, Add, Remove and ContainsKey work on a list of pending ids, because no goods object can
 * be looked up yet. After loading, Add resolves each id through MallGoodsData.GetMallGoods. The
 * Data getter moves pending ids into the cart when it is read, while Count reads cartGoods
 * directly and so leaves out ids still pending.
 */
using System.Collections.Generic;

public class MallCartData
{
    //加入购物车的商品
    private static Dictionary<ushort, MallGood> cartGoods = new Dictionary<ushort, MallGood>();

    #region buffer
    //当商城数据还没有广播时，先缓存。等商城广播后再缓存数据
    private static List<ushort> tempIds = new List<ushort>();
    #endregion

    public static int Count
    {
        get
        {
            return cartGoods.Count;
        }
    }

    public static Dictionary<ushort, MallGood> Data
    {
        get
        {
            // tempIds is not emptied after this pass, so every read checks it again. An id that
            // GetMallGoods cannot resolve stays pending and is retried on the next read.
            if (MallGoodsData.IsGoodsLoaded == true && tempIds.Count > 0)
            {
                foreach (ushort id in tempIds)
                {
                    if (cartGoods.ContainsKey(id) == false)
                    {
                        Add(id);
                    }
                }
            }
            return cartGoods;
        }
    }

    public static void Clear()
    {
        cartGoods.Clear();
        tempIds.Clear();
    }

    public static void Prepare()
    {
        // Logs each item still in the cart, then clears everything anyway.
        if (cartGoods.Count > 0)
        {
            foreach (MallGood item in cartGoods.Values)
            {
                UnityEngine.Debug.Log("do not clear " + item.m_ItemInfo.m_strName + " in cartGoods");
            }
        }
        Clear();
    }

    public static bool ContainsKey(ushort id)
    {
        if (MallGoodsData.IsGoodsLoaded == false)
        {
            return tempIds.Contains(id);
        }
        else
        {
            return cartGoods.ContainsKey(id);
        }

    }

    public static void Add(ushort id)
    {
        if (MallGoodsData.IsGoodsLoaded == false)
        {
            if (tempIds.Contains(id) == false)
            {
                tempIds.Add(id);
            }
            return;
        }
        MallGood goods = MallGoodsData.GetMallGoods(id);
        if (goods != null)
        {
            // The indexer overwrites any existing entry. An id with no goods is silently ignored.
            cartGoods[id] = goods;
        }
    }

    public static void Remove(ushort id)
    {
        if (MallGoodsData.IsGoodsLoaded == false)
        {
            if (tempIds.Contains(id) == true)
            {
                tempIds.Remove(id);
            }
            return;
        }
        // Also drops the id from the pending list, or the next read of Data would put it back into
        // the cart.
        tempIds.Remove(id);
        if (cartGoods.ContainsKey(id))
        {
            cartGoods.Remove(id);
        }
    }

}
