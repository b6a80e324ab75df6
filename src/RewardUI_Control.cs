/*
 * Shows a reward popup whose texts and item list come from a RewardWndParam passed in
 * WndData.ExData. OnShowWnd stores the parameter and its type, starts the optional opening
 * animation, then fills the title, content and remind labels and starts a coroutine that fills the
 * reward list. While an animation plays, the animation camera is active and the interaction camera
 * is disabled. FinishPlayAnimation restores both cameras, whether it is called directly, passed as
 * a completion callback, or called after an exception. Both buttons close the window through
 * UIMgr.
 */
#region 命名空间引入
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
#endregion

/// <summary>
/// 奖励界面控制
/// </summary>
public class RewardUI_Control : UIWnd
{
    /// <summary>
    /// 交互相机
    /// </summary>
    [SerializeField]
    private Camera m_UICamera;
    /// <summary>
    /// 动画相机
    /// </summary>
    [SerializeField]
    private Camera m_AniCamera;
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
    /// Plays the box or lantern animation and receives FinishPlayAnimation as its completion
    /// callback.
    /// </summary>
    [SerializeField]
    private RewardUI_AnimationControl m_AnimationCon;

    /// <summary>
    /// 奖励参数
    /// </summary>
    private RewardWndParam m_RewardParam;
    /// <summary>
    /// 奖励标记
    /// </summary>
    private RewardWndType m_RewardType;

