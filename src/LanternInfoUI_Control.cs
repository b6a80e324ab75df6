/*
 * Shows the lantern panel's star, star dust and crystal sections from the static LanternData and
 * keeps them current as server replies arrive. InitLanternInfo hides the reward-list and dust
 * sub-panels and fills all three sections. The handlers registered in Start rerun the matching
 * setter after a success and show the server's error tip after a failure. SetCrystalInfo decides,
 * through m_NeedCountdown, whether Update redraws the crystal recovery timer each frame. The
 * buttons open the star reward list, start the dust rubbing flow (or first request its story), or
 * open the crystal trade window.
 */
using UnityEngine;

public class LanternInfoUI_Control : NetMonoBehaviour
{
    [SerializeField]
    private LanternInfo_StarRewardList m_StarRewardList;
    [SerializeField]
    private GameObject m_StarEffect;
    [SerializeField]
    private UILabel m_StarCount;

    [SerializeField]
    private LanternInfo_DustControl m_DustControl;
    [SerializeField]
    private GameObject m_DustEffect;
    [SerializeField]
    private UILabel m_DustCount;
    [SerializeField]
    private UILabel m_RubLantern;

    [SerializeField]
    private UILabel m_CrystalCount;
    [SerializeField]
    private UILabel m_CrystalTime;

    [SerializeField]
    private UIWnd m_UiBelongTo;

    /// <summary>
    /// Set only by SetCrystalInfo: true only while crystals are below the maximum and
    /// LanternData.m_CrystalCountdown was positive at that moment.
    /// </summary>
    private bool m_NeedCountdown = false;
    /// <summary>
    /// Cached by SetDustInfo and read by OnClickDustBtn, so it reflects the dust count as of the
    /// last SetDustInfo call.
    /// </summary>
    private bool m_CanRubLantern = false;

	// Use this for initialization
	void Start () 
    {
        // Each success handler refreshes only the section it concerns; each failure handler shows
        // the server's error text.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetStarRewardSuc, OnGetStarRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetStarRewardFail, OnGetStarRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RubLanternSuc, OnRubLanternRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RubLanternFail, OnRubLanternRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyCrystalSuc, OnBuyCrystalSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CrystalRecover, OnCrystalRecover);
    }

    // Update is called once per frame
    void Update()
    {
        // This class never changes m_CrystalCountdown, so the shown time moves only as LanternData
        // updates it; a negative value shows "--:--" but keeps the flag set until SetCrystalInfo
        // runs again.
        if (m_NeedCountdown)
        {
            SetRemaindTime(LanternData.m_CrystalCountdown);
        }
    }

    public void InitLanternInfo()
    {
        // Both sub-panels are hidden on every init so the panel opens on the summary view.
        m_StarRewardList.gameObject.SetActive(false);
        m_DustControl.gameObject.SetActive(false);

        SetStarInfo();
        SetDustInfo();
        SetCrystalInfo();
    }

    void SetStarInfo()
    {
        m_StarCount.text = LanternData.m_StarCount.ToString();
        m_StarEffect.SetActive(LanternData.AchieveStarReward());
    }

    void SetDustInfo()
    {
        m_DustCount.text = LanternData.m_StarDustCount.ToString();

        // Integer division gives whole rubs the dust covers, e.g. 25 dust with 10 demanded gives
        // 2; m_StarDustDemanded must be nonzero.
        int lanternCount = LanternData.m_StarDustCount / LanternData.m_StarDustDemanded;
        // Five template arguments: the dust name appears twice, with the per-rub cost and the rub
        // count.
        m_RubLantern.text = SystemTips.GetTipsContent("LanternDust_RubTips", new string[5] { string.Empty, LanternData.m_StarDustName,
        LanternData.m_StarDustDemanded.ToString(), LanternData.m_StarDustName, lanternCount.ToString() });
        // Any count of at least one enables rubbing and the dust glow.
        m_CanRubLantern = (lanternCount > 0) ? true : false;
        m_DustEffect.SetActive(m_CanRubLantern);
    }

