/*
 * Defines the data for the time egg reward window and the window itself. OnShowWnd takes that data
 * from ExData, sets the headline by open type, and starts coroutines that advance the reward list
 * builders by one step per frame. Extra rewards get a gift line whose relation word is couple or
 * friend. Closing by either button hides the window and sends a stop-use-item amusement action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeEggRewardWndParam
{
    public OpenEggType m_type;

    public int m_money;

    public uint m_CoupleId;

    public List<RewardItemElem> m_rewards = new List<RewardItemElem>();
    //额外物品奖励
    public List<RewardItemElem> m_extraRewards = new List<RewardItemElem>();
    //额外物品描述
    public string m_str = string.Empty;
}

/// <summary>
/// 时空蛋开获得奖励界面
/// </summary>
public class TimeEggRewardUI_Ctrl : UIWnd
{
    [SerializeField]
    private RewardUI_RewardList m_RewardList;

    [SerializeField]
    private RewardUI_RewardList m_ExtraRewardList;

    [SerializeField]
    private UILabel m_Remind;

    [SerializeField]
    private UILabel m_LabelContent;

    [SerializeField]
    private UILabel m_LabelExtraContent;

    private TimeEggRewardWndParam m_RewardParam;

    private OpenEggType m_RewardType;

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_RewardParam = (TimeEggRewardWndParam)wndData.ExData;
            m_RewardType = m_RewardParam.m_type;           
            InitInfo();
        }

        base.OnShowWnd(wndData);
    }

    private void InitInfo()
    {
        // Index 0 stays null. Index 1 holds the extra description for the together headline and
        // later the relation word for the gift line.
        string[] val = new string[2];
        val[1] = m_RewardParam.m_str;

        // Any other open type leaves the content and remind text as they were.
        if (m_RewardType == OpenEggType.OpenAlone)
        {
            m_LabelContent.text = SystemTips.GetTipsContent("TimeEgg_RewardTipsSelf");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == OpenEggType.Together)
        {
            m_LabelContent.text = SystemTips.GetTipsContent("TimeEgg_RewardTipsTogether", val);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        StartCoroutine(InitRewardItemList(m_RewardParam.m_rewards, m_RewardParam.m_money));

        if (m_RewardParam.m_extraRewards.Count > 0)
        {
            string str = "TimeEggRelation_Friend";
            // The couple wording is used only when the couple ID is non-zero and matches the
            // player's current couple role ID.
            if (m_RewardParam.m_CoupleId != 0 && CoupleData.m_MyCoupleInfo != null && m_RewardParam.m_CoupleId == CoupleData.m_MyCoupleInfo.m_CoupleRoleId)
            {
                str = "TimeEggRelation_Couple";
            }
            val[1] = SystemTips.GetTipsContent(str);
            m_LabelExtraContent.text = SystemTips.GetTipsContent("TimeEgg_GiftTips", val);
            StartCoroutine(InitExtraItemList(m_RewardParam.m_extraRewards));
        }
    }

    private IEnumerator InitRewardItemList(List<RewardItemElem> rewardList, int money)
    {
        IEnumerator itor = m_RewardList.InitItemList(rewardList, money);
        // Drives the list builder by hand, waiting one frame after each step. Values the builder
        // yields are ignored.
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    private IEnumerator InitExtraItemList(List<RewardItemElem> rewardList)
    {
        IEnumerator itor = m_ExtraRewardList.InitItemList(rewardList,0);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    private void OnClickConfirmBtn()
    {
        CloseEnd();
    }

    private void OnClickCloseBtn()
    {
        CloseEnd();
    }

    private void CloseEnd()
    {
        // Hides the window first, then tells the server to stop using the item.
        UIMgr.HideUI(UIID);

        //告诉server停止使用道具
        //C-S
        AmusementActionParam_StopUseItem param = new AmusementActionParam_StopUseItem();
        MainLogic.SendMsg(new GameMsg_C2S_DoAmusementAction
        {
            m_ActionType = param.ActionType,
            m_Param = param
        });
    }
}
