/*
 * Window for making a wish on one mall good. OnShowWnd reads the good from the window data: a
 * precious good only gets a refusal tip, and any other gets a Desire wrapper with count 0 and its
 * icon loaded by InitResource. The wish button sends the good's id and waits, and the result
 * handler registered in Start shows the returned tip and closes the window.
 */
using UnityEngine;
using System.Collections;

public class DesireControl : UIWnd
{
    #region Fields
    [SerializeField]
    private UILabel desireCount;
    [SerializeField]
    private GlobUI_GoodsItem mGlobUI_GoodsPrefab = null;
    [SerializeField]
    private Transform mDesireParent;
    private Desire desire = null;
    #endregion

    #region Methods
    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);
        InitWnd(wndData);
    }

    public override void OnHideWnd()
    {        
        // Clearing desire makes OnClickDesire do nothing until the window is shown again with a
        // non-precious good.
        desire = null; 
        base.OnHideWnd();
    }

    private void InitWnd(WndData wndData)
    {
        MallGood goods = (MallGood)wndData.ExData;
        if (goods != null)
        {
            // Returns before a Desire is built for this good, so the icon and count are not set.
            if(goods.IsPrecious)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Mall_Can_Not_Make_Wish"),null);
                return;
            }
            desire = new Desire(0,goods);
            StartCoroutine(InitResource());
            desireCount.text = desire.Count.ToString();
        } 
    }
    #endregion

    #region MonoBehaviour
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_DESIRERESULT, OnDesireResult);
    }   
    #endregion

    #region coroutine
    IEnumerator InitResource()
    {
        // Steps the item loader by hand, yielding one frame per step.
        IEnumerator itemLoading = mGlobUI_GoodsPrefab.InitGlobItem(desire.GoodsId);
        while (itemLoading.MoveNext())
        {
            yield return null;
        }
    }
    #endregion

    #region response
    void OnClickClose()
    {
        CloseWindow();
    }

    void OnClickDesire()
    {
        if (desire == null)
            return;
        GameMsg_C2S_MallDesire msg = new GameMsg_C2S_MallDesire { nTypeID = desire.GoodsId };
        MainLogic.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_DESIRERESULT);
    }

    void CloseWindow()
    {
        UIMgr.HideUI(UIID);
    }
    #endregion

    #region netmsg
    private void OnDesireResult(GameMsgBase msg)
    {
        if (msg == null)
            return;
        GameMsg_S2C_MallDesireResult msgResult = (GameMsg_S2C_MallDesireResult)msg;
        // The tip text is looked up by the server's returned key, and the window closes whatever
        // the result.
        if(msgResult != null)
        {
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(msgResult.strReturn), null);
        }
        CloseWindow();
    }
    #endregion

    public class Desire
    {
        private int count;
        private MallGood goods;
        public Desire(int c,MallGood g)
        {
            count = c;
            goods = g;
        }
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        public string IconAtlas
        {
            get {return goods.m_ItemInfo.m_strAtlas;}
        }
        public string IconName
        {
            get { return goods.m_ItemInfo.m_strIcon; }
        }
        public string GoodsName
        {
            get { return goods.m_ItemInfo.m_strName; }
        }
        public ushort GoodsId
        {
            get { return goods.m_nType; }
        }
    }
}