    public override void OnShowWnd(WndData wndData)
    {
        // If there is no data, the fields keep their values from the last show and no label is
        // refreshed, but the base window is still shown.
        if (wndData != null && wndData.ExData != null)
        {
            // The cast throws if ExData is anything other than a RewardWndParam.
            m_RewardParam = (RewardWndParam)wndData.ExData;
            m_RewardType = m_RewardParam.m_type;
            // PlayAnimation reads m_RewardParam.m_type, so it must run after the field is
            // assigned.
            PlayAnimation(m_RewardParam.m_PlayAni);
            InitInfo();
        }
        base.OnShowWnd(wndData);
    }
    /// <summary>
    /// 初始化内容
    /// </summary>
    private void InitInfo()
    {
        // Index 0 stays null and only index 1 carries m_str. The later calls that put string.Empty
        // at index 0 follow the same layout.
        string[] str = new string[2];
        str[1] = m_RewardParam.m_str;

        // Each branch sets all three labels. A type that matches no branch leaves the labels with
        // whatever text they had before.
        if (m_RewardType == RewardWndType.OnlineTime_NotYetGet)
        {
            m_Title.text = SystemTips.GetTipsContent("Rewaed_OnLineTime");
            m_Content.text = SystemTips.GetTipsContent("Rewaed_TimeNotCome", str);
            // The not-yet-reached case has no remind line, unlike the already-reached case below.
            m_Remind.text = string.Empty;
        }
        else if (m_RewardType == RewardWndType.OnlineTime_AlreadyGet)
        {
            m_Title.text = SystemTips.GetTipsContent("Rewaed_OnLineTime");
            m_Content.text = SystemTips.GetTipsContent("Rewaed_TimeUp", str);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.HourlyBasis)
        {
            m_Title.text = SystemTips.GetTipsContent("Reward_HourlyBasis");
            m_Content.text = SystemTips.GetTipsContent("Reward_HBContent", str);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.LevelUp)
        {
            m_Title.text = SystemTips.GetTipsContent("Reward_LevelUp");
            m_Content.text = SystemTips.GetTipsContent("Reward_NextLevelReward", str);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.FirstRecharge)
        {
            m_Title.text = SystemTips.GetTipsContent("Reward_FirstRecharge");
            // First recharge content takes no arguments, so m_str is ignored for this type.
            m_Content.text = SystemTips.GetTipsContent("Reward_FirstReward");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.SignInPackage)
        {
            m_Title.text = SystemTips.GetTipsContent("Signin_Package");
            m_Content.text = SystemTips.GetTipsContent("Signin_PackageReward", str);
            // Sign-in packages use a different remind key from the other reward types.
            m_Remind.text = SystemTips.GetTipsContent("Reward_RemindBagFull");
        }
        else if (m_RewardType == RewardWndType.OpenBox)
        {
            m_Title.text = SystemTips.GetTipsContent("MsgBox_OpenBox_Title");
            m_Content.text = SystemTips.GetTipsContent("MsgBox_OpenBox_Content", str);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.OpenPackage)
        {
            m_Title.text = SystemTips.GetTipsContent("MsgBox_OpenPackage_Title");
            m_Content.text = SystemTips.GetTipsContent("MsgBox_OpenPackage_Content", str);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.VIPLevelUp)
        {
            // VIP level up reuses the ordinary level-up title and changes only the content.
            m_Title.text = SystemTips.GetTipsContent("Reward_LevelUp");
            m_Content.text = SystemTips.GetTipsContent("MsgBox_VIPLevelUp_Content", str);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.RoomEndReward)
        {
            m_Title.text = SystemTips.GetTipsContent("RoomEndReward_Title");
            m_Content.text = SystemTips.GetTipsContent("RoomEndReward_Conent");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        #region 2012圣诞节活动
        else if (m_RewardType == RewardWndType.FestivalFreeGift)
        {
            m_Title.text = SystemTips.GetTipsContent("Festival_Title");
            m_Content.text = SystemTips.GetTipsContent("Festival_Content");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.FestivalWish)
        {
            m_Title.text = SystemTips.GetTipsContent("Festival_Wish_Title");
            m_Content.text = SystemTips.GetTipsContent("Festival_Content_1");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.BlessReward)
        {
            m_Title.text = SystemTips.GetTipsContent("Festival_BlessTitle");
            m_Content.text = SystemTips.GetTipsContent("Festival_BlessFriend_Suc");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.LuckDraw)
        {
            m_Title.text = SystemTips.GetTipsContent("LuckDraw_Title");
            m_Content.text = SystemTips.GetTipsContent("LuckDraw_Content");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        #endregion
        #region 2012端午节活动
        else if (m_RewardType == RewardWndType.PuzzleInfo)//显示拼图信息提示
        {
            m_Title.text = SystemTips.GetTipsContent("Puzzle_Title");
            m_Content.text = SystemTips.GetTipsContent("Puzzle_Info", str);
            m_Remind.text = string.Empty;
        }
        else if (m_RewardType == RewardWndType.PuzzleReward)//整合成功奖励提示
        {
            m_Title.text = SystemTips.GetTipsContent("Puzzle_Title");
            m_Content.text = SystemTips.GetTipsContent("Puzzle_Reward", str);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        #endregion
        #region 2012转生活
        else if (m_RewardType == RewardWndType.FresherReward)
        {
            m_Title.text = SystemTips.GetTipsContent("FresherReward_Title");
            m_Content.text = SystemTips.GetTipsContent("FresherReward_Reward");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        #endregion
        else if (m_RewardType == RewardWndType.UCVIPReward)
        {
            m_Title.text = SystemTips.GetTipsContent("UcVIPPricilegeTitle");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
            if (m_RewardParam != null)
            {
                // The cast throws unless m_ReservedData is a string[] or null.
                string[] reserveData = (string[])m_RewardParam.m_ReservedData;
                // With fewer than two entries the content label is not updated and keeps its
                // previous text.
                if (reserveData != null && reserveData.Length >= 2)
                {
                    // reserveData[0] and reserveData[1] fill argument slots 1 and 2 after the
                    // empty slot 0.
                    string rewardTips = SystemTips.GetTipsContent("UcVIPDetailContent", new string[] { string.Empty, reserveData[0], reserveData[1] });
                    m_Content.text = rewardTips;
                }
            }
        }
        else if (m_RewardType == RewardWndType.Recompenstate)
        {
            // The title and content are taken verbatim from the reserved data instead of tip keys.
            // For example, {"T","C"} gives title "T" and content "C".
            string[] reserveData = (string[])m_RewardParam.m_ReservedData;
            if (reserveData != null && reserveData.Length >= 2)
            {
                m_Title.text = reserveData[0];
                m_Content.text = reserveData[1];
            }
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.DanceGroupActivityReward)//舞团活动通知领取
        {
            m_Title.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardTitle");
            m_Content.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardContent");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.DanceGroupActivityRewardGain)//舞团活动领取成功
        {
            m_Title.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardTitle");
            m_Content.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardGainContent");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.DanceGroupActivityRewardFirstLogin)//舞团活动首次登录奖励
        {
            m_Title.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardTitle");
            m_Content.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardFirsLoginContent");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.LanternStarReward)//灯光之星活动领取通知
        {
            m_Title.text = SystemTips.GetTipsContent("LanternStar_RewardTitle");
            m_Content.text = SystemTips.GetTipsContent("LanternStar_RewardContent");
            // This notification leaves the remind line empty. The gained case below shows it.
            m_Remind.text = string.Empty;
        }
        else if (m_RewardType == RewardWndType.LanternStarRewardGained)//灯光之星活动领取成功
        {
            m_Title.text = SystemTips.GetTipsContent("LanternStar_RewardTitle");
            m_Content.text = SystemTips.GetTipsContent("LanternStar_RewardGainedContent");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == RewardWndType.LanternStarDustReward)//灯光之星奖励灯光之尘
        {
            // Both the title and the content insert LanternData.m_StarDustName into argument slot
            // 1.
            m_Title.text = SystemTips.GetTipsContent("LanternDust_RewardTitle", new string[] { string.Empty, LanternData.m_StarDustName });
            m_Content.text = SystemTips.GetTipsContent("LanternDust_RewardContent", new string[] { string.Empty, LanternData.m_StarDustName });
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        // The item list is filled for every type, including types that no branch above matched.
        StartCoroutine(InitRewardItemList(m_RewardParam));
    }
    /// <summary>
    /// 初始化物品列表
    /// </summary>
    /// <param name="m_RewardParam">奖励参数</param>
    /// <returns></returns>
    private IEnumerator InitRewardItemList(RewardWndParam m_RewardParam)
    {
        // The inner enumerator is stepped by hand and whatever it yields is discarded. Each step
        // waits exactly one frame, so a WaitForSeconds yielded inside would not delay anything.
        IEnumerator itor = m_RewardList.InitItemList(m_RewardParam);
        while (itor.MoveNext()) { yield return null; }
    }

    /// <summary>
    /// 播放开宝箱动画
    /// </summary>
    /// <param name="isPlay"></param>
    private void PlayAnimation(bool isPlay)
    {
        // The catch makes sure a failure while starting the animation cannot leave the interaction
        // camera disabled.
        try
        {
            if (isPlay)
            {
                // From here until FinishPlayAnimation runs, the animation camera is on and the
                // interaction camera is off.
                m_AniCamera.gameObject.SetActive(true);
                m_UICamera.enabled = false;
                // 开宝箱奖励或者 开礼包奖励
                if (m_RewardParam.m_type == RewardWndType.OpenBox || m_RewardParam.m_type == RewardWndType.OpenPackage || m_RewardParam.m_type == RewardWndType.LanternStarRewardGained)
                    StartCoroutine(m_AnimationCon.PlayBoxAnimation(m_RewardParam.m_rewards, 8,this.FinishPlayAnimation));
                else if (m_RewardParam.m_type == RewardWndType.LanternStarDustReward)
                    m_AnimationCon.PlayLanternAnimation(this.FinishPlayAnimation);
                else
                    this.FinishPlayAnimation();
            }
            else
            {
                // With no animation requested, the cameras are put straight into their normal
                // state.
                this.FinishPlayAnimation();
            }
        }
        catch (System.Exception e)
        {
            // The cameras are restored before the error is logged.
            this.FinishPlayAnimation();
            Debug.LogError("Play box animation error." + e);
        }
    }

    /// <summary>
    /// Sets fixed states, so calling it more than once leaves the same result.
    /// </summary>
    private void FinishPlayAnimation()
    {
        m_AniCamera.gameObject.SetActive(false);
        m_UICamera.enabled = true;
    }

    /// <summary>
    /// 点击确定按钮
    /// </summary>
    private void OnClickConfirmBtn()
    {
        // Confirm and close both just hide this window by its UIID.
        UIMgr.HideUI(UIID);
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
