/*
 * Drives the claim-reward button of the quest window: SetState picks its caption, enabled flag,
 * text colour and highlight effect from a quest state and whether the quest is in time.
 */
using UnityEngine;
public class FresherQuestUIStateBtn:MonoBehaviour 
{
    #region 实例变量
    [SerializeField]
    private UILabel m_TxtLabel = null;
    [SerializeField]
    private UIImageButton m_SelfImageButton = null;
    [SerializeField]
    private GameObject m_Effect = null;
    #endregion
    #region 实例方法
    /// <summary>
    /// Components are stored on a 0–255 scale and are turned into Unity's 0–1 range by GetColorHelp
    /// before use.
    /// </summary>
    private Color m_EnableColor = new Color(118, 241, 255);
    private Color m_DisableColor = new Color(128, 128, 128);
    /// <summary>
    /// Starts from an enabled Quest_AcceptQuest caption in the enabled colour. UnAward adds the
    /// effect, Doing and HaveAward disable the button and grey the text, and other states keep the
    /// defaults.
    /// </summary>
    private void SetState(QuestState qState)
    {
        string strTxtLabel = SystemTips.GetTipsContent("Quest_AcceptQuest");
        m_SelfImageButton.isEnabled = true;
        Color txtColor = GetColorHelp(m_EnableColor.r, m_EnableColor.g, m_EnableColor.b);
        switch (qState)
        {
            case QuestState.UnAward:
                m_Effect.SetActive(true);
                strTxtLabel = SystemTips.GetTipsContent("Quest_AcceptPrize");
                break;
            case QuestState.Doing:
                strTxtLabel = SystemTips.GetTipsContent("Quest_AcceptPrize");
                m_SelfImageButton.isEnabled = false;
                txtColor = GetColorHelp(m_DisableColor.r, m_DisableColor.g, m_DisableColor.b);
                break;
            case QuestState.HaveAward:
                strTxtLabel = SystemTips.GetTipsContent("Quest_HaveReward");
                m_SelfImageButton.isEnabled = false;
                txtColor = GetColorHelp(m_DisableColor.r, m_DisableColor.g, m_DisableColor.b);
                break;
            default:
                break;
        }
        m_TxtLabel.color = txtColor;
        m_TxtLabel.text = strTxtLabel;
    }

    public void SetState(QuestState qState , bool validTime)
    {
        // The effect is switched off first, so only the UnAward path can turn it back on.
        m_Effect.SetActive(false);
        if(validTime)
        {
            SetState(qState);
        }
        else
        {
            string strTxtLabel = SystemTips.GetTipsContent("Quest_AcceptPrize");
            Color txtColor = GetColorHelp(m_EnableColor.r, m_EnableColor.g, m_EnableColor.b);
            m_SelfImageButton.isEnabled = false;
            txtColor = GetColorHelp(m_DisableColor.r, m_DisableColor.g, m_DisableColor.b);
            m_TxtLabel.color = txtColor;
            m_TxtLabel.text = strTxtLabel;
        }
    }

    /// <summary>
    /// Divides each component by 255 and sets alpha to 1; for example 118, 241, 255 becomes about
    /// 0.46, 0.95, 1.0.
    /// </summary>
    private Color GetColorHelp(float r, float g, float b)
    {
        float fR = (float)r / 255.0f;
        float fG = (float)g / 255.0f;
        float fB = (float)b / 255.0f;
        return new Color(fR, fG, fB,1.0f);
    }
    #endregion
}
