/*
 * Popup that shows one kind of recruit reward. InitRewards sets the title and passes the matching
 * reward data from RecruitData to the row list. The subtitle, which shows the invitee count,
 * appears only for the accumulate type. RefreshReward forwards a claimed tier's level to the list
 * so that row can update its button. An unknown type only logs a warning.
 */
using UnityEngine;

public class RecruitUI_RewardCtrl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_TitleLabel;
    [SerializeField]
    private UILabel m_SubTitleLabel;
    [SerializeField]
    private GameObject m_SubTitleObejct;
    [SerializeField]
    private RecruitUI_RewardItemList m_RewardItemList;

    private RecruitRewardType m_CurrentRewardType;

    public void InitRewards(RecruitRewardType rewardType)
    {
        m_CurrentRewardType = rewardType;

        if (rewardType == RecruitRewardType.Acclumulate)
        {
            m_TitleLabel.text = SystemTips.GetTipsContent("Recruit_AccumulateTitle");

            m_SubTitleObejct.SetActive(true);
            m_SubTitleLabel.text = SystemTips.GetTipsContent("Recruit_AccumulateSubTitle", new string[] {string.Empty, RecruitData.m_nInvitePeopNum.ToString()});

            m_RewardItemList.InitRewardList(rewardType, RecruitData.m_AcculumateRewardDic);
        }
        else if (rewardType == RecruitRewardType.Cycle)
        {
            m_TitleLabel.text = SystemTips.GetTipsContent("Recruit_CycleTitle");

            m_SubTitleObejct.SetActive(false);

            m_RewardItemList.InitRewardList(rewardType, RecruitData.m_CycleRewardList);
        }
        else
        {
            Debug.LogWarning("Unknown recruit reward item.Please check it.");
        }
    }

    public void RefreshReward(RecruitRewardType recruitRewardType, byte level)
    {
        m_RewardItemList.RefreshRewardItem(recruitRewardType, level);
    }

    void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }
}
