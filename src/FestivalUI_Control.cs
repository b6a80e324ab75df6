/*
 * Main festival window covering three activities: free gifts, wishes and blessings. On show it
 * hides the popups and requests from the server only the data sets whose m_HasSerialize flag is
 * false. A coroutine then waits until all three flags are true, fills each section from
 * AllActivityData, and sets ReadyShow. Button handlers send C2S messages through
 * MainLogic.SendMsg. Replies come back through handlers registered in Start, which show reward
 * windows or tip boxes and refresh the affected section. FestivalUI_BlessWord calls back into
 * RequestSendBlessWord.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FestivalUI_Control : UIWnd
{
    [SerializeField]
    private FestivalUI_FreeGiftType[] m_GiftGroup;
    [SerializeField]
    private FestivalUI_WishItemList m_WishItemList;
    [SerializeField]
    private UILabel m_WishCount;
    [SerializeField]
    private UIImageButton m_WishBtn;
    [SerializeField]
    private FestivalUI_BlessList m_BlessList;
    [SerializeField]
    private FestivalUI_BlessReward m_BlessReward;
    [SerializeField]
    private FestivalUI_BlessFriend m_BlessFriend;
    [SerializeField]
    private FestivalUI_BlessWord m_BlessWord;
    [SerializeField]
    private UILabel m_BeBlessed;
    [SerializeField]
    private UIImageButton m_GetBlessRewardBtn;
    [SerializeField]
    private UIImageButton m_BlessFriendBtn;
    

    // Use this for initialization
    void Start()
    {
        // Registered in Start rather than OnShowWnd, so each handler is added once for the
        // component's lifetime and not again on every reopen.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalGiftSuc, OnGetGiftSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalGiftFail, OnGetGiftFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FestivalWishSuc, OnWishSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FestivalWishFail, OnWishFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalBlessRewardSuc, OnGetBlessRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalBlessRewardFail, OnGetBlessRewardFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessFriendSuc, OnGetBlessFriendSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessFriendFail, OnGetBlessFriendFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFestivalBless, OnGetBlessFromFriend);

    }
    public override void OnShowWnd(WndData wndData)
    {
        
        // Closes all three popups, so each reopen starts from the main view.
        m_BlessReward.gameObject.SetActive(false);
        m_BlessFriend.gameObject.SetActive(false);
        m_BlessWord.gameObject.SetActive(false);

        // Data that is already loaded is not requested again. The coroutine below polls the same
        // flags to know when the missing data has arrived.
        RequestFestivalAcitivity();

        StartCoroutine(SetAllInfo());
    }

    void RequestFestivalAcitivity()
    {
        if (!AllActivityData.m_FreeGiftInfo.m_HasSerialize)
        {
            GameMsg_C2S_GetFestivalFreeGiftInfo msg = new GameMsg_C2S_GetFestivalFreeGiftInfo();
            
            MainLogic.SendMsg(msg);
        }

        if (!AllActivityData.m_WishInfo.m_HasSerialize)
        {
            GameMsg_C2S_GetFestivalWishInfo msg = new GameMsg_C2S_GetFestivalWishInfo();
            
            MainLogic.SendMsg(msg);
        }

        if (!AllActivityData.m_BlessInfo.m_HasSerialize)
        {
            GameMsg_C2S_GetFestivalBlessInfo msg = new GameMsg_C2S_GetFestivalBlessInfo();

            MainLogic.SendMsg(msg);
        }
    }

    IEnumerator SetAllInfo()
    {
        // Every gift slot starts hidden. SetFreeGiftInfo activates only the slots that have a gift
        // entry.
        foreach (FestivalUI_FreeGiftType type in m_GiftGroup)
        {
            type.gameObject.SetActive(false);
        }

        // Polls once per frame. If any of the three flags never becomes true, the sections stay
        // unfilled and ReadyShow is never set.
        while (!AllActivityData.m_FreeGiftInfo.m_HasSerialize ||
            !AllActivityData.m_WishInfo.m_HasSerialize ||
            !AllActivityData.m_BlessInfo.m_HasSerialize)
        {
            yield return null;
        }

        SetFreeGiftInfo();
        SetWishInfo();
        SetBlessInfo();

        ReadyShow = true;
    }

    void SetFreeGiftInfo()
    {
        if (AllActivityData.m_FreeGiftInfo.m_ActivityOpen)
        {
            // Slot i shows gift entry i. The list is assumed to be no longer than m_GiftGroup,
            // since the index is not checked against the array.
            for (int i = 0; i < AllActivityData.m_FreeGiftInfo.m_FreeGiftIndex.Count; i++)
            {
                m_GiftGroup[i].gameObject.SetActive(true);

                m_GiftGroup[i].SetFreeGift(AllActivityData.m_FreeGiftInfo.m_FreeGiftIndex[i]);
            }
        }
    }

    void SetWishInfo()
    {
        if (AllActivityData.m_WishInfo.m_ActivityOpen)
        {
            m_WishCount.text = SystemTips.GetTipsContent("Festival_WishCount", string.Empty, AllActivityData.m_WishInfo.m_WishCount.ToString());
            // The wish button is enabled only while at least one wish remains. For example, a
            // count of 0 disables it.
            if (AllActivityData.m_WishInfo.m_WishCount > 0)
            {
                m_WishBtn.isEnabled = true;
            }
            else
            {
                m_WishBtn.isEnabled = false;
            }

            // Runs as a coroutine on this window because the item list loads its items over
            // several frames.
            StartCoroutine(m_WishItemList.InitItemList(AllActivityData.m_WishInfo.m_WishItemList, AllActivityData.m_WishInfo.m_WishMoney, AllActivityData.m_WishInfo.m_MysteriousGift));
        }
        else
        {
            m_WishBtn.isEnabled = false;
        }
    }

    void SetBlessInfo()
    {
        if (AllActivityData.m_BlessInfo.m_ActivityOpen)
        {
            m_BeBlessed.text = SystemTips.GetTipsContent("Festival_BeBlessed", string.Empty , AllActivityData.m_BlessInfo.m_BeBlessed.ToString());
            m_BlessList.InitBlessList();
        }

        // Both bless buttons follow the activity's open flag, including when it is closed and the
        // labels were left unset.
        m_GetBlessRewardBtn.isEnabled = AllActivityData.m_BlessInfo.m_ActivityOpen;
        m_BlessFriendBtn.isEnabled = AllActivityData.m_BlessInfo.m_ActivityOpen;
    }

    public void RequestShowBlessWord(uint roleId)
    {
        // Shows the word popup and then fills it for the given role id.
        m_BlessWord.gameObject.SetActive(true);
        m_BlessWord.SetWordInfo(roleId);
    }

    /// <summary>
    /// Sending does not close the popup. OnGetBlessFriendSuc closes it only once the server
    /// confirms.
    /// </summary>
    public void RequestSendBlessWord(uint roleId , byte wordIndex)
    {
        GameMsg_C2S_BlessFriend msg = new GameMsg_C2S_BlessFriend();
        msg.m_FriendId = roleId;
        msg.m_BlessWord = wordIndex;
        
        MainLogic.SendMsg(msg);
    }

    public void RequestGetBlessReward(byte index)
    {
        GameMsg_C2S_GetFestivalBlessReward msg = new GameMsg_C2S_GetFestivalBlessReward();
        msg.m_Index = index;

        MainLogic.SendMsg(msg);
    }

    #region event处理
    /// <summary>
    /// Leaves the building through the current WorldScene using this window's UIID. It does nothing
    /// if there is no current scene or it has no WorldScene component.
    /// </summary>
    void OnClickCloseBtn()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                scene.LeaveBuilding(UIID);
            }
        }
    }

    void OnClickFreeGiftBtn(GameObject go)
    {
        if (go != null)
        {
            FestivalUI_FreeGiftType gift = go.GetComponent<FestivalUI_FreeGiftType>();
            if (gift != null)
            {
                GameMsg_C2S_GetFestivalGift msg = new GameMsg_C2S_GetFestivalGift();
                // FreeGiftType is the gift index that SetFreeGiftInfo stored on the clicked slot.
                msg.m_Index = gift.FreeGiftType;

                MainLogic.SendMsg(msg);
            }
        }
    }

    void OnClickWishBtn()
    {
        // Asks for confirmation, showing the wish card count. DoWish sends the request only if the
        // player chooses yes.
        string content = SystemTips.GetTipsContent("Festival_WishCard", string.Empty , AllActivityData.m_WishInfo.m_WishCard.ToString());
        TipsBoxControl.ShowYesNoTipsBox(content, DoWish);
    }

    void DoWish()
    {
        GameMsg_C2S_FestivalWish msg = new GameMsg_C2S_FestivalWish();

        MainLogic.SendMsg(msg);
    }

    void OnClickBlessBtn()
    {
        m_BlessFriend.gameObject.SetActive(true);
        m_BlessFriend.SetFriendInfo();
    }
    void OnClickBlessRewardBtn()
    {
        m_BlessReward.gameObject.SetActive(true);
        StartCoroutine(m_BlessReward.SetRewardInfo());
    }

    #endregion


    #region NetMsg
    void OnGetGiftSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalGiftSuc getmsg = (GameMsg_S2C_GetFestivalGiftSuc)msg;

        RewardWndParam wParam = new RewardWndParam();
        wParam.m_type = RewardWndType.FestivalFreeGift;
        wParam.m_str = string.Empty;
        wParam.m_money = getmsg.m_GiftMoney;
        wParam.m_rewards = getmsg.m_GiftList;

        UIMgr.ShowUISync(UIFlag.UI_Reward, wParam);

        // Re-reads AllActivityData.m_FreeGiftInfo so the slot buttons show whatever claim state it
        // now holds.
        SetFreeGiftInfo();
    }

    void OnGetGiftFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalGiftFail info = (GameMsg_S2C_GetFestivalGiftFail)msg;

        // The tip key is built from the error code. For example, error 3 reads
        // "Festival_FreeGift_Error_3".
        string content = SystemTips.GetTipsContent("Festival_FreeGift_Error_" + info.m_ErrorType.ToString());

        TipsBoxControl.ShowOKTipsBox(content);
    }

    void OnWishSuc(GameMsgBase msg)
    {
        GameMsg_S2C_FestivalWishSuc info = (GameMsg_S2C_FestivalWishSuc)msg;

        // Refreshes the wish count, the button and the item list before the reward window opens.
        SetWishInfo();

        RewardWndParam wParam = new RewardWndParam();
        wParam.m_type = RewardWndType.FestivalWish;
        wParam.m_str = string.Empty;
        wParam.m_money = info.m_GiftMoney;
        wParam.m_rewards = info.m_GiftList;

        UIMgr.ShowUISync(UIFlag.UI_Reward, wParam);
    }

    void OnWishFail(GameMsgBase msg)
    {
        GameMsg_S2C_FestivalWishFail info = (GameMsg_S2C_FestivalWishFail)msg;

        string content = SystemTips.GetTipsContent("Festival_Wish_Error_" + info.m_ErrorType.ToString());

        // Only the no-wish error offers a Buy button, which opens the mall cart filtered by the
        // festival wish condition. Other errors show a plain OK box.
        if (info.m_ErrorType == (byte)EFestivalWishError.EFWE_NoWish)
        {
            TipsBoxControl.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy") , 
                                            OnGotoMallCart ,(object)(ushort)eMallCube_MallCondition.MALLCONDITION_FESTIVALWISH);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(content);
        }
        
    }

    void OnGetBlessRewardSuc(GameMsgBase msg)
    {
        string content = SystemTips.GetTipsContent("Festival_BlessReward_Suc");

        TipsBoxControl.ShowOKTipsBox(content);

        // The reward panel is refreshed only when it is open, and it is rebuilt when it is next
        // opened.
        if (m_BlessReward.gameObject.activeSelf)
        {
            StartCoroutine(m_BlessReward.SetRewardInfo());
        }
    }
    void OnGetBlessRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalBlessRewardFail info = (GameMsg_S2C_GetFestivalBlessRewardFail)msg;

        string content = SystemTips.GetTipsContent("Festival_BlessReward_Error_" + info.m_ErrorType.ToString());

        TipsBoxControl.ShowOKTipsBox(content);
    }

    void OnGetBlessFriendSuc(GameMsgBase msg)
    {
        // A successful bless closes the word popup.
        m_BlessWord.gameObject.SetActive(false);
    }

    void OnGetBlessFriendFail(GameMsgBase msg)
    {
        GameMsg_S2C_BlessFriendFail info = (GameMsg_S2C_BlessFriendFail)msg;

        string content = SystemTips.GetTipsContent("Festival_BlessFriend_Error_" + info.m_ErrorType.ToString());

        // Only the no-chance error offers a Buy button, which opens the mall cart for the festival
        // bless condition.
        if ( info.m_ErrorType == (byte)EFestivalBlessFriendError.EFBFE_NoChance )
        {
            TipsBoxControl.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"),
                                            OnGotoMallCart, (object)(ushort)eMallCube_MallCondition.MALLCONDITION_FESTIVALBLESS);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(content);
        }
        
    }

    void OnGetBlessFromFriend(GameMsgBase msg)
    {
        // Updates the received-bless count from AllActivityData and refreshes the bless list
        // without rebuilding the rest of the window.
        m_BeBlessed.text = SystemTips.GetTipsContent("Festival_BeBlessed", string.Empty, AllActivityData.m_BlessInfo.m_BeBlessed.ToString());
        m_BlessList.RefreshList();
    }
    #endregion


    #region Helper
    void OnGotoMallCart(object idObj)
    {
        // Unboxing needs the exact boxed type, which is why both callers cast the condition to
        // ushort before boxing it as object.
        ushort id = (ushort)idObj;

        // The cart always opens as the CLOTH type, with the single mall condition id as its
        // filter.
        int cartType = (int)CartControl.CartType.CLOTH;

        List<ushort> type = new List<ushort>();
        type.Add(id);

        CartControl.CallMallCart((CartControl.CartType)cartType, type);
    }
    #endregion
}
