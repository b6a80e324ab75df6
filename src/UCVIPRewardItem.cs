 /*
  * Shows one reward row for a single level and lets the player view or claim its rewards. InitUI
  * stores the level and sets the title, and both InitUI and RefreshItem route the status through
  * SetStatus, which swaps the claimed marker and the claim button. The click handlers either open
  * a reward window from cached UCVIPData or send a request for the stored level and wait for its
  * success and fail replies.
  */
 using UnityEngine;

public class UCVIPRewardItem : MonoBehaviour {

    [SerializeField] private UILabel UCVIPItem_Title; 
    [SerializeField]private UIImageButton btn_getReward;
    [SerializeField] private GameObject mHaveReward;

    private int mLevel;
    /// <summary>
    /// Last applied status. SetStatus skips all object changes when the new status equals it, so a
    /// first status equal to the enum's default value leaves the prefab's own active states in
    /// place.
    /// </summary>
    private UCVIPRewardStatus mStatus;

    public int Level
    {
        get
        {
            return mLevel;
        }
    }
    
    public void InitUI(int level, UCVIPRewardStatus sta)
    {
        mLevel = level;
        UCVIPItem_Title.text = SystemTips.GetTipsContent("UcVIPPricilege_Item_Title", new string[]
        {
            string.Empty,mLevel+string.Empty
        });
        SetStatus(sta);
    }

    public void RefreshItem(UCVIPRewardStatus sta)
    {
        SetStatus(sta);
    }
    
    /// <summary>
    /// Only HaveReward hides the claim button and shows the claimed marker. CantReward and
    /// CanReward both leave the button visible and the marker hidden.
    /// </summary>
    private void SetStatus(UCVIPRewardStatus sta)
    {
        if (mStatus != sta)
        {
            switch (sta)
            {
                case UCVIPRewardStatus.CantReward:
                    mHaveReward.SetActive(false);
                    this.btn_getReward.gameObject.SetActive(true);
                    break;
                case UCVIPRewardStatus.CanReward:
                    mHaveReward.SetActive(false);
                    this.btn_getReward.gameObject.SetActive(true);
                    break;
                case UCVIPRewardStatus.HaveReward:
                    mHaveReward.SetActive(true);
                    this.btn_getReward.gameObject.SetActive(false);
                    break;
            }
            mStatus = sta;
        }
    }
    
    /// <summary>
    /// button点击事件，查看奖励详情
    /// </summary>
    void OnClick_viewDetails()
    {
        // Cached reward items open the window at once, with level and low level passed as strings
        // in the reserved data. Otherwise the server is asked for this level's details.
        UCVIPInfo temp = UCVIPData.getInstance().GetUCVIPInfo(mLevel);
        if (temp != null && temp.mRewardItems != null)
        {
            RewardWndParam param = new RewardWndParam();
            string[] reserveData = {temp.mLevel + string.Empty,temp.mLowLevel+string.Empty};
            param.m_ReservedData = reserveData;
            param.m_type = RewardWndType.UCVIPReward;
            param.m_rewards = temp.mRewardItems;
            UIMgr.ShowUISync(UIFlag.UI_Reward,param);
        }
        else
        {
            GameMsg_C2S_GetUCVIPRewardDetail detail = new GameMsg_C2S_GetUCVIPRewardDetail();
            detail.UCVIPlevel = mLevel;
            MainLogic.SendMsg(detail);
            MsgWaitControl.StartWaiting(new GameMsgType[] {GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc,GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail});
        }
    }
    
    /// <summary>
    /// 领取奖励点击事件
    /// </summary>
    void OnClick_getReward()
    {
        // The success reply is handled in UI_UCVIPControl, which rereads this level's status and
        // calls RefreshItem.
        GameMsg_C2S_GetUCVIPReward reward = new GameMsg_C2S_GetUCVIPReward();
        reward.UCVIPlevel = mLevel;
        MainLogic.SendMsg(reward);
        MsgWaitControl.StartWaiting(new GameMsgType[] {GameMsgType.MSG_S2C_GainUCVIPRewardSuc,GameMsgType.MSG_S2C_GainUCVIPRewardFail});
        
    }
}
