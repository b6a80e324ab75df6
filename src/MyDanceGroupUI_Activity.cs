/*
 * Dance group activity panel. It shows the player's position and contribution, the money and MCoin
 * amounts, and one packet item per star level from MyDanceGroupData.m_activityInfo. The power
 * buttons and the packet callback send requests through MyDanceGroupUI_Control. InitActivity,
 * ResetPower, AddPowerNotify and OpenPacket then refresh the labels and the matching packet item.
 * Star level N is always shown by m_starList[N - 1].
 */
using UnityEngine;

public class MyDanceGroupUI_Activity : MonoBehaviour
{
    /// <summary>
    /// These values, 1 to 3, are sent as ints with the add-power request.
    /// </summary>
    public enum ActivityStarType
    {
        EActivityStarType_Normal = 1,
        EActivityStarType_Money,
        EActivityStarType_MCoin,
    }

    [SerializeField]
    MyDanceGroupUI_Control m_Control;
    [SerializeField]
    UIImageButton m_NormalBtn;
    [SerializeField]
    UIImageButton m_MoneyBtn;
    [SerializeField]
    UIImageButton m_MCoinBtn;
    [SerializeField]
    UIImageButton m_RuleBtn;
    [SerializeField]
    UILabel m_CareerLabel;
    [SerializeField]
    UILabel m_ContributionLabel;
    [SerializeField]
    GameObject m_PrefabPacket;
    [SerializeField]
    DanceGroupHanllUI_ActivityStarResItem[] m_StarResList;
    [SerializeField]
    DanceGroupHanllUI_ActivityPacketItem[] m_starList;
    [SerializeField]
    UILabel m_MoneyLabel;
    [SerializeField]
    UILabel m_MCoinLabel;
    [SerializeField]
    PuzzleUI_Help m_Rule;
    /// <summary>
    /// All packet items start hidden; InitActivity shows the ones that have star info.
    /// </summary>
    void Start()
    {
        int length = m_starList.Length;
        for (int i = 0; i < length; i++)
        {
            m_starList[i].gameObject.SetActive(false);
        }
    }
    void OnMCoinBtn()
    {
        m_Control.RequestDanceGroupActivityStarAddPower((int)ActivityStarType.EActivityStarType_MCoin);
    }
    
    void OnMoneyBtn()
    {
        m_Control.RequestDanceGroupActivityStarAddPower((int)ActivityStarType.EActivityStarType_Money);
    }

    void OnNormalBtn()
    {
        m_Control.RequestDanceGroupActivityStarAddPower((int)ActivityStarType.EActivityStarType_Normal);
    }

    void OnRuleBtn()
    {
        if (m_Rule != null)
        {
            m_Rule.gameObject.SetActive(true);
            m_Rule.SetHelp(SystemTips.GetTipsContent("DanceGroup_Rule"), MyDanceGroupData.m_activityInfo.m_strRuleContent);
        }
        
    }

    public void OnOpenPacket(ushort nStarLevel)
    {
        m_Control.RequestDanceGroupActivityStarOpenPacket(nStarLevel);
    }

    /// <summary>
    /// With bForce and an active activity, only the position and contribution labels refresh and
    /// every packet item hides its star object. Otherwise the money labels and each star level's
    /// packet item are filled in too.
    /// </summary>
    public void InitActivity(bool bForce = false)
    {
        if (MyDanceGroupData.m_HasActivity && bForce)
        {
            m_ContributionLabel.text = MyDanceGroupData.m_MyContribution.ToString();
            m_CareerLabel.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);

            for (int i = 0; i < m_starList.Length; i++)
            {
                m_starList[i].ShowStarObject(false);
            }
            return;
        }

        m_CareerLabel.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
        m_ContributionLabel.text = MyDanceGroupData.m_MyContribution.ToString();

        m_MoneyLabel.text = SystemTips.GetTipsContent("DanceGroup_Activity_Money", "", MyDanceGroupData.m_activityInfo.m_nMoneyNum.ToString());
        m_MCoinLabel.text = SystemTips.GetTipsContent("DanceGroup_Activity_MCoin", "", MyDanceGroupData.m_activityInfo.m_nMCoinNum.ToString());

