/// <summary>
/// One heart-beat round: type 1 is a drum round (m_TaiguInfo), type 2 a traditional round
/// (m_TranditionalInfo).
/// </summary>
public class HeartBeatRoundInfo
{
    public int m_RoundType;
    public TaiguRoundInfo m_TaiguInfo = new TaiguRoundInfo();
    public TranditionalRoundInfo m_TranditionalInfo = new TranditionalRoundInfo();
}
