/*
 * Keeps the main player's item store in step with server messages and with a local countdown.
 * Awake registers handlers for item refresh, column info and use failure. Update lowers m_nMatune
 * on the items in the columns from the cloth column up to index 2, in whole five-second steps. A
 * refreshed item goes through UpdateItem, which for the cloth column mirrors equipped pieces into
 * the worn-cloth column. UpdateBody then swaps or reverts the matching body part on the avatar.
 */
using UnityEngine;

public class MainPlayerItem : PlayerItem
{
    #region property
    private float m_fElapseTime = 0f;
    #endregion

    #region mono-behaviours
    void Awake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, new NetMsgProcessor(OnRefreshItem));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ItemColumn, new NetMsgProcessor(OnRefreshItemColumn));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UseItemFailed, new NetMsgProcessor(OnUseItemFailed));
    }

    void Update()
    {
        m_fElapseTime += Time.deltaTime;
        // Only whole five-second blocks are consumed and the remainder carries over. Example: an
        // elapsed time of 12.3 gives two blocks, so 10 is taken from each counter and 2.3 stays in
        // the accumulator.
        int countSeconds = (int)(m_fElapseTime / 5.0f);
        if (countSeconds > 0)
        {
            int realSeconds = 5 * countSeconds;
            m_fElapseTime -= realSeconds;

            for (Item_Column iColumn = Item_Column.ItemBagColumn_ClothCapsule; (int)iColumn < 3; ++iColumn)
            {
                CItemBase[] allItems = m_AllItem[(int)iColumn];
                foreach (CItemBase itemBase in allItems)
                {
                    if (itemBase == null)
                    {
                        continue;
                    }

                    // Negative values are left untouched, while non-negative ones count down and
                    // stop at zero.
                    if (itemBase.m_nMatune >= 0)
                    {
                        if (itemBase.m_nMatune > realSeconds)
                        {
                            itemBase.m_nMatune -= realSeconds;
                        }
                        else//包结束
                        {
                            itemBase.m_nMatune = 0;
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region network recieve
    void OnRefreshItem(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshItem rMsg = (GameMsg_S2C_RefreshItem)msg;
        Item_Column column = (Item_Column)rMsg.nColumn;

        // make sure the grid is valid
        PrepareGrid(column, rMsg.nIndex);

        if (IsGridValid(column, rMsg.nIndex))
        {
            if (rMsg.m_aItem != null && rMsg.m_aItem.m_nMatune > 0)
            {

                --rMsg.m_aItem.m_nMatune;  // VIP获得道具需要减去1秒
            }

            // The old item is read before UpdateItem overwrites the slot, so UpdateBody can
            // compare the old and new pieces.
            CItemBase oldItem = GetItemByPos(column, rMsg.nIndex);
            UpdateItem(column, rMsg.nIndex, rMsg.m_aItem);
            if (column == Item_Column.ItemBagColumn_ClothCapsule)
            {
                // These direct casts expect every item in the cloth column to be a CEquipItem or
                // null.
                UpdateBody((CEquipItem)oldItem, (CEquipItem)rMsg.m_aItem);
            }

            // change avatar in some special cases
            CEquipItem newEquipItem = rMsg.m_aItem as CEquipItem;

            if (newEquipItem != null && newEquipItem.IsEquiped)
            {
                // The broadcast carries the equipped item's type, and no registered listener is
                // required for it.
                Messenger<ushort>.Broadcast("ChangeCloth", rMsg.m_aItem.ItemInfo.m_nType, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }

    void OnRefreshItemColumn(GameMsgBase msg)
    {
        GameMsg_S2C_ItemColumn rMsg = (GameMsg_S2C_ItemColumn)msg;

        // Only a zero result for the badge column updates the badge slot count; every other column
        // is ignored.
        if (rMsg.nResult == 0 && rMsg.nColumn == (int)Item_Column.ItemBagColumn_Badge)
        {
            OwnerPlayer.RoleAttr.BadgeGridNum = (byte)rMsg.nTotalGridNum;
        }
    }

    void OnUseItemFailed(GameMsgBase msg)
    {
        GameMsg_S2C_UseItemFailed rMsg = (GameMsg_S2C_UseItemFailed)msg;
        // The error code becomes part of a tip key, for example ItemError_3.
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("ItemError_" + rMsg.m_nErrorCode.ToString()), null);
    }
    #endregion

    #region body
    void UpdateBody(CEquipItem oldEquip, CEquipItem newEquip)
    {
        // The old piece is reverted unless the new piece uses the same slot, because wearing or
        // reverting the new piece already replaced that slot.
        bool bRevertOld = true;

        if (newEquip != null)
        {
            ItemCloth_Type newEquipType = (ItemCloth_Type)newEquip.GetClothPos();

            if (newEquip.IsEquiped)
            {
                //wear the new one
                string strResPath = newEquip.ItemInfo.m_strIcon + ".clh";
                ItemCloth_Type[] excludeItems = newEquip.ItemInfo.ExcludeItems;
                OwnerPlayer.ReplaceBodyPartSync(newEquip.ItemInfo.m_nType, newEquipType, strResPath, excludeItems, false);
            }
            else if (GlobalFunc.InUnequipType(newEquipType))
            {
                OwnerPlayer.RevertBodyPartSync(newEquipType, false);
            }

            if (oldEquip != null && oldEquip.GetClothPos() == (int)newEquipType)
            {
                bRevertOld = false;
            }

        }


        if (bRevertOld && oldEquip != null && oldEquip.IsEquiped)
        {
            OwnerPlayer.RevertBodyPartSync((ItemCloth_Type)oldEquip.GetClothPos(), false); // revert the old
        }
    }
    #endregion

    #region interface
    public override void UpdateItem(Item_Column column, ushort grid, CItemBase itemBase)
    {
        if (column == Item_Column.ItemBagColumn_ClothCapsule)
        {
            //背包中装备的装备修改之后，穿戴中的装备一起被修改
            CEquipItem oldEquipItem = (CEquipItem)(m_AllItem[(int)(column)][(int)grid]);

            //先更新，无论装备还是商店
            base.UpdateItem(column, grid, itemBase);

            // The worn slot held by the old piece is cleared. Slot types outside the unequip set
            // then get the default piece back instead of staying empty.
            if (oldEquipItem != null && oldEquipItem.IsEquiped)
            {
                m_AllItem[(int)(Item_Column.ItemPlayerColumn_ClothCapsule)][oldEquipItem.GetClothPos()] = null;
                if (!GlobalFunc.InUnequipType((ItemCloth_Type)oldEquipItem.GetClothPos()))
                {
                    CEquipItem def = NewPlayer.MainPlayer.RoleItem.GetDefaultEquip((ItemCloth_Type)oldEquipItem.GetClothPos());
                    m_AllItem[(int)(Item_Column.ItemPlayerColumn_ClothCapsule)][oldEquipItem.GetClothPos()] = def;
                }
            }

            CEquipItem newEquipItem = itemBase as CEquipItem;

            if (newEquipItem != null && newEquipItem.IsEquiped)
            {
                // The newly equipped piece then takes its slot, overriding any default that was
                // just placed there when both pieces share a slot.
                m_AllItem[(int)(Item_Column.ItemPlayerColumn_ClothCapsule)][newEquipItem.GetClothPos()] = newEquipItem;
            }
        }
        else
        {
            base.UpdateItem(column, grid, itemBase);
        }
    }
    #endregion
}
