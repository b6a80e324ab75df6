/*
 * One reward box in the star reward list: InitRewardItem draws it opened or closed from a
 * LanternStarRewardInfo, and clicking a closed box sends a claim request for its reward index.
 */
using UnityEngine;

public class LanternInfo_StarRewardItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_CloseBox;
    [SerializeField]
    private UISprite m_OpenBox;
    [SerializeField]
    private GameObject m_Effect;

    [SerializeField]
    private UIButtonMessage m_RewardBtn;
    [SerializeField]
    private UIButtonScale m_RewardBtnScale;

    private byte m_RewardIndex;
    public byte RewardIndex
    {
        get { return m_RewardIndex; }
    }

    public void InitRewardItem(LanternStarRewardInfo info)
    {
        m_RewardIndex = info.m_RewardIndex;

        if (info.m_HasGained)
        {
            m_CloseBox.gameObject.SetActive(false);
            m_OpenBox.gameObject.SetActive(true);
            // An empty function name leaves the button with no handler for gained boxes, and a
            // pressed scale of one removes the press shrink.
            m_RewardBtn.functionName = string.Empty;
            m_RewardBtnScale.pressed = Vector3.one;

            m_Effect.SetActive(false);
        }
        else
        {
            m_CloseBox.gameObject.SetActive(true);
            m_OpenBox.gameObject.SetActive(false);
            m_RewardBtn.functionName = "OnClickOpenBox";
            m_RewardBtnScale.pressed = new Vector3(0.75f, 0.75f, 1f);

            // The glow appears only on unclaimed boxes the player already has enough stars to
            // claim.
            if (LanternData.m_StarCount >= info.m_StarDemanded)
            {
                m_Effect.SetActive(true);
            }
            else
            {
                m_Effect.SetActive(false);
            }
        }
    }

    void OnClickOpenBox()
    {
        GameMsg_C2S_RequestStarReward rewardMsg = new GameMsg_C2S_RequestStarReward();
        // The success reply reaches LanternInfoUI_Control, which redraws this box through
        // LanternInfo_StarRewardList.ResetRewardInfo.
        rewardMsg.m_RewardIndex = m_RewardIndex;
        MainLogic.SendMsg(rewardMsg);
    }
}
