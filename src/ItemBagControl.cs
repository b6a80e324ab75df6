/*
 * Runs the item bag window. Showing it locks the main player's movement, creates a role camera and
 * tells the room or amusement context, then a coroutine fills the coin labels, item grid, try-on
 * fitting and badge slots. Network handlers registered in Start keep the labels, grid, badges and
 * cooldown views current. Clicking grid items tries clothes on or off in ItemBagFitting or sends
 * use and extend requests. Save compares fitted clothes against current equipment and sends only
 * the differences. Hiding or returning reverts unsaved fitting once and restores movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemBagControl : UIWnd {
    // 摄像机
    [SerializeField]
    private Camera m_MainCamera = null;

    [SerializeField]
    private Transform m_PlayerTL = null;
    [SerializeField]
    private Transform m_PlayerBR = null;

    [SerializeField]
    private ItemBagGrid m_ItemBagGrid = null;

    [SerializeField]
    private ItemBagBadge[] m_ItemBagBadge = null;

    [SerializeField]
    private UILabel m_MCoinLabel = null;

    [SerializeField]
    private UILabel m_GCoinLabel = null;

    [SerializeField]
    private UILabel m_MBindLabel = null;

    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl = null;

    [SerializeField]
    private GameObject m_SaveEffect = null;

    [SerializeField]
    private ItemBag_ClothGroup m_ClothGrop = null;

    /// <summary>
    /// Holds the items being tried on, keyed by cloth type. InitItemBag binds it to the owner and
    /// this window through PrepareFitting, so it must not be used before the window has been shown.
    /// </summary>
    ItemBagFitting m_ItemBagFitting = new ItemBagFitting();
    public ItemBagFitting Fitting {
        get { return m_ItemBagFitting; }
    }

    /// <summary>
    /// Reassigned from NewPlayer.MainPlayer on every OnShowWnd; all handlers below read the player
    /// through this field.
    /// </summary>
    private NewPlayer m_OwnerPlayer = null;

    /// <summary>
    /// Seconds accumulated since the last save-effect check; Update resets it to 0 once it reaches
    /// 0.5.
    /// </summary>
    float m_fIntervalSaveEffect = 0;

    /// <summary>
    /// Only assigned when ExData is not null, otherwise it keeps the previous show's value;
    /// ExitItemBag uses it to pick the window to go back to.
    /// </summary>
    private UIFlag m_FromWhere;

    /// <summary>
    /// ExitItemBag sets this after it has reverted the fitting, and OnShowWnd clears it. OnHideWnd
    /// reverts only while it is false, so leaving through Return does not revert twice.
    /// </summary>
    private bool m_bHasRevert = false;

    PlayerMoveType m_LastPlayerMoveType; // 玩家状态

    void Start() {
        // Handlers are registered once per component in Start, not on each show, so they also fire
        // while the window is hidden.
        RegisterMsg();
    }

    private void RegisterMsg() {
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRolePtInfo, OnRefreshPt);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRolePtBindInfo, OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_RefreshMoneyInfoNotify, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ItemColumn, OnRefreshItemColumn);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeEquipItemFail, OnChangeEquipItemFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ChangeFuShenRes, OnRefreshTransformID);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoolDown, OnGetCoolDown);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CoolDownNotify, OnUpdateCoolDown);
    }

    public override void OnShowWnd(WndData wndData) {
        m_OwnerPlayer = NewPlayer.MainPlayer;

        // 锁定玩家
        m_LastPlayerMoveType = m_OwnerPlayer.PlayerMoveType;    
        // The previous movement type is saved first so OnHideWnd can restore it; swapping these
        // two lines would save the default instead.
        m_OwnerPlayer.PlayerMoveType = StaticData.SysMgr.m_DefPlayerMoveType;

        // The camera is framed by the world positions of the two corner transforms and is
        // destroyed again in OnHideWnd.
        m_OwnerPlayer.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
        m_ScrutinizeControl.TargetPlayer = m_OwnerPlayer;

        if (wndData.ExData != null) {
            // ExData is unboxed straight to UIFlag, so it must hold a boxed UIFlag or the cast
            // throws.
            m_FromWhere = (UIFlag)wndData.ExData;

            // The InEquip message is sent only when the current scene carries a RoomScene.
            // ExitItemBag sends the matching OutEquip when returning to a room.
            if (m_FromWhere == UIFlag.UI_Room || m_FromWhere == UIFlag.UI_LiveRoom) {
                if (CSceneBehaviour.Current != null) {
                    RoomScene roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
                    if (roomScene != null) {
                        RoomData.HasInEquip = true;
                        MainLogic.SendMsg(new GameMsg_C2S_InEquip { m_nRoomType = (byte)RoomData.RoomType });
                    }
                }
            } else if (m_FromWhere == UIFlag.UI_AmusementRoom) {
                if (AmusementUI_Control.amusementcontrol != null) {
                    AmusementUI_Control.amusementcontrol.RequestStopPose();
                }
            }
        }

        m_bHasRevert = false;

        m_ClothGrop.InitCurrentGroup();

        // The coroutine runs on MainGame.maingame rather than on this window, so its steps
        // continue across frames regardless of this component.
        MainGame.maingame.StartCoroutine(InitItemBag());
    }

    public override void OnHideWnd() {
        // 解锁玩家
        m_OwnerPlayer.PlayerMoveType = m_LastPlayerMoveType;

        // Cleared on every hide, whatever window opened this one.
        RoomData.HasInEquip = false;

        if (!m_bHasRevert) {  	// 如果没有调用应用或者还原时，离开界面需要还原
            if (m_OwnerPlayer != null) {
                // The revert runs as a coroutine, so it may still be in progress when the role
                // camera is destroyed a few lines below.
                MainGame.maingame.StartCoroutine(m_ItemBagFitting.RevertFitting(true));
            }
        }

        if (m_OwnerPlayer != null) {
            m_OwnerPlayer.DestroyUIRoleCamera();
        }

        base.OnHideWnd();
    }

    /// <summary>
    /// ClothTryOn and ClothTryOff do the same thing: the grid re-reads the item's state so its worn
    /// marker matches the fitting. Null items are ignored.
    /// </summary>
    public void ClothTryOn(CEquipItem clothItem) {
        if (clothItem != null) {
            m_ItemBagGrid.RefreshState(clothItem);
        }
    }

    public void ClothTryOff(CEquipItem clothItem) {
        if (clothItem != null) {
            m_ItemBagGrid.RefreshState(clothItem);
        }
    }

    private void OnRefreshPt(GameMsgBase msg) {
        // The message is cast with as, so a message of another type leaves recvMsg null.
        GameMsg_S2C_RefreshPt recvMsg = msg as GameMsg_S2C_RefreshPt;
        m_MCoinLabel.text = recvMsg.nPt.ToString();
    }

    /// <summary>
    /// The message itself is not read; the bound amount comes from the player's RoleAttr.
    /// </summary>
    private void OnRefreshPtBind(GameMsgBase bMsg) {
        if (m_OwnerPlayer != null) {
            PlayerAttr myAttr = m_OwnerPlayer.RoleAttr;
            if (myAttr != null) {
                m_MBindLabel.text = myAttr.PtBind.ToString();
            } else {
                Debug.LogError("Refresh itemBag's bind MB failed. RoleAttr can not be null");
            }
        } else {
            Debug.LogError("Refresh itemBag's bind MB failed. OwnPlayer can not be null");
        }
    }

    private void OnRefreshMoney(GameMsgBase msg) {
        GameMsg_S2C_RefreshMoney recvMsg = msg as GameMsg_S2C_RefreshMoney;
        m_GCoinLabel.text = recvMsg.nMoney.ToString();
    }

    private void OnRefreshItem(GameMsgBase msg) {
        GameMsg_S2C_RefreshItem recvMsg = msg as GameMsg_S2C_RefreshItem;

        // Column 4 redraws the badge slots instead of the grid. Column 0 also updates the fitting
        // at that index before its grid column is redrawn, e.g. nColumn 0, nIndex 7 calls
        // RefreshCloth(0, 7) then RefreshColumn(0). Other columns only redraw.
        if (recvMsg.nColumn == 4) {
            MainGame.maingame.StartCoroutine(RefreshBadge());
        } else {
            if (recvMsg.nColumn == 0) {
                m_ItemBagFitting.RefreshCloth((Item_Column)recvMsg.nColumn, recvMsg.nIndex);
            }
            m_ItemBagGrid.RefreshColumn((Item_Column)recvMsg.nColumn);
        }
    }

    private void OnRefreshItemColumn(GameMsgBase msg) {
        GameMsg_S2C_ItemColumn recvMsg = msg as GameMsg_S2C_ItemColumn;
        // A result of 0 is success; success on column 4 opens newly unlocked badge slots. Any
        // other result shows the tip named by szError.
        if (recvMsg.nResult == 0) {
            if (recvMsg.nColumn == 4) {
                BadgeExtended();
            }
        } else {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(recvMsg.szError), null);
        }
    }

    /// <summary>
    /// An open slot holding a badge sends a use request for that badge's own column and index. A
    /// closed slot reacts only at positions 2 to 4: it extends if the required item is in the bag,
    /// otherwise offers to buy it. Closed slots at other positions do nothing.
    /// </summary>
    private void OnBadgeClick(GameObject badgeObj) {
        ItemBagBadge itemBagBadge = badgeObj.GetComponent<ItemBagBadge>();
        if (itemBagBadge != null) {
            if (itemBagBadge.IsOpen) {
                if (itemBagBadge.BadgeItem != null) {
                    RequestUseItem((Item_Column)itemBagBadge.BadgeItem.m_nColumn, itemBagBadge.BadgeItem.m_nIndex);
                }
            } else {
                if (itemBagBadge.BadgePos >= 2 && itemBagBadge.BadgePos <= 4) {
                    // is extendable ?
                    if (CheckExtendItem(itemBagBadge.BadgePos)) {
                        RequestExtend(Item_Column.ItemPlayerColumn_Badge, itemBagBadge.BadgePos);
                    } else {
                        ushort itemID = GetBadgeItemType(itemBagBadge.BadgePos);

                        CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(itemID);
                        if (itemInfo != null) {
                            // Position is already limited to 2..4 here, so exactly one branch
                            // below fills the text.
                            string content = string.Empty;
                            if (itemBagBadge.BadgePos == 2) {
                                content = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedJunior", new string[] { string.Empty, itemInfo.m_strName });
                            } else if (itemBagBadge.BadgePos == 3) {
                                content = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedNormal", new string[] { string.Empty, itemInfo.m_strName });
                            } else if (itemBagBadge.BadgePos == 4) {
                                content = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedSenior", new string[] { string.Empty, itemInfo.m_strName });
                            }

                            // The item ID travels as the callback data and reaches OnGotoMallCart
                            // when the player agrees.
                            TipsBoxControl.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"),
                                new TipsBoxControl.CallBKWithData(OnGotoMallCart), itemID, null);
                        }
                    }
                }
            }
        }
    }

    private void OnGotoMallCart(object idObj) {
        // idObj must be a boxed ushort, as passed by OnBadgeClick, or the unboxing throws.
        ushort itemId = (ushort)idObj;
        int cartType = 5;
        List<ushort> listItem = new List<ushort>();
        listItem.Add(itemId);
        // Opens the mall cart with a one-item list for that item.
        CartControl.CallMallCart((CartControl.CartType)cartType, listItem);
    }

    private void OnDownPackageCallBk() {
        GlobalFunc.ShowDownloadPackage();
    }

    /// <summary>
    /// Equipment is split into clothes, which toggle in the local fitting only, and badges, which
    /// go to the server. Other items must be out of cooldown and usable, and each use asks for
    /// confirmation first.
    /// </summary>
    private void OnItemClick(GameObject itemObj) {
        ItemBagUnit itemBagUnit = itemObj.GetComponent<ItemBagUnit>();
        if (itemBagUnit != null) {
            if (itemBagUnit.BagUnitItem != null) {
                CItemBase item = itemBagUnit.BagUnitItem;
                if (item.IsEquip()) {
                    if (item.IsCloth()) {
                        // A transformed player (TransformID not 0) cannot change clothes.
                        if (NewPlayer.MainPlayer.RoleAttr.TransformID != 0) {
                            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_CannotCloth"), null);
                            return;
                        }
                        // The download prompt does not return; the cloth is still toggled below
                        // either way.
                        if (GlobalValue.s_PackageType == Package_Type.New && !item.m_ItemInfo.m_bIsNew) {
                            TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize }),                                    
                                        new TipsBoxControl.CallBKNoData(OnDownPackageCallBk), null);
                        }

                        CEquipItem clothItem = item as CEquipItem;
                        // Toggle: a fitted cloth is taken off, an unfitted one is put on. Neither
                        // change is sent until Save.
                        if (m_ItemBagFitting.IsOnCloth(clothItem)) {
                            MainGame.maingame.StartCoroutine(m_ItemBagFitting.TryOffCloth(clothItem));
                        } else {
                            MainGame.maingame.StartCoroutine(m_ItemBagFitting.TryOnCloth(clothItem));
                        }

                    } else if (item.IsBadge()) {
                        // The badge is used only if some open slot is empty. Otherwise the tip
                        // depends on whether the last slot is already open.
                        int pos = GetIdleBadgePos();
                        if (pos >= 0) {
                            RequestUseItem((Item_Column)item.m_nColumn, item.m_nIndex);
                        } else {
                            if (IsAllBadgeOpen()) {
                                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Item_Take_Off_Badge"), null);
                            } else {
                                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Item_Take_Off_Or_Get_New_Badge"), null);
                            }
                        }
                    }
                } else {
                    if (itemBagUnit.InCoolDown) {
                        itemBagUnit.ShowCoolDownTips();
                    }
                    // isn't equip
                    else if (item.ItemInfo.IsInitiativeExpandable()) {
                        GeneInfo geneInfo = null;
                        // Scans every gene of the item for ID 1501; if several match, the last one
                        // seen wins.
                        foreach (DictionaryEntry entry in item.ItemInfo.m_aGeneMap) {
                            GeneInfo tmpGene = (GeneInfo)entry.Value;
                            if (tmpGene.m_nGeneID == 1501) {
                                geneInfo = tmpGene;
                            }
                        }

                        if (geneInfo != null) {
                            if (StaticData.SysMgr.GetFunctionState(FunctionSwitch.Transfrom)) {
                                string content = string.Empty;
                                // A warning appears only when the player is transformed into
                                // something other than the gene's m_nParam1; otherwise the plain
                                // confirmation is used.
                                if (NewPlayer.MainPlayer.RoleAttr.TransformID != 0 && geneInfo.m_nParam1 != NewPlayer.MainPlayer.RoleAttr.TransformID) {
                                    content = SystemTips.GetTipsContent("Transform_ChangeItem", new string[] { string.Empty, item.ItemInfo.m_strName });
                                } else {
                                    content = SystemTips.GetTipsContent("ItemBag_SureUsing");
                                }

                                TipsBoxControl.ShowYesNoTipsBox(content, new TipsBoxControl.CallBKWithData(ConfirmUseItem), item);
                            } else {
                                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_NotOpen"), null);
                            }
                        } else {
                            TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("ItemBag_SureUsing"), new TipsBoxControl.CallBKWithData(ConfirmUseItem), item);
                        }
                    } else {
                        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("ItemBag_CannotUse"), null);
                    }
                }
            }
        }
    }    

    private void OnClickAll() {
        m_ItemBagGrid.ResetFilter(ItemBagFilter.ALL);
    }

    private void OnClickHairstyle() {
        m_ItemBagGrid.ResetFilter(ItemBagFilter.HAIR);
    }

    private void OnClickJacket() {
        m_ItemBagGrid.ResetFilter(ItemBagFilter.JACKET);
    }

    private void OnClickTrousers() {
        m_ItemBagGrid.ResetFilter(ItemBagFilter.PANT);
    }

    private void OnClickShoes() {
        m_ItemBagGrid.ResetFilter(ItemBagFilter.SHOES);
    }

    private void OnClickProps() {
        m_ItemBagGrid.ResetFilter(ItemBagFilter.PROPS);
    }

    private void OnClickBadge() {
        m_ItemBagGrid.ResetFilter(ItemBagFilter.BADGE);
    }

    private void OnClickHandWing() {
        m_ItemBagGrid.ResetFilter(ItemBagFilter.HANDWING);
    }

    private void OnClickOther() {
        m_ItemBagGrid.ResetFilter(ItemBagFilter.OTHER);
    }

    /// <summary>
    /// Builds one row per cloth type, 18 in all, holding the column and index to equip. Unchanged
    /// types get -1, -1, and IsChange controls whether anything is sent. Example: fitted hair
    /// differs and sits at column 0, index 3, giving row 0 = {0, 3}.
    /// </summary>
    private void OnClickSave(GameObject go) {
        Dictionary<ItemCloth_Type, CEquipItem> dicFitting = m_ItemBagFitting.FittingCloths;
        bool IsChange = false;
        short[,] pEquipList = new short[18, 2];
        // The loop steps the enum from Hair up to 17, and the dictionary indexer throws if any of
        // those types has no key.
        for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair; (int)clothType < 18; ++clothType) {
            CEquipItem tempItem = dicFitting[clothType];
            CEquipItem tempCurItem = m_OwnerPlayer.RoleItem.GetCurrentEquip(clothType);
            if (tempItem != tempCurItem) {
                if (tempItem != null) {
                    pEquipList[(int)clothType, 0] = (short)tempItem.m_nColumn;
                    pEquipList[(int)clothType, 1] = (short)tempItem.m_nIndex;
                    IsChange = true;
                } else if (GlobalFunc.InUnequipType(clothType)) {
                    // An emptied type that InUnequipType accepts gets 5 and its own cloth type
                    // instead of an item position, and counts as a change.
                    pEquipList[(int)clothType, 0] = 5;
                    pEquipList[(int)clothType, 1] = (short)clothType;
                    IsChange = true;
                } else {
                    // An emptied type that InUnequipType rejects is sent as unchanged.
                    pEquipList[(int)clothType, 0] = -1;
                    pEquipList[(int)clothType, 1] = -1;
                }
            } else {
                pEquipList[(int)clothType, 0] = -1;
                pEquipList[(int)clothType, 1] = -1;
            }
        }

        if (IsChange) {
            RequestChangeEquip(pEquipList);
        }
    }

    private void OnClickReturn() {
        MainGame.maingame.StartCoroutine(ExitItemBag());
    }

    /// <summary>
    /// Order matters: the grid is bound to RoleItem and the fitting prepared before the filter is
    /// applied and the badges are filled. ReadyShow is set only after that, and the cooldown
    /// request is last; its reply redraws the grid through OnGetCoolDown.
    /// </summary>
    IEnumerator InitItemBag() {
        m_MCoinLabel.text = m_OwnerPlayer.RoleAttr.Pt.ToString();
        m_GCoinLabel.text = m_OwnerPlayer.RoleAttr.Money.ToString();
        m_MBindLabel.text = m_OwnerPlayer.RoleAttr.PtBind.ToString();
        m_SaveEffect.SetActive(false);

        m_ItemBagGrid.SetBagItem(m_OwnerPlayer.RoleItem);
        m_ItemBagFitting.PrepareFitting(m_OwnerPlayer, this);

        m_ItemBagGrid.ResetFilter(ItemBagFilter.ALL, true);

        IEnumerator refreshBadge = RefreshBadge();
        // The inner enumerator is stepped by hand, one frame per step, and its yielded values are
        // dropped in favour of null.
        while (refreshBadge.MoveNext()) {
            yield return null;
        }

        ReadyShow = true;

        CoolDownData.Request();
    }

    /// <summary>
    /// Reverts the fitting first and marks it done, then chooses where to go. When
    /// CSceneBehaviour.Current is null, no window is shown.
    /// </summary>
    IEnumerator ExitItemBag() {
        IEnumerator revertIE = m_ItemBagFitting.RevertFitting(true);
        while (revertIE.MoveNext()) {
            yield return null;
        }

        m_bHasRevert = true;

        if (CSceneBehaviour.Current != null) {
            RoomScene roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
            if (roomScene != null) {
                if (RoomData.HasQuit) {
                    BackToWorldData dataBTW = new BackToWorldData();
                    // The quit tip is taken before DestroyRoom, and the player is sent back to the
                    // lobby instead of the opening window.
                    dataBTW.m_strTips = RoomData.QuitTips();
                    RoomData.DestroyRoom();
                    IEnumerator backToWorldIE = MainLogic.BackToWorld(UIFlag.UI_Lobby, dataBTW);
                    while (backToWorldIE.MoveNext()) {
                        yield return null;
                    }
                } else {
                    if (m_FromWhere == UIFlag.UI_Room || m_FromWhere == UIFlag.UI_LiveRoom) {
                        MainLogic.SendMsg(new GameMsg_C2S_OutEquip { m_nRoomType = (byte)RoomData.RoomType });
                    }

                    // Returns to the window that opened this one, passing this window's UIID.
                    UIMgr.ShowUISync(m_FromWhere, null, UIID);
                }
            } else {
                UIMgr.ShowUISync(m_FromWhere, null, UIID);
            }
        }
    }

    /// <summary>
    /// Slots below BadgeGridNum are opened and filled from the badge column, and the rest are
    /// closed. Example: 5 slots and BadgeGridNum 3 give slots 0 to 2 open and filled, 3 and 4
    /// closed. Each badge's init is spread over frames.
    /// </summary>
    IEnumerator RefreshBadge() {
        for (ushort badgePos = 0; badgePos < m_ItemBagBadge.Length; ++badgePos) {
            if (badgePos < m_OwnerPlayer.RoleAttr.BadgeGridNum) {
                m_ItemBagBadge[badgePos].SetAsOpen(true, badgePos);

                CEquipItem badgeItem = m_OwnerPlayer.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_Badge, badgePos) as CEquipItem;
                IEnumerator initBadge = m_ItemBagBadge[badgePos].InitBadge(badgeItem);
                while (initBadge.MoveNext()) {
                    yield return null;
                }
            } else {
                m_ItemBagBadge[badgePos].SetAsOpen(false, badgePos);
            }
        }
    }

    /// <summary>
    /// Only opens slots newly below BadgeGridNum; it does not reload badge contents as RefreshBadge
    /// does.
    /// </summary>
    private void BadgeExtended() {
        for (ushort badgePos = 0; badgePos < m_ItemBagBadge.Length; ++badgePos) {
            if (badgePos < m_OwnerPlayer.RoleAttr.BadgeGridNum
                && !m_ItemBagBadge[badgePos].IsOpen) {
                m_ItemBagBadge[badgePos].SetAsOpen(true, badgePos);
            }
        }
    }

    /// <summary>
    /// Returns the first open slot with no badge, or -1 when none exists.
    /// </summary>
    private int GetIdleBadgePos() {
        for (int i = 0; i < m_ItemBagBadge.Length; ++i) {
            if (m_ItemBagBadge[i].IsOpen && m_ItemBagBadge[i].BadgeItem == null) {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Treats the last slot being open as all open, which holds while slots are unlocked in index
    /// order as RefreshBadge does.
    /// </summary>
    private bool IsAllBadgeOpen() {
        if (m_ItemBagBadge[m_ItemBagBadge.Length - 1].IsOpen) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Positions 2, 3 and 4 each need one fixed item type, the same mapping as GetBadgeItemType.
    /// Any other position gives type 0 and false without a lookup.
    /// </summary>
    private bool CheckExtendItem(ushort badgePos) {
        ushort itemType = 0;
        switch (badgePos) {
            case 2:
                itemType = 31000;
                break;
            case 3:
                itemType = 31001;
                break;
            case 4:
                itemType = 31002;
                break;
            default:
                break;
        }

        if (itemType > 0) {
            CItemBase item = m_OwnerPlayer.RoleItem.GetItemByType(Item_Column.ItemBagColumn_Expandable, itemType);
            if (item != null) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns 0 for positions outside 2 to 4.
    /// </summary>
    private ushort GetBadgeItemType(ushort badgePos) {
        ushort itemType = 0;
        switch (badgePos) {
            case 2:
                itemType = 31000;
                break;
            case 3:
                itemType = 31001;
                break;
            case 4:
                itemType = 31002;
                break;
            default:
                break;
        }

        return itemType;
    }

    private void ConfirmUseItem(object param) {
        // param is the item handed to the yes/no box in OnItemClick.
        CItemBase item = (CItemBase)param;

        RequestUseItem((Item_Column)item.m_nColumn, item.m_nIndex);
    }

    /// <summary>
    /// Only the badge column can be extended; the wait lasts until the MSG_S2C_ItemColumn reply
    /// reaches OnRefreshItemColumn.
    /// </summary>
    private void RequestExtend(Item_Column itemColumn, ushort itemGrid) {
        if (itemColumn == Item_Column.ItemPlayerColumn_Badge) {
            MainLogic.SendMsg(new GameMsg_C2S_ItemColumn { nColumn = (ushort)itemColumn, nAddIndex = itemGrid });
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_ItemColumn);
        }
    }

    private void RequestUseItem(Item_Column itemColumn, ushort itemGrid) {
        // Columns outside 0 to 4 are dropped with no request and no wait.
        if ((int)itemColumn >= 0 && (int)itemColumn <= 4) {
            MainLogic.SendMsg(new GameMsg_C2S_UseItem { nColumn = (ushort)itemColumn, nIndex = itemGrid });      
            MsgWaitControl.StartWaiting(new GameMsgType[]{
				GameMsgType.MSG_S2C_UseItemFailed,
				GameMsgType.MSG_S2C_RefreshItem,
			});
        }
    }

    /// <summary>
    /// The wait ends on a refresh or a failure; failures are undone by OnChangeEquipItemFail.
    /// </summary>
    private void RequestChangeEquip(short[,] arChangeEquip) {
        MainLogic.SendMsg(new GameMsg_C2S_ChangeEquip { itemList = arChangeEquip });
        MsgWaitControl.StartWaiting(new GameMsgType[]{
			GameMsgType.MSG_S2C_RefreshItem,
			GameMsgType.MSG_S2C_ChangeEquipItemFail
		});
    }

    /// <summary>
    /// Uses the same comparison as OnClickSave but stops at the first change. An invalid fitting or
    /// a transformed player always gives false.
    /// </summary>
    private bool CheckNeedChangeEquip() {
        if (!m_ItemBagFitting.IsValid()) {
            return false;
        }

        if (NewPlayer.MainPlayer.RoleAttr.TransformID != 0) {
            return false;
        }

        bool isChange = false;
        Dictionary<ItemCloth_Type, CEquipItem> dicFitting = m_ItemBagFitting.FittingCloths;
        for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair; (int)clothType < 18; ++clothType) {
            CEquipItem tempItem = dicFitting[clothType];
            CEquipItem tempCurItem = m_OwnerPlayer.RoleItem.GetCurrentEquip(clothType);
            if (tempItem != tempCurItem) {
                if (tempItem != null) {
                    isChange = true;
                    break;
                } else if (GlobalFunc.InUnequipType(clothType)) {
                    isChange = true;
                    break;
                }
            }
        }

        return isChange;
    }

    /// <summary>
    /// Checks twice a second rather than every frame. The timer only advances while the fitting is
    /// valid, so otherwise the effect keeps its last state.
    /// </summary>
    void Update() {
        if (m_ItemBagFitting.IsValid()) {
            m_fIntervalSaveEffect += Time.deltaTime;
            if (0.5f <= m_fIntervalSaveEffect) {
                bool isChange = CheckNeedChangeEquip();
                m_SaveEffect.SetActive(isChange);

                m_fIntervalSaveEffect = 0;
            }
        }
    }

    /// <summary>
    /// Finds the rejected item by the column and index in the message and removes it from the
    /// fitting if it is worn, so the preview matches what the server accepted.
    /// </summary>
    private void OnChangeEquipItemFail(GameMsgBase msg) {
        GameMSG_S2C_ChangeEquipItemFail changeEquipItemFail = (GameMSG_S2C_ChangeEquipItemFail)msg;
        CItemBase itemBase = m_OwnerPlayer.RoleItem.GetItemByPos((Item_Column)changeEquipItemFail.m_nColumn, changeEquipItemFail.m_nIndex);
        MainGame.maingame.StartCoroutine(ProcessTryOffClothWhenEquipFail(itemBase, (Item_Column)changeEquipItemFail.m_nColumn));
    }

    IEnumerator ProcessTryOffClothWhenEquipFail(CItemBase itemBase, Item_Column column) {
        if (itemBase != null && itemBase.IsEquip() && itemBase.IsCloth()) {
            CEquipItem clothItem = itemBase as CEquipItem;
            if (m_ItemBagFitting.IsOnCloth(clothItem)) {
                IEnumerator itor = m_ItemBagFitting.ForceTryOffCloth(clothItem);
                while (itor.MoveNext()) {
                    yield return null;
                }

                // Redrawn only after the forced take-off has finished, so the grid shows the item
                // as not worn.
                m_ItemBagGrid.RefreshColumn(column);
            }
        }
    }

    /// <summary>
    /// Transform, cooldown fetch and cooldown update all just redraw the grid under its current
    /// filter, because item states in the grid depend on both.
    /// </summary>
    private void OnRefreshTransformID(GameMsgBase msg) {
        m_ItemBagGrid.RefreshCurFilterType();
    }

    private void OnGetCoolDown(GameMsgBase msg) {
        m_ItemBagGrid.RefreshCurFilterType();
    }

    private void OnUpdateCoolDown(GameMsgBase msg) {
        m_ItemBagGrid.RefreshCurFilterType();
    } 
}
