/// <summary>
/// Timeline marker for a round, with its duration, round number and show-time flag, read by
/// COsuMatch.SetMatchEvent.
/// </summary>
public class COsuOperatorRoundTag : COsuOperator {
    public float m_Duration;
    public int m_nRound;
    public bool m_bShowTime;
    public COsuOperatorRoundTag() : base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_ROUNDTAG) { }
}
