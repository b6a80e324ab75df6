/*
 * Sets a quest action button's caption, colour and enabled state from a QuestState, and records
 * that state in m_CurState.
 */
using UnityEngine;

public class QuestUI_StateBtn : MonoBehaviour
{
    [SerializeField]
    private UILabel m_TxtLabel;
    [SerializeField]
    private UIImageButton m_SelfImageButton;

    [HideInInspector]
    public QuestState m_CurState;

    /// <summary>
    /// These colours hold channel values on a 0–255 scale rather than Unity's 0–1 scale. They are
    /// only used after GetColorHelp divides each channel by 255.
    /// </summary>
    Color m_EnableColor = new Color(118f, 241f, 255f);//ff76f1ff    
    Color m_DisableColor = new Color(128f, 128f, 128f);//ff808080  

    public void SetState(QuestState qState)
    {
        // Defaults cover any state not listed in the switch: the accept caption, an enabled button
        // and the enabled colour.
        string txtStr = SystemTips.GetTipsContent("Quest_AcceptQuest");
        m_SelfImageButton.isEnabled = true;
        var txtColor = GetColorHelp(m_EnableColor.r, m_EnableColor.g, m_EnableColor.b);
        switch (qState)
        {
            case QuestState.UnAward:
                txtStr = SystemTips.GetTipsContent("Quest_AcceptPrize");
                break;
            // Doing shows the same prize caption as UnAward, but disabled and grey.
            case QuestState.Doing:
                txtStr = SystemTips.GetTipsContent("Quest_AcceptPrize");
                m_SelfImageButton.isEnabled = false;
                txtColor = GetColorHelp(m_DisableColor.r, m_DisableColor.g, m_DisableColor.b);
                break;
            case QuestState.HaveAward:
                txtStr = SystemTips.GetTipsContent("Quest_HaveReward");
                m_SelfImageButton.isEnabled = false;
                txtColor = GetColorHelp(m_DisableColor.r, m_DisableColor.g, m_DisableColor.b);
                break;
            default:
                break;
        }

        m_TxtLabel.color = txtColor;
        m_TxtLabel.text = txtStr;
        m_CurState = qState;
    }


    /// <summary>
    /// Converts 0–255 channels into an opaque Unity colour. For example, 128 becomes 128/255 ≈
    /// 0.502.
    /// </summary>
    Color GetColorHelp(float r, float g, float b)
    {
        float rr = r / 255;
        float gg = g / 255;
        float bb = b / 255;

        return new Color(rr, gg, bb, 1);
    }

}
