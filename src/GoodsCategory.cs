/*
 * Groups goods types into the mall's browsing categories and tags a single good with its types.
 * Each category is a lazily built shared instance whose GoodsTypes lists the types it covers; All
 * combines the decoration, cloth and props types but not PRECIOUS. GetGoodsTypeList derives one
 * good's tags from its flags, pay type and item kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodsCategory
{
    private enum Category
    {
        ALL,DECS,
        CLOTHS,PROPS,
        PRECIOUS,
    }

    private static GoodsCategory all;
    private static GoodsCategory decs;
    private static GoodsCategory cloths;
    private static GoodsCategory props;
    private static GoodsCategory precious;

    private GoodsType[] goodsType;
    /// <summary>
    /// Private, so the five static getters create the only instances, and each builds its type
    /// array once.
    /// </summary>
    private GoodsCategory(Category category)
    {
        switch(category)
        {
            case Category.ALL:
                goodsType = new GoodsType[] {
                                GoodsType.HANDWING,GoodsType.BADGE,GoodsType.OTHER,
                                GoodsType.HAIRSTYLE,GoodsType.JACKET,GoodsType.TROUSERS,GoodsType.SHOES,
                                GoodsType.PROPS
                                };
                break;
            case Category.DECS:
                goodsType = new GoodsType[] {
                                GoodsType.HANDWING,GoodsType.BADGE,GoodsType.OTHER,
                                };
                break;
            case Category.CLOTHS:
                goodsType = new GoodsType[] {
                                 GoodsType.HAIRSTYLE,GoodsType.JACKET,GoodsType.TROUSERS,GoodsType.SHOES,
                                };
                break;
            case Category.PROPS:
                goodsType = new GoodsType[] {
                                GoodsType.PROPS,
                                };
                break;
            case Category.PRECIOUS:
                goodsType = new GoodsType[] {
                                GoodsType.PRECIOUS,
                                };
                break;
            default:
                Debug.LogError("Invalid category type.");
                break;
        }
        
    }
    /// <summary>
    /// Created on first access and reused afterwards, so every caller shares one instance and one
    /// array.
    /// </summary>
    public static GoodsCategory All
    {
        get   
        {
            if (all == null)
                all = new GoodsCategory(Category.ALL);
            return all;
        }
    }
    public static  GoodsCategory Decs
    {
        get
        {
            if (decs == null)
                decs = new GoodsCategory(Category.DECS);
            return decs;
        }
    }
    public static GoodsCategory Cloths
    {
        get
        {
            if (cloths == null)
                cloths = new GoodsCategory(Category.CLOTHS);
            return cloths;
        }
    }
    public static GoodsCategory Props
    {
        get
        {
            if (props == null)
                props = new GoodsCategory(Category.PROPS);
            return props;
        }
    }
    public static GoodsCategory Precious
    {
        get
        {
            if (precious == null)
                precious = new GoodsCategory(Category.PRECIOUS);
            return precious;
        }
    }

    /// <summary>
    /// Returns the internal array itself, so changes made through it affect every later caller.
    /// </summary>
    public GoodsType[] GoodsTypes
    {
        get { return goodsType; }
    }

    /// <summary>
    /// Builds tags in this order: a precious good gets only PRECIOUS; otherwise HOT and NEW when
    /// flagged, then at most one of REBATE or RECOMMEND, then at most one slot type from the item.
    /// Example: a hot MB good at discount 80 whose item is hair gives HOT, REBATE, HAIRSTYLE. A
    /// null good gives an empty list.
    /// </summary>
    public static List<GoodsType> GetGoodsTypeList(MallGood goods)
    {
        List<GoodsType> goodsTypeList = new List<GoodsType>();
        if (goods == null)
        {
            return goodsTypeList;
        }
        if (goods.IsPrecious)
        {
            goodsTypeList.Add(GoodsType.PRECIOUS);
            return goodsTypeList;
        }
        if (goods.m_nHot > 0)
        {
            goodsTypeList.Add(GoodsType.HOT);
        }
        if (goods.m_nIsNew > 0)
        {
            goodsTypeList.Add(GoodsType.NEW);
        }
        // REBATE needs MB pay and a discount under 100; RECOMMEND is checked only when that fails,
        // and needs gold-coin pay with a positive rush-buy value.
        if (goods.m_nPayType == (byte)Pay_Type.MB && goods.m_nDiscount < 100)
        {
            goodsTypeList.Add(GoodsType.REBATE);
        }
        else if (goods.m_nPayType == (byte)Pay_Type.GlodCoin && goods.m_nRushBuy > 0)
        {
            goodsTypeList.Add(GoodsType.RECOMMEND);
        }
        // The item checks run in a fixed order and the first match wins, so an item matching
        // several gets only the first type; an invalid good or an unmatched item adds no slot
        // type.
        if (goods.IsValid())
        {
            if (goods.m_ItemInfo.IsItemCloth_Type_Hair())
            {
                goodsTypeList.Add(GoodsType.HAIRSTYLE);
            }
            else if (goods.m_ItemInfo.IsItemCloth_Type_Body() || goods.m_ItemInfo.IsItemCloth_Type_Suit())
            {
                goodsTypeList.Add(GoodsType.JACKET);
            }
            else if (goods.m_ItemInfo.IsItemCloth_Type_Leg())
            {
                goodsTypeList.Add(GoodsType.TROUSERS); 
            }
            else if (goods.m_ItemInfo.IsItemCloth_Type_Feet())
            {
                goodsTypeList.Add(GoodsType.SHOES);
            }
            else if (goods.m_ItemInfo.IsItemCloth_Type_Wing() || goods.m_ItemInfo.IsItemCloth_Type_LeftHand() || goods.m_ItemInfo.IsItemCloth_Type_RightHand())
            {
                goodsTypeList.Add(GoodsType.HANDWING);
            }
            else if (goods.m_ItemInfo.IsBadge())
            {
                goodsTypeList.Add(GoodsType.BADGE);
            }
            else if (goods.m_ItemInfo.IsItemCloth_Type_Shoulders() || goods.m_ItemInfo.IsItemCloth_Type_Wrist() || goods.m_ItemInfo.IsItemCloth_Type_Face() || goods.m_ItemInfo.IsItemCapsule_Type_Cap() || goods.m_ItemInfo.IsItemCloth_Type_Facial_Content() || goods.m_ItemInfo.IsItemCloth_Type_Gloves() || goods.m_ItemInfo.IsItemCloth_Type_Hip() || goods.m_ItemInfo.IsItemCloth_Type_Skin() || goods.m_ItemInfo.IsItemCloth_Type_Socks())
            {
                goodsTypeList.Add(GoodsType.OTHER);
            }
            else if (goods.m_ItemInfo.IsExpandable())
            {
                goodsTypeList.Add(GoodsType.PROPS);
            }           
        }
        return goodsTypeList;
    }
}
