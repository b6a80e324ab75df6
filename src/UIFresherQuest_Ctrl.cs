/*
 * Runs the newcomer quest window. On show it clears the detail area and builds the quest list,
 * which checks the current quest's item; a checked item reports to OnSelectItem. That method
 * stores the selection and starts ShowQuestItem, which fills the target text, the progress, up to
 * two prize slots and the claim button. The claim button sends a reward request for the selected
 * quest, and the success reply refreshes the list, which re-selects the checked item and so
 * redraws the details.
 */
using UnityEngine;
using System;
using System.Collections;


public class UIFresherQuest_Ctrl : UIWnd  
{
    #region 实例变量
    [SerializeField]
    private FresherQuestItemList mFresherQuestList = null;

    [SerializeField]
    private FresherQuestUIStateBtn m_BtnGetReward = null;

    [SerializeField]
    private UILabel m_TargetTxtLabel = null;

    [SerializeField]
    private UILabel m_CompTxtLabel = null;

    [SerializeField]
    private GlobUI_GoodsItem m_PrizeItem0 = null;
    [SerializeField]
    private GlobUI_GoodsItem m_PrizeItem1 = null;

    [SerializeField]
    private GameObject m_LabelShowTarget = null;

    [SerializeField]
    private GameObject m_LabelShowComp = null;
    #endregion
    #region 静态变量
    [HideInInspector]
    public FresherQuestItem m_CurQuestItem;
    /// <summary>
    /// Handle of the running detail coroutine, kept so that a newer selection can stop it.
    /// </summary>
    private Coroutine m_ShowQuestCoroutine = null;
    #endregion
    #region 实例方法
    void Start()
    {
        NetObserver.AddNetMsgProcessor((UInt16)GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, OnGetFresherQuestRewardSuc);
        NetObserver.AddNetMsgProcessor((UInt16)GameMsgType.MSG_S2C_GetFresherQuestRewardFail, OnGetFresherQuestRewardFail);
    }
    public override void OnShowWnd(WndData wndData)
    {
        HideAll();
        _InitWnd();
        base.OnShowWnd(wndData);
    }
    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }
    public void OnSelectItem(FresherQuestItem freshQuestInfo)
    {
        m_CurQuestItem = freshQuestInfo;
        // The detail coroutine runs on MainGame.maingame, so it is stopped there as well. Stopping
        // it keeps two selections from filling the same widgets.
        if (m_ShowQuestCoroutine != null)
        {
            MainGame.maingame.StopCoroutine(m_ShowQuestCoroutine);
        }
        m_ShowQuestCoroutine = MainGame.maingame.StartCoroutine(ShowQuestItem(freshQuestInfo.GetQuestItem));
    }

    private IEnumerator ShowQuestItem(QuestItem qItem)
    {
        HideAll();

        CFresherQuestDoc pQuestDoc = FresherQuestData.GetQuestDocByID(qItem.m_nQuestID);

         bool validTime = false;
        if (null != pQuestDoc)
        {
            CMusicInfoManager pMusicMgr = StaticData.MusicDataMgr;
            CItemInfoManager pItemMgr = StaticData.ItemDataMgr;

            // 做多N个任务
            string strComp = string.Empty;
            if (qItem.m_listTarget.Count > 0)
            {
                QuestTargetSend pQuestTarget = qItem.m_listTarget[0];
                if (null != pQuestTarget)
                {
                    // Only the first target is shown, as completed over required; 2 of 5 gives
                    // (2/5).
                    strComp = "(" + pQuestTarget.m_nCompleteCount.ToString() + "/" + pQuestTarget.m_nRequireCount.ToString() + ")";
                    m_TargetTxtLabel.text = pQuestDoc.m_QuestDes;
                    m_TargetTxtLabel.gameObject.SetActive(true);
                    m_CompTxtLabel.text = strComp;
                    m_CompTxtLabel.gameObject.SetActive(true);
                }
            }

            // In time means the quest ID does not exceed the current quest; this flag is passed on
            // to the claim button.
            validTime = pQuestDoc.m_QuestID <= FresherQuestData.m_CurrentQuest ? true : false;  
            m_LabelShowTarget.SetActive(true);
            m_LabelShowComp.SetActive(true); 
        }

        // Rewards are read only when the quest document was found.
        int money = null != pQuestDoc ? pQuestDoc.m_nMoney : 0;
        int nIndex = 0;
        if (null != pQuestDoc)
        foreach (RewardItemElem item in pQuestDoc.m_listRewardItem)
        {
            // The first reward goes to m_PrizeItem0 and the second to m_PrizeItem1. Each slot is
            // loaded by stepping its coroutine one frame at a time.
            GlobUI_GoodsItem obj = m_PrizeItem0;
            if (nIndex == 1)
            { 
                obj = m_PrizeItem1;
            } 
            var itor = obj.InitGlobItem(item.m_nItemID, item.m_nCount, item.m_nMatune);
            while (itor.MoveNext() == true)
            {
                yield return null;
            }
            obj.gameObject.SetActive(true);
            ++nIndex;
        }
        // Money is shown only while a slot is free: with no items it uses slot 0, with one item it
        // uses slot 1, and with two it is not shown.
        if ( money > 0 && nIndex <= 1)
        {
            GlobUI_GoodsItem globGoodsItem = m_PrizeItem0;
            if (nIndex == 1)
            {
                globGoodsItem = m_PrizeItem1;
            }
            globGoodsItem.InitMoney(money);
            globGoodsItem.gameObject.SetActive(true);
        } 

        m_BtnGetReward.SetState((QuestState)qItem.m_nState, validTime);
        m_BtnGetReward.gameObject.SetActive(true);
    }
    private void HideAll()
    {
        m_BtnGetReward.gameObject.SetActive(false);
        m_TargetTxtLabel.gameObject.SetActive(false);
        m_CompTxtLabel.gameObject.SetActive(false);
        m_PrizeItem0.gameObject.SetActive(false);
        m_PrizeItem1.gameObject.SetActive(false);
        m_LabelShowTarget.SetActive(false);
        m_LabelShowComp.SetActive(false);  

    }
    #endregion
    #region
    /// <summary>
    /// Refreshing the list re-fires the checked item's selection, so the details update as well.
    /// </summary>
    private void OnGetFresherQuestRewardSuc(GameMsgBase msg)
    {
        mFresherQuestList.RefreshItemList();
    }
    private void OnGetFresherQuestRewardFail(GameMsgBase msg)
    {
        // The reply's error string is used as a tip key for the message shown.
        GameMsg_S2C_GetFresherQuestRewardFail prMsg = msg as GameMsg_S2C_GetFresherQuestRewardFail;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(prMsg.m_strError));
    }
    #endregion
    #region 事件处理回调
    private void OnClickReturn()
    {
        UIMgr.HideUI(UIID);
    }

    private void OnStateBtnClickEvent()
    {
        // Nothing is sent until an item has been selected. The reply is then awaited on the
        // success and failure message types.
        if (null != m_CurQuestItem)
        {
            MainLogic.SendMsg(new GameMsg_C2S_GetFresherQuestReward() { m_nQuestID = m_CurQuestItem.GetQuestItem.m_nQuestID });
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, GameMsgType.MSG_S2C_GetFresherQuestRewardFail);
        }
    }
    #endregion
    #region 私有方法
    void _InitWnd()
    {
        mFresherQuestList.InitItemList();
    }
    #endregion

}