    void SetCrystalInfo()
    {
        // A full store shows "MAX", and the same test below stops the timer, since there is
        // nothing left to recover.
        if (LanternData.m_CurCrystalCount >= LanternData.m_MaxCrystalCount)
        {
            m_CrystalCount.text = "MAX";
        }
        else
        {
            m_CrystalCount.text = LanternData.m_CurCrystalCount.ToString();
        }

        if (LanternData.m_CurCrystalCount >= LanternData.m_MaxCrystalCount)
        {
            m_NeedCountdown = false;
            m_CrystalTime.text = "--:--";
        }
        else if (LanternData.m_CrystalCountdown > 0)
        {
            m_NeedCountdown = true;
        }
        else
        {
            m_NeedCountdown = false;
            m_CrystalTime.text = "--:--";
        }
    }

    void SetRemaindTime(float times)
    {
        if (times >= 0)
        {
            // The value is treated as seconds and hours are dropped, e.g. 3725 gives 125 % 3600 =
            // 125, minute 2, second 5, shown "02:05"; an hour or more wraps.
            int minute = (int)(times % 3600) / 60;
            int second = (int)times % 60;

            //文本显示
            m_CrystalTime.text = minute.ToString("D2") + ":" + second.ToString("D2");
        }
        else
        {
            m_CrystalTime.text = "--:--";
        }
    }

    void OnClickStarBtn()
    {
        // Activated before InitRewardList; if the list's Start has not run yet, InitRewardList
        // only stores the index and Start scrolls to it later.
        m_StarRewardList.gameObject.SetActive(true);
        m_StarRewardList.InitRewardList(LanternData.GetCurStarRewardIndex());
    }

    void OnClickDustBtn()
    {
        if (m_CanRubLantern)
        {
            // With the story flag set, the story is requested from the server first and the UI
            // waits for either the story result or its failure; otherwise the rubbing panel opens
            // directly.
            if (LanternData.m_StarDustStroy)
            {
                GameMsg_C2S_RequestLanternStory msg = new GameMsg_C2S_RequestLanternStory();
                msg.m_StoryType = (byte)LanternStroyType.StarDust;
                MainLogic.SendMsg(msg);
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestLanternStoryRes,
                                            GameMsgType.MSG_S2C_RequestLanternStoryFail);
            }
            else
            {
                m_DustControl.gameObject.SetActive(true);
                m_DustControl.SetRubGuide();
            }
            
        }
        else
        {
            // Not enough dust for one rub: the tip states the per-rub cost and dust name.
            string tips = SystemTips.GetTipsContent("LanternDust_CanNotRub",
                                                    new string[3] { string.Empty, LanternData.m_StarDustDemanded.ToString(), 
                                                    LanternData.m_StarDustName});
            TipsBoxControl.ShowOKTipsBox(tips);
        }
    }

    void OnClickCrystalBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_LanternCrystalTrade);
    }

    void OnGetStarRewardSuc(GameMsgBase msg)
    {
        // The cast relies on this handler being registered only for the star reward success
        // message.
        GameMsg_S2C_GetStarRewardSuc starMsg = (GameMsg_S2C_GetStarRewardSuc)msg;

        SetStarInfo();
        // The reward list is refreshed only while it is visible.
        if (m_StarRewardList.gameObject.activeSelf)
        {
            m_StarRewardList.ResetRewardInfo(starMsg.m_RewardIndex);
        }
    }

    void OnGetStarRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetStarRewardFail failMsg = (GameMsg_S2C_GetStarRewardFail)msg;

        string tips = SystemTips.GetTipsContent(failMsg.m_strError);
        TipsBoxControl.ShowOKTipsBox(tips);
    }

    void OnRubLanternRewardSuc(GameMsgBase msg)
    {
        // Recounts dust after a rub; if the rubbing panel is still open its guide is reshown per
        // LanternData.m_StarDustGuide, which a successful rub clears.
        SetDustInfo();
        if (m_DustControl.gameObject.activeSelf)
        {
            m_DustControl.SetRubGuide();
        }
    }

    void OnRubLanternRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_RubLanternFail failMsg = (GameMsg_S2C_RubLanternFail)msg;

        string tips = SystemTips.GetTipsContent(failMsg.m_strError);
        TipsBoxControl.ShowOKTipsBox(tips);

        // A failed rub also closes the rubbing panel.
        m_DustControl.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both crystal events just recompute the section, which also starts or stops the countdown.
    /// </summary>
    void OnBuyCrystalSuc(GameMsgBase msg)
    {
        SetCrystalInfo();
    }

    void OnCrystalRecover(GameMsgBase msg)
    {
        SetCrystalInfo();
    }
}