        // Key N maps to m_starList[N - 1], so key 3 goes to the third item. Keys beyond the array
        // length are skipped.
        foreach (ushort key in MyDanceGroupData.m_activityInfo.m_starBaseInfoList.Keys)
        {
            DanceGroupActivityStarBaseInfo stateBaseInfo = MyDanceGroupData.m_activityInfo.m_starBaseInfoList[key];
            if (stateBaseInfo != null && m_starList.Length > (key - 1))
            {
                DanceGroupHanllUI_ActivityPacketItem activityPacket = m_starList[key - 1];
                if (activityPacket != null)
                {
                    activityPacket.gameObject.SetActive(true);
                    activityPacket.InitStarInfo(stateBaseInfo, this);
                }
                else
                {
                    Debug.LogError("MyDanceGroup init activity failed.DanceGroupHanllUI_ActivityPacketItem can not be null.");
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the contribution and the current level's packet power. The length check keeps
    /// m_nStarLevel - 1 inside m_starList.
    /// </summary>
    public void ResetPower()
    {
        m_ContributionLabel.text = MyDanceGroupData.m_MyContribution.ToString();

        if (m_starList.Length >= MyDanceGroupData.m_activityInfo.m_nStarLevel
                && m_starList[MyDanceGroupData.m_activityInfo.m_nStarLevel - 1] != null)
        {
            DanceGroupHanllUI_ActivityPacketItem starPacket = m_starList[MyDanceGroupData.m_activityInfo.m_nStarLevel - 1]
                                                                        .GetComponent<DanceGroupHanllUI_ActivityPacketItem>();

            if (starPacket != null)
            {
                starPacket.ResetPower(MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue);
            }
        }
    }

    /// <summary>
    /// The packet icon appears on the item for the old star level. ResetPower then updates the item
    /// for the current level.
    /// </summary>
    public void AddPowerNotify(GameMsg_S2C_DanceGroupActivityStarAddPowerNotify msg)
    {
        DanceGroupHanllUI_ActivityPacketItem item = m_starList[msg.m_nOldStarLevel - 1];
        if (item != null)
        {
            item.ShowPacketIcon();
        }

        ResetPower();
    }

    /// <summary>
    /// m_starList is indexed with nStarLevel - 1, but m_packetRewardList is looked up with
    /// nStarLevel itself. The reward window shows that level's rewards.
    /// </summary>
    public void OpenPacket(ushort nStarLevel)
    {
        if (m_starList.Length >= nStarLevel)
        {
            DanceGroupHanllUI_ActivityPacketItem item = m_starList[nStarLevel - 1];
            if (item != null)
            {
                item.OpenPacket();

                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.DanceGroupActivityRewardGain;
                param.m_str = string.Empty;
                param.m_rewards = MyDanceGroupData.m_activityInfo.m_packetRewardList[nStarLevel];

                UIMgr.ShowUISync(UIFlag.UI_Reward, param);
            }
        }
    }

    /// <summary>
    /// The tip text is built from the star's name and its low, mid and high contribution values.
    /// </summary>
    public void ShowStarResTips(ushort nStarLevel)
    {
        DanceGroupActivityStarBaseInfo info = MyDanceGroupData.m_activityInfo.m_starBaseInfoList[nStarLevel];
        if (info != null)
        {
            string strContent = SystemTips.GetTipsContent("DanceGroup_AcitivtyResDes", "", info.m_strName, info.m_conLow.ToString(), info.m_conMid.ToString(), info.m_conHigh.ToString());
            TipsBoxControl.ShowOKTipsBox(strContent, null);
        }
    }

    public void ShowFirstLoginReward()
    {
        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.DanceGroupActivityRewardFirstLogin;
        param.m_str = string.Empty;
        param.m_rewards = MyDanceGroupData.m_activityInfo.m_rewardList;
        UIMgr.ShowUISync(UIFlag.UI_Reward, param);
    }
}
