/*
 * Manages dressing-room try-ons in the mall, keeping one fitting record per player and applying
 * try-on and take-off requests to that player's model. BeginFitting selects or creates the
 * player's record. The current-player properties and every try-on method then work through that
 * record. Each TryOn or TryOff coroutine first writes the new item into the fitting map or badge
 * list. It then drives the player's asynchronous load or unload step by step, so the stored state
 * is already updated while the model catches up. The Revert methods reset the record's data and
 * restore the player's body and effects. GetNeedBuyList and GetHotCommendData read the current
 * record to feed purchase and recommendation UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MallFitting
{
    /// <summary>
    /// The record that CurrentPlayer, CurrentFittingCloths and CurrentFittingBadges read. It stays
    /// null until the first BeginFitting call.
    /// </summary>
    private FittingData m_CurFitting = null;
    /// <summary>
    /// Holds one fitting record per player. An entry lives from its first BeginFitting until
    /// EndFitting removes it, so a player's try-ons carry over between BeginFitting calls.
    /// </summary>
    private Dictionary<NewPlayer, FittingData> m_AllFitting = new Dictionary<NewPlayer, FittingData>();

    /// <summary>
    /// This property and the two after it read through m_CurFitting without a null check, so they
    /// throw until BeginFitting has run. Call IsValid first when that is unsure.
    /// </summary>
    public NewPlayer CurrentPlayer
    {
        get
        {
            return m_CurFitting.GetPlayer();
        }
    }

    public Dictionary<ItemCloth_Type, ushort> CurrentFittingCloths
    {
        get
        {
            return m_CurFitting.GetFittingCloths();
        }
    }

    public List<ushort> CurrentFittingBadges
    {
        get
        {
            return m_CurFitting.GetFittingBadges();
        }
    }

    /// <summary>
    /// 检查试穿数据的有效性
    /// </summary>
    /// <returns></returns>
    public bool IsValid()
    {
        // IsValid only reports whether some record has been selected. It does not check the
        // record's contents.
        if(null == m_CurFitting)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 开始试装
    /// </summary>
    /// <param name="ownerPlayer"></param>
    public void BeginFitting(NewPlayer ownerPlayer)
    {
        // The record is created on the first call for a player and reused on later calls, so
        // returning to a player keeps their earlier try-ons.
        if(!m_AllFitting.ContainsKey(ownerPlayer))
        {
            FittingData newFitting = new FittingData(ownerPlayer);
            m_AllFitting.Add(ownerPlayer, newFitting);
        }
        
        // Makes the player's record current even when it already existed.
        m_CurFitting = m_AllFitting[ownerPlayer];
    }

    /// <summary>
    /// 结束试装
    /// </summary>
    /// <param name="ownerPlayer"></param>
    public void EndFitting(NewPlayer ownerPlayer)
    {
        // Removes only the stored record and logs a warning when there is none. ownerPlayer must
        // be non-null, because the warning reads its name.
        if(m_AllFitting.ContainsKey(ownerPlayer))
        {
            m_AllFitting.Remove(ownerPlayer);
        }
        else
        {
            Debug.LogWarning("The fitting data of " + ownerPlayer.name + " do not exist.");
        }
    }

    /// <summary>
    /// 清除无效试装服饰
    /// </summary>
    public void ClothInvalid()
    {
    }

    /// <summary>
    /// 获取空闲的徽章位置
    /// </summary>
    /// <returns></returns>
    public int GetIdleBadgePos()
    {
        // Always returns slot 0, so TryOnBadge replaces whatever badge sits in the first slot.
        return 0;
    }

    /// <summary>
    /// 判断徽章位置是否有效
    /// </summary>
    /// <param name="nBadgePos"></param>
    /// <returns></returns>
    public bool IsValidBadgePos(int nBadgePos)
    {
        // Valid positions run from 0 to Count - 1. For example, with 3 badge slots, 0 through 2
        // pass and 3 fails. An empty badge list makes every position invalid.
        return (nBadgePos >= 0 && nBadgePos < CurrentFittingBadges.Count);
    }

    /// <summary>
    /// 试穿身体部位
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="partType"></param>
    /// <param name="partResName"></param>
    /// <param name="arExcludeType"></param>
    /// <returns></returns>
    public IEnumerator TryOnCloth(ushort itemType, ItemCloth_Type partType, string partResName, ItemCloth_Type[] arExcludeType)
    {
        // The method does nothing for item type 0 or for an item already fitted in that slot.
        // CurrentFittingCloths must hold a key for partType, or the dictionary indexer throws
        // KeyNotFoundException.
        if (itemType > 0
            && (itemType != CurrentFittingCloths[partType]))
        {
            CurrentFittingCloths[partType] = itemType;//在界面消息响应前，此处提前存储

            //穿上的是身体衣服，且当前有整装；则把整装脱掉，并穿上与将要穿上衣服对应的另一个衣服
            if (partType == ItemCloth_Type.ItemCloth_Type_Body
                || partType == ItemCloth_Type.ItemCloth_Type_Leg)
            {
                // A suit excludes separate body and leg pieces. Suppose suit 500 is fitted and
                // body 101 is tried on. Then the suit slot becomes 0, body becomes 101, and leg
                // falls back to the type of the player's equipped leg item, or 0 if there is none.
                ushort usSuitID = CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Suit];
                if (usSuitID > 0)
                {
                    CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Suit] = 0;

                    if (partType == ItemCloth_Type.ItemCloth_Type_Body)
                    {
                        //在原来的衣服基础上，换上新的衣服，把整装脱下
                        ushort usLegID = 0;
                        if (null != CurrentPlayer.RoleItem)
                        {
                            CEquipItem legItem = CurrentPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Leg);
                            if (null != legItem)
                            {
                                usLegID = legItem.ItemInfo.m_nType;
                            }
                        }
                        // Leg is 0 when the player has no RoleItem or no related leg equipment.
                        CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Leg] = usLegID;
                    }
                    else
                    {
                        ushort usBodyID = 0;
                        if (null != CurrentPlayer.RoleItem)
                        {
                            CEquipItem bodyItem = CurrentPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body);
                            if (null != bodyItem)
                            {
                                usBodyID = bodyItem.ItemInfo.m_nType;
                            }
                        }
                        CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Body] = usBodyID;
                    }
                }
            }
            else if (partType == ItemCloth_Type.ItemCloth_Type_Suit)
            {
                // Trying on a suit clears both separate slots, keeping the suit and body/leg
                // mutually exclusive in the map.
                CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Body] = 0;
                CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Leg] = 0;
            }

            // The resource name gets ".clh" appended here, so callers pass it without an
            // extension.
            IEnumerator itor = CurrentPlayer.LoadBodyPartAsync(itemType, partType, partResName + ".clh", arExcludeType, true);
            // The inner loader is stepped by hand, yielding null on each step. Values it yields
            // are not passed on, so under Unity each of its steps lasts one frame.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// 试戴徽章
    /// </summary>
    /// <param name="itemType"></param>
    /// <returns></returns>
    public IEnumerator TryOnBadge(ushort itemType)
    {
        int badgePos = GetIdleBadgePos();
        if (itemType > 0
            && IsValidBadgePos(badgePos)
            && (CurrentFittingBadges[badgePos] != itemType))
        {
            // Holds, by gene ID, the effects of the badge being replaced. Each one still present
            // after the new badge is processed gets unloaded.
            Dictionary<ushort, GeneInfo> delGeneMap = new Dictionary<ushort, GeneInfo>();
            if (CurrentFittingBadges[badgePos] > 0)
            {
                CItemInfo fittingInfo = StaticData.ItemDataMgr.GetByID(CurrentFittingBadges[badgePos]);
                if (fittingInfo != null)
                {
                    foreach (DictionaryEntry de in fittingInfo.m_aGeneMap)
                    {
                        GeneInfo geneInfo = (GeneInfo)de.Value;
                        // Gene IDs are deduplicated, so a gene listed twice in the old badge is
                        // unloaded only once.
                        if (!delGeneMap.ContainsKey(geneInfo.m_nGeneID))
                        {
                            delGeneMap.Add(geneInfo.m_nGeneID, geneInfo);
                        }
                    }
                }
            }

            CurrentFittingBadges[badgePos] = itemType;//在界面消息响应前，此处提前存储
            //展示loading界面
            LoadingControl.ShowLoading(true);

            // If the new item has no gene entries, nothing is loaded, but the old badge's genes
            // are still unloaded below.
            CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(itemType);
            if (itemInfo != null && itemInfo.m_aGeneMap.Count > 0)
            {
                foreach (DictionaryEntry de in itemInfo.m_aGeneMap)
                {
                    GeneInfo geneInfo = (GeneInfo)de.Value;
                    // A gene shared by the old and new badges is dropped from the unload set, so
                    // it is reloaded but not unloaded afterwards. For example, old genes {1,2} and
                    // new genes {2,3} load 2 and 3, then unload only 1.
                    if (delGeneMap.ContainsKey(geneInfo.m_nGeneID))
                    {
                        delGeneMap.Remove(geneInfo.m_nGeneID);
                    }

                    IEnumerator itor = CurrentPlayer.LoadEffectPartAsync(geneInfo.m_nGeneID, geneInfo.m_nParam1, geneInfo.m_nParam2, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            // This runs after all loads, so the loading screen stays up until the leftover old
            // effects are gone.
            foreach (KeyValuePair<ushort, GeneInfo> kvp in delGeneMap)
            {
                IEnumerator itor = CurrentPlayer.UnloadEffectPartAsync(kvp.Value.m_nGeneID, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            //关闭loading界面
            LoadingControl.ShowLoading(false);
        }
    }

    /// <summary>
    /// 脱下身体部位
    /// </summary>
    /// <param name="partType"></param>
    /// <returns></returns>
    public IEnumerator TryOffCloth(ushort itemType, ItemCloth_Type partType)
    {
        // Takes the item off only when that exact item is in the slot. A mismatched or zero type
        // leaves everything unchanged.
        if (itemType > 0
            && (CurrentFittingCloths[partType] == itemType))
        {
            CurrentFittingCloths[partType] = 0;//在界面消息响应前，此处提前存储

            //脱掉的是整装，则把身体部位还原为装备的身体部位
            if(partType == ItemCloth_Type.ItemCloth_Type_Suit)
            {
                // Taking off a suit puts back the player's equipped body and leg types, or 0 for
                // each missing one, so the map matches what the model will show.
                ushort usBodyID = 0;
                if (null != CurrentPlayer.RoleItem)
                {
                    CEquipItem bodyItem = CurrentPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body);
                    if (null != bodyItem)
                    {
                        usBodyID = bodyItem.ItemInfo.m_nType;
                    }
                }
                CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Body] = usBodyID;

                ushort usLegID = 0;
                if (null != CurrentPlayer.RoleItem)
                {
                    CEquipItem legItem = CurrentPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Leg);
                    if (null != legItem)
                    {
                        usLegID = legItem.ItemInfo.m_nType;
                    }
                }
                CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Leg] = usLegID;
            }

            // The slot's model part is unloaded after the map has been updated.
            IEnumerator itor = CurrentPlayer.UnloadBodyPartAsync(partType, false, true);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// 脱下徽章
    /// </summary>
    /// <param name="badgePos"></param>
    /// <returns></returns>
    public IEnumerator TryOffBadge(int badgePos)
    {
        // A valid position holding 0 is treated as empty and skipped.
        if (IsValidBadgePos(badgePos)
            && (CurrentFittingBadges[badgePos] > 0))
        {
            ushort itemType = CurrentFittingBadges[badgePos];
            CurrentFittingBadges[badgePos] = 0;//在界面消息响应前，此处提前存储

            CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(itemType);
            // The loading screen is shown only when the badge has gene effects to unload. The slot
            // is cleared either way.
            if (itemInfo != null
                && itemInfo.m_aGeneMap.Count > 0)
            {
                //展示loading界面
                LoadingControl.ShowLoading(true);
                foreach (DictionaryEntry de in itemInfo.m_aGeneMap)
                {
                    GeneInfo geneInfo = (GeneInfo)de.Value;
                    IEnumerator itor = CurrentPlayer.UnloadEffectPartAsync(geneInfo.m_nGeneID, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }

                //关闭loading界面
                LoadingControl.ShowLoading(false);
            }
        }
    }

    /// <summary>
    /// 还原某个角色的试装
    /// </summary>
    public IEnumerator Revert(NewPlayer ownerPlayer, bool bShowLoading)
    {
        // Players without a record are ignored, including any that EndFitting has removed.
        if(m_AllFitting.ContainsKey(ownerPlayer))
        {
            if (bShowLoading)
            {
                //展示loading界面
                LoadingControl.ShowLoading(true);
            }

            FittingData fittingData = m_AllFitting[ownerPlayer];
            // The record's data is reset first. The body is then reverted before the effects.
            fittingData.InitData();
            IEnumerator itor = fittingData.GetPlayer().RevertBodyAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = fittingData.GetPlayer().RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            if (bShowLoading)
            {
                //关闭loading界面
                LoadingControl.ShowLoading(false);
            }
        }
    }

    /// <summary>
    /// 还原当前角色的试装，播放动作
    /// </summary>
    public IEnumerator RevertCurrentPlayer(bool bShowLoading)
    {
        // m_CurFitting is checked first because CurrentPlayer would throw on a null record.
        if(   m_CurFitting != null
            &&m_AllFitting.ContainsKey(CurrentPlayer))
        {
            if (bShowLoading)
            {
                //展示loading界面
                LoadingControl.ShowLoading(true);
            }

            FittingData fittingData = m_AllFitting[CurrentPlayer];
            fittingData.InitData();
            // This uses ReverBodyToNormalImageAsync, where Revert uses RevertBodyAsync. The effect
            // revert is the same in both.
            IEnumerator itor = fittingData.GetPlayer().ReverBodyToNormalImageAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = fittingData.GetPlayer().RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            if (bShowLoading)
            {
                //关闭loading界面
                LoadingControl.ShowLoading(false);
            }
        }
    }

    /// <summary>
    /// 还原所有角色的试装
    /// </summary>
    public IEnumerator RevertAll()
    {
        //展示loading界面
        LoadingControl.ShowLoading(true);
        // Each player is reverted with bShowLoading false, so a single loading screen covers the
        // whole pass. EndFitting must not run while this loop is in progress, because changing the
        // dictionary during enumeration makes the enumerator throw.
        foreach (NewPlayer ownerPlayer in m_AllFitting.Keys)
        {
            IEnumerator itor = Revert(ownerPlayer, false);
            while(itor.MoveNext())
            {
                yield return null;
            }
        }

        //关闭loading界面
        LoadingControl.ShowLoading(false);
    }

    /// <summary>
    /// 当前试装是否为指定装备
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <returns></returns>
    public bool IsCurrentFittingEquip(CItemInfo itemInfo)
    {
        if (itemInfo == null)
        {
            return false;
        }

        // The cloth position is read for every item, but only the cloth branch uses it.
        ItemCloth_Type itemClothType = (ItemCloth_Type)itemInfo.GetClothPos();
        ushort usItemType = itemInfo.m_nType;
        // Dispatches on item kind. Items that are neither cloth nor badge are logged and reported
        // as not fitted.
        if (itemInfo.IsCloth())
        {
            return IsCurrentFittingCloth(itemClothType, usItemType);
        }
        else if (itemInfo.IsBadge())
        {
            return IsCurrentFittingBadge(usItemType);
        }
        else
        {
            Debug.Log("The equip item is invalid. Item type = " + usItemType + "; Cloth type = " + itemClothType);
            return false;
        }
    }

    /// <summary>
    /// 当前试装的是否为该套装
    /// </summary>
    /// <param name="itemClothType"></param>
    /// <param name="usItemType"></param>
    /// <returns></returns>
    public bool IsCurrentFittingCloth(ItemCloth_Type itemClothType, ushort usItemType)
    {
        // Throws KeyNotFoundException when the fitting map has no entry for itemClothType.
        return usItemType == CurrentFittingCloths[itemClothType];
    }

    /// <summary>
    /// 当前是否正在试戴该徽章
    /// </summary>
    /// <param name="usItemType"></param>
    /// <returns></returns>
    public bool IsCurrentFittingBadge(ushort usItemType)
    {
        // Matches any slot. Passing 0 returns true whenever some slot is empty.
        foreach (ushort usBadgeID in CurrentFittingBadges)
        {
            if (usItemType == usBadgeID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 当前角色是否已经穿戴了该装备
    /// </summary>
    /// <param name="itemClothType"></param>
    /// <param name="usItemType"></param>
    /// <returns></returns>
    public bool CurrentPlayerHasCurrentEquip(ItemCloth_Type itemClothType, ushort usItemType)
    {
        // Compares against the equipped item from GetCurrentEquip. The cloth try-on methods look
        // up equipment with GetRelatedEquip instead.
        if (null == CurrentPlayer.RoleItem)
        {
            return false;
        }

        CEquipItem currentItem = CurrentPlayer.RoleItem.GetCurrentEquip(itemClothType);
        if (null == currentItem)
        {
            return false;//没有指定套装
        }

        return usItemType == currentItem.m_ItemInfo.m_nType;
    }

    /// <summary>
    /// 获取当前试装套装中，角色身上不存在的套装的ID列表
    /// </summary>
    /// <returns></returns>
    public List<ushort> GetNeedBuyList()
    {
        // Collects fitted item types the player does not already own, for a purchase prompt. For
        // example, body 101 fitted and equipped in that slot is left out, while leg 202 fitted but
        // not equipped is listed.
        List<ushort> needBuyItemIndex = new List<ushort>();

        bool bIsNeedBuy = true;
        ushort usItemType = 0;

        //套装
        foreach (KeyValuePair<ItemCloth_Type, ushort> kvp in CurrentFittingCloths)
        {
            usItemType = kvp.Value;
            // The values are ushort, so this test only skips 0, meaning an empty slot.
            if (usItemType <= 0)
            {
                continue;
            }

            // Items that are not sold in the mall, or are precious, are never listed.
            MallGood mallGood = MallGoodsData.GetMallGoods(usItemType);
            if (mallGood == null)
            {
                continue;
            }

            //统一屏蔽珍稀物品
            if (mallGood.IsPrecious)
            {
                continue;
            }

            bIsNeedBuy = true;
            // A cloth counts as owned only when the player's current equipment in that same slot
            // has the same type.
            if (CurrentPlayerHasCurrentEquip(kvp.Key, usItemType))
            {
                bIsNeedBuy = false;
            }

            if (bIsNeedBuy)
            {
                needBuyItemIndex.Add(usItemType);
            }
        }

        //徽章
        for (ushort i = 0; i < CurrentFittingBadges.Count; ++i)
        {
            // The badge loop applies the same filters, but ownership is checked by searching the
            // player's badge column rather than equipment slots.
            usItemType = CurrentFittingBadges[i];
            if (usItemType <= 0)
            {
                continue;
            }

            MallGood mallGood = MallGoodsData.GetMallGoods(usItemType);
            if (mallGood == null)
            {
                continue;
            }

            //统一屏蔽珍稀物品
            if (mallGood.IsPrecious)
            {
                continue;
            }

            bIsNeedBuy = true;

            CItemBase item = null;
            if (CurrentPlayer.RoleItem != null)
            {
                item = CurrentPlayer.RoleItem.GetItemByType(Item_Column.ItemPlayerColumn_Badge, usItemType);//老徽章存储在背包中
            }

            // The type comparison guards against GetItemByType returning an item of another type.
            if (item != null && usItemType == item.m_ItemInfo.m_nType)//判断是否有老徽章
            {
                bIsNeedBuy = false;
            }

            if (bIsNeedBuy)
            {
                needBuyItemIndex.Add(usItemType);
            }
        }

        return needBuyItemIndex;
    }

    public CHotCommend GetHotCommendData()
    {
        // Returns null when BeginFitting has never selected a record.
        if (!IsValid())
        {
            return null;
        }

        // Recommendations are chosen by the current player's sex.
        Sex_Type sexType = CurrentPlayer.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        // The index is passed by ref, so GetNextHotCommend can update the position stored in the
        // current player's own fitting record.
        return CMallCommendData.GetNextHotCommend(sexType, ref m_CurFitting.m_uiHotCommendIndex);
    }
}
