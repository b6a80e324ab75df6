/*
 * Shows the reward for the level just reached, taken from a LevUpRewardParam in WndData.ExData. On
 * confirm, if a next level exists, it opens the generic reward window with the next level's
 * reward; otherwise it closes.
 */
#region 命名空间引入
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
#endregion

/// <summary>
/// The reward lists start out empty rather than null, so the item list loop can run without a null
/// check.
/// </summary>
public class LevUpRewardParam
{
    public ushort m_ThisLev;
    public int m_ThisLevMoney;
    public List<RewardItemElem> m_ThisLevReward = new List<RewardItemElem>();

    /// <summary>
    /// A value of 0 means there is no next level, as OnClickConfirmBtn checks.
    /// </summary>
    public ushort m_NextLev;
    public int m_NextLevMoney;
    public List<RewardItemElem> m_NextLevReward = new List<RewardItemElem>();
}

public class RewardUI_ControlForLevUp : UIWnd
{
    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    private UILabel m_Title;
    /// <summary>
    /// 内容
    /// </summary>
    [SerializeField]
    private UILabel m_Content;
    /// <summary>
    /// 提示文字
    /// </summary>
    [SerializeField]
    private UILabel m_Remind;
    /// <summary>
    /// 奖励列表
    /// </summary>
    [SerializeField]
    private RewardUI_RewardList m_RewardList;

    /// <summary>
    /// 奖励参数
    /// </summary>
    private LevUpRewardParam m_RewardParam;

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // The cast throws if ExData is not a LevUpRewardParam.
            m_RewardParam = (LevUpRewardParam)wndData.ExData;
            InitInfo();
        }

        base.OnShowWnd(wndData);
    }
    /// <summary>
    /// 初始化内容
    /// </summary>
    private void InitInfo()
    {
        string[] str = new string[2];
        // Only index 1 carries the level number, for example "12" for level 12.
        str[1] = m_RewardParam.m_ThisLev.ToString();

        m_Title.text = SystemTips.GetTipsContent("Reward_LevelUp");
        m_Content.text = SystemTips.GetTipsContent("Reward_ThisLevelReward", str);
        m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");

        // Only this level's items and money are listed here. The next level's data is kept for the
        // confirm button.
        StartCoroutine(InitRewardItemList(m_RewardParam.m_ThisLevReward, m_RewardParam.m_ThisLevMoney));
    }
    /// <summary>
    /// 初始化物品列表
    /// </summary>
    /// <param name="rewardList">物品列表</param>
    /// <param name="money">金币</param>
    /// <returns></returns>
    private IEnumerator InitRewardItemList(List<RewardItemElem> rewardList, int money)
    {
        IEnumerator itor = m_RewardList.InitItemList(rewardList, money);
        while (itor.MoveNext()) { yield return null; }
    }

    /// <summary>
    /// 点击确定按钮
    /// </summary>
    private void OnClickConfirmBtn()
    {
        // 是否存在下一级
        if (m_RewardParam.m_NextLev > 0)
        {
            // Copies the next level's data into a LevelUp RewardWndParam. For example, m_NextLev
            // 13 shows the "Reward_NextLevelReward" text with "13".
            RewardWndParam m_RwdParam = new RewardWndParam();
            m_RwdParam.m_type = RewardWndType.LevelUp;
            m_RwdParam.m_str = m_RewardParam.m_NextLev.ToString();
            m_RwdParam.m_money = m_RewardParam.m_NextLevMoney;
            m_RwdParam.m_rewards = m_RewardParam.m_NextLevReward;

            UIMgr.ShowUISync(UIFlag.UI_Reward, m_RwdParam, UIID);
        }
        else
            UIMgr.HideUI(UIID);
    }
}
