/*
 * Window showing a friend's request to have mall goods bought for them. OnShowWnd hands the server
 * message to InitWnd, which resolves each good's item data and chosen price slot, sums the chosen
 * prices into an M-only GoodsPrice, and passes the goods and total to the GoodsPresent view. Send
 * turns every good into a peddle entry and sends them with the requester id and message, then
 * waits; the window closes only when nResult is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodsAskForBy : UIWnd
{
    [SerializeField]
    private UILabel friendName;
    [SerializeField]
    private GoodsPresent present;

    private string askForMessage;
    private uint askForById;
    private Dictionary<ushort, MallGood> goodsDic = new Dictionary<ushort,MallGood>();
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            if (wndData.ExData != null)
            {
                // Cleared before InitWnd so a previous request's goods are dropped; Dictionary.Add
                // would otherwise throw on a repeated id.
                goodsDic.Clear();
                InitWnd((GameMsg_S2C_MallMallBeAskedFor)wndData.ExData);
            }
        }
        base.OnShowWnd(wndData);
    }

    public string AskForMessage
    {
        get { return askForMessage; }
    }
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT, OnBeAskedSendResult);
    }

    void InitWnd(GameMsg_S2C_MallMallBeAskedFor msg)
    {
        askForById = msg.nAskForRoleID;
        friendName.text = msg.strAskForRoleName;
        askForMessage = msg.strInfo;
        uint priceTotal = 0;        
        foreach (ushort id in msg.aGoodMap.Keys)
        {
            MallGood good = (MallGood)msg.aGoodMap[id];
            good.m_ItemInfo = StaticData.ItemDataMgr.GetByID(good.m_nType);
            byte selIndex = 0xFF;
            // TryGetValue sets its out value to 0 when the id is missing, so such a good is priced
            // from slot 0 (m_nPrice) and does not reach the default branch.
            msg.dSelIndices.TryGetValue(id, out selIndex);
            good.m_nIndexInMap = selIndex;
            goodsDic.Add(id, good);
            // Slots 0 to 3 map to m_nPrice through m_nPrice3, the numbering CartUnit stores in
            // m_nIndexInMap. Example: slots 1 and 3 priced 10 and 50 give priceTotal 60.
            switch (selIndex)
            {
                case 0:
                    priceTotal += good.m_nPrice;
                    break;
                case 1:
                    priceTotal += good.m_nPrice1;
                    break;
                case 2:
                    priceTotal += good.m_nPrice2;
                    break;
                case 3:
                    priceTotal += good.m_nPrice3;
                    break;
                default:
                    Debug.LogError("The selIndex of Goods is " + selIndex + ". It is a bug.");
                    break;
            }
        }
        StartCoroutine(present.InitGoods(goodsDic,new CartUnit.GoodsPrice(priceTotal,0,0)));
        present.InitLeaveMessage(askForMessage);
    }

    void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }
    void OnClickSend()
    {
        GameMSG_C2S_MALL_BEASKED_SEND msg = new GameMSG_C2S_MALL_BEASKED_SEND();
        msg.nDestRoleID = this.askForById;
        msg.strInfo = this.AskForMessage;
        foreach(MallGood good in goodsDic.Values)
        {
            msg.AddGood(MallUtil.TransGoodToPeddle(good));
        }
        MainLogic.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT);       
    }

    private void OnBeAskedSendResult(GameMsgBase msg)
    {
        GameMSG_S2C_MALL_BEASKED_SENDRESULT result = (GameMSG_S2C_MALL_BEASKED_SENDRESULT)msg;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(result.strReturn),null);
        if (result.nResult == 0)
        {
            OnClickClose();
        }
    }

    void OnClickViewPlayer()
    {
        MainLogic.RequestViewInfocard(this.askForById);
    }    
}
