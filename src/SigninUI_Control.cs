/*
 * Runs the daily sign-in window. It shows day and gift items from SigninData, sends sign-in,
 * make-up and gift-claim requests, and updates the items when server replies arrive. Start
 * registers the three reply handlers. OnShowWnd runs InitSigninInfo, which builds the day and gift
 * arrays only when they are null and then sets ReadyShow. Closing the window nulls both arrays so
 * the next showing rebuilds them from SigninData, and reply handlers touch the items only while
 * the arrays exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SigninUI_Control : UIWnd 
{
    [SerializeField]
    private GameObject m_SigninDaysGroup;
    [SerializeField]
    private GameObject m_SigninGiftsGroup;
    [SerializeField]
    private UILabel m_DayCount;
    [SerializeField]
    private UILabel m_Remind;
    [SerializeField]
    private UISprite m_SigninBar;
    /// <summary>
    /// Null means not yet built for this showing; filled once in InitSigninInfo and cleared on
    /// close.
    /// </summary>
    private SigninUI_DayItem[] m_SigninDays = null;
    private SigninUI_GiftItem[] m_SigninGifts = null;

    //签到进度条长度
    public float[] m_BarLength = new float[7];

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CheckInSystem_Do, OnGetSigninRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CheckInSystem_ReDo, OnGetReSigninRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CheckInSystem_GetReward, OnGetRewardRes);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Started on MainGame.maingame instead of this component, so the coroutine does not depend
        // on this window's GameObject being active.
        MainGame.maingame.StartCoroutine(InitSigninInfo());
    }
    IEnumerator InitSigninInfo()
    {
        if (m_SigninDays == null)
        {
            m_SigninDays = m_SigninDaysGroup.GetComponentsInChildren<SigninUI_DayItem>();
            foreach (SigninUI_DayItem child in m_SigninDays)
            {
                // Each day item takes its state from SigninData.m_WeekDays and its reward from
                // m_DailyAward at its own m_Index. Its coroutine is stepped inline, so the items
                // fill one after another.
                IEnumerator itor = child.SetSigninItem(SigninData.m_WeekDays[child.m_Index], SigninData.m_DailyAward[child.m_Index]);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        if (m_SigninGifts == null)
        {
            m_SigninGifts = m_SigninGiftsGroup.GetComponentsInChildren<SigninUI_GiftItem>();
            foreach (SigninUI_GiftItem child in m_SigninGifts)
            {
                // A gift button is usable only while SigninData reports that gift as available.
                if (SigninData.IsHaveGiftByID(child.m_Index))
                {
                    child.SetBtn(true);
                }
                else
                {
                    child.SetBtn(false);
                }
            }
        }
        //签到提示
        SetRemindWord(SigninData.m_AlreadySigned);
        //进度条刷新
        SetSigninBar(SigninData.m_AlreadySigned);

        // Set only after both arrays are filled and the remind text and bar are drawn.
        ReadyShow = true;
    }
    //签到提示
    private void SetRemindWord(byte alreadySign)
    {
        int daysNeed = 0;   //第几天可以领取大礼包      
        int daysFor = 0;    //距离第几天还有几天

        //计算
        if (alreadySign < 3)
        {
            daysNeed = 3;   //第三天可领取
        }
        else if (alreadySign < 5)
        {
            daysNeed = 5;   //第五天可领取
        }
        else
        {
            daysNeed = 7;   //第七天可领取
        }
        // Thresholds step at 3, 5 and 7 signed days: with 4 days, daysNeed is 5 and daysFor is 1;
        // with 7 or more, daysNeed stays 7.
        daysFor = daysNeed - alreadySign;

        //显示
        string[] word = new string[4];
        // Slot 0 is left null; the tip's values are placed in slots 1 to 3.
        word[1] = alreadySign.ToString();
        word[2] = daysFor.ToString();
        word[3] = daysNeed.ToString();
        m_Remind.text = SystemTips.GetTipsContent("Signin_Remind", word);
        m_DayCount.text = alreadySign.ToString() + "/7";
    }
    //签到进度条
    private void SetSigninBar(byte alreadySign)
    {
        // Zero days hides the bar; otherwise the x scale is m_BarLength at days minus one, so 3
        // days uses m_BarLength[2] and the count must not exceed the array length.
        if (alreadySign == 0)
        {
            m_SigninBar.gameObject.SetActive(false);
        }
        else
        {
            m_SigninBar.gameObject.SetActive(true);
            Vector3 barScale = m_SigninBar.transform.localScale;
            barScale.x = m_BarLength[alreadySign - 1];
            m_SigninBar.transform.localScale = barScale;
        }
    }
    //是否有补签卡
    private bool HaveReSignCard()
    {
        bool b = false;
        // True when the main player holds any item of the make-up card type.
        CItemBase re = NewPlayer.MainPlayer.RoleItem.GetItemByType((ushort)eItemCommonType.eItemCommonType_ReCheckCheck);
        if (re != null)
        {
            b = true;
        }
        return b;
    }
    //去购买补签卡
    private void OnGotoMallCart(object idObj)
    {
        // The data arrives as a boxed ushort, so it must be unboxed as exactly that type.
        ushort id = (ushort)idObj;
        int cartType = 4;       //购物车类型，4为基本道具
        List<ushort> curGoods = new List<ushort>();
        curGoods.Add(id);
        CartControl.CallMallCart((CartControl.CartType)cartType, curGoods);
    }

    #region ======================向服务器发送请求
    public void RequestSign(byte day, byte state)
    {
        // State 0 signs in and state 2 makes up a missed day; state 1 (already signed) and any
        // other value send nothing.
        if (state == 0)    //签到
        {
            MainLogic.SendMsg(new GameMsg_C2S_Check{nDay = day});
        }
        else if (state ==2)  //补签
        {
            if (HaveReSignCard())
            {
                //使用道具
                MainLogic.SendMsg(new GameMsg_C2S_ReCheck { nDay = day });
            }
            else
            {
                string tipsName = string.Empty;
                // The card's name fills the prompt; it stays empty if the item data is not found.
                CItemInfo card = StaticData.ItemDataMgr.GetByID((ushort)eItemCommonType.eItemCommonType_ReCheckCheck);
                if (card != null)
                {
                    tipsName = card.m_strName;      //补签卡名称
                }
                string word = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { string.Empty, tipsName });
                // The Buy answer calls OnGotoMallCart with the make-up card's type id as its data.
                TipsBoxControl.ShowYesNoTipsBox(word, SystemTips.GetTipsContent("All_Buy"), new TipsBoxControl.CallBKWithData(OnGotoMallCart), (ushort)eItemCommonType.eItemCommonType_ReCheckCheck);
            }
        }
    }
    public void RequestGetGift(byte giftId)
    {
        //领取礼包
        MainLogic.SendMsg(new GameMsg_C2S_GetCheckInReward { m_nDayReward = giftId });
    }
    #endregion
    #region =========================接收服务器消息
    /// <summary>
    /// Shared by the normal and make-up sign-in replies. The day item with the matching index is
    /// redrawn as signed with the given reward. The gift item whose index equals
    /// SigninData.m_AlreadySigned is enabled; for example, with the count at 3 the gift with
    /// m_Index 3 becomes claimable.
    /// </summary>
    private void UpdateSigninDays(int day, RewardItemElem reward)
    {
        //更新签到下面的天数显示
        if (m_SigninDays != null)
        {
            foreach (SigninUI_DayItem child in m_SigninDays)
            {
                if(child.m_Index == (byte)day)
                {
                    // Runs on this component, unlike the initial fill.
                    StartCoroutine(child.SetSigninItem(1, reward));
                    break;
                }
            }
        }
        //更新签到礼包上的按钮状态
        if (m_SigninGifts != null)
        {
            foreach (SigninUI_GiftItem child in m_SigninGifts)
            {
                if (child.m_Index == SigninData.m_AlreadySigned)
                {
                    child.SetBtn(true);
                    break;
                }
            }
        }
        //签到提示和进度条
        SetRemindWord(SigninData.m_AlreadySigned);
        SetSigninBar(SigninData.m_AlreadySigned);
        //是否领取了签到道具
        if (reward.m_nItemID != 0)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Signin_GetDailyGiftSuc"));
        }
    }
    private void UpdateSigninGifts(byte id)
    {
        // Disabling a gift whose index is within the signed count makes SetBtn show the
        // already-claimed caption.
        if (m_SigninGifts != null)
        {
            foreach (SigninUI_GiftItem child in m_SigninGifts)
            {
                if (child.m_Index == id)
                {
                    child.SetBtn(false);
                    break;
                }
            }
        }
    }

    private void OnGetSigninRes(GameMsgBase msg)
    {
        GameMsg_S2C_CheckResult ret = (GameMsg_S2C_CheckResult)msg;
        // A non-zero result is ignored, with no message to the player.
        if (ret.m_nResult == 0)    //签到成功
        {
            UpdateSigninDays(ret.m_nDay, ret.m_nDailyItem);
        }
    }
    private void OnGetReSigninRes(GameMsgBase msg)
    {
        GameMsg_S2C_RecheckResult ret = (GameMsg_S2C_RecheckResult)msg;
        if (ret.m_nResult == 0)    //补签成功
        {
            UpdateSigninDays(ret.m_nDay, ret.m_nDailyItem);
        }
    }
    private void OnGetRewardRes(GameMsgBase msg)
    {
        GameMsg_S2C_GetCheckInRewardResult ret = (GameMsg_S2C_GetCheckInRewardResult)msg;
        // Unlike the sign-in replies, a failed claim still shows a tip.
        if (ret.m_nResult == 0)
        {
            UpdateSigninGifts(ret.m_nDay);
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Signin_GetGiftPackageSuc"));
        }
        else    //领取失败
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Signin_GetGiftPackageFail"));
        }
    }
    #endregion

    private void OnClickCloseBtn()
    {
        // Dropping the arrays forces InitSigninInfo to rebuild the items from SigninData on the
        // next showing.
        m_SigninDays = null;
        m_SigninGifts = null;
        UIMgr.ShowUISync(UIFlag.UI_World, null, UIID);
    }
}
