/// <summary>
/// Decodes one stage target: an achieved flag, then the description, achieved score and required
/// score, all three as strings.
/// </summary>
public class LanternTargetInfo
{
    public bool m_IsAchieve;
    public string m_TargetDes = string.Empty;
    public string m_ScoreAchieve = string.Empty;
    public string m_ScoreRequest = string.Empty;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_IsAchieve = DataIn.GetBool();
        m_TargetDes = DataIn.GetPerfixString();
        m_ScoreAchieve = DataIn.GetPerfixString();
        m_ScoreRequest = DataIn.GetPerfixString();
    }
}
