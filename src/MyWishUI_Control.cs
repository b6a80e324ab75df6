/*
 * Runs the wish list window. Start registers handlers for the item-refresh and remove-failure
 * server messages. OnShowWnd rebuilds myWishList from the main player's desire bag column and
 * fills MyWishUI_WishList through a coroutine on MainGame, setting ReadyShow once the list is
 * built. Item cells call RequestBuyItem, which opens the mall cart with that single item, and
 * RequestDeleteItem, which sends the removal message and waits for either reply. A refresh of the
 * desire column reloads the list under a loading indicator, and a failure shows the server's error
 * tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyWishUI_Control : UIWnd
{
    [SerializeField]
    private MyWishUI_WishList m_WishList;

    private List<ushort> myWishList = new List<ushort>();

	// Use this for initialization
	void Start () 
    {
        // 从收藏室删除成功监听事件
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRemoveDesireSuc);
        // 从收藏室删除失败监听事件
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL, OnRemoveDesireFail);
	}

    public override void OnShowWnd(WndData wndData)
    {
        // 查询收藏室道具列表
        GetWishList();

        // 初始化我的收藏列表
        MainGame.maingame.StartCoroutine(InitMyWishList());
    }

    void GetWishList()
    {
        // The list is cleared first, so each call reflects only the current bag. Null entries are
        // skipped, and each entry adds its type id, so two copies of one type appear twice.
        myWishList.Clear();
        List<CItemBase> wish = NewPlayer.MainPlayer.RoleItem.GetItemList(Item_Column.ItemBagColumn_Desire);
        if (wish != null && wish.Count > 0)
        {
            foreach (var item in wish)
            {
                if (item != null)
                    myWishList.Add(item.m_ItemInfo.m_nType);
            }
        }
    }
    /////////////////////// Stage 1
    IEnumerator InitMyWishList()
    {
        IEnumerator ator = RefreshList(myWishList, false);
        while (ator.MoveNext()) yield return null;

        // ReadyShow is set only after every wish cell has been filled.
        ReadyShow = true;
    }

    IEnumerator RefreshList( List<ushort> wishList, bool showLoading)
    {
        // The first open passes false, and reloads after a removal pass true, so only reloads show
        // the loading overlay.
        if (showLoading)
            LoadingControl.ShowLoading(true);

        // 显示伺服器中收藏室列表内容
        IEnumerator ator = m_WishList.InitWishItemList(myWishList);
        while (ator.MoveNext()) yield return null;

        if(showLoading)
            LoadingControl.ShowLoading(false);
    }

    //////////////////// Stage 2 function relative
    public void RequestBuyItem(ushort itemID)
    {
        const int cartType = 4;
        List<ushort> codeList = new List<ushort>();
        // The cart is given a list holding just this one id.
        codeList.Add(itemID);
        CartControl.CallMallCart((CartControl.CartType)cartType, codeList);
    }

    public void RequestDeleteItem(ushort itemID)
    {
        //发送删除道具消息
        GameMsg_C2S_RemoveDesireItem msg = new GameMsg_C2S_RemoveDesireItem();
        msg.m_nTypeID = itemID;
        MainLogic.SendMsg(msg);

        //等待返回
        GameMsgType[] MsgTypeList = new GameMsgType[]
        {
            GameMsgType.MSG_S2C_RefreshItem,
            GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL
        };
        // Both awaited message types have handlers registered in Start, so either reply ends the
        // wait.
        MsgWaitControl.StartWaiting(MsgTypeList);
    }

    void OnRemoveDesireSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshItem UpMsg = (GameMsg_S2C_RefreshItem)msg;
        // The refresh message can arrive for any bag column; only the desire column triggers a
        // reload.
        if (UpMsg.nColumn == (byte)Item_Column.ItemBagColumn_Desire)
        {
            GetWishList();
            StartCoroutine(RefreshList(myWishList, true));
        } 
    }

    void OnRemoveDesireFail(GameMsgBase msg)
    {
        GameMsg_S2C_RemoveDesireItemFail ResMsg = (GameMsg_S2C_RemoveDesireItemFail)msg;
        // The error field is used as a tip key and resolved to localized text.
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(ResMsg.m_strEorror));
    }

    //////////////////////// Stage 3 function relative

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIFlag.UI_MyWish);
    }
}
