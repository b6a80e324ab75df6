using UnityEngine;

/// <summary>
/// The traditional time line of the heart-beat match: the traditional match's, on the heart-beat
/// stage's traditional rounds, reported to the heart-beat match, with the heart-beat operator.
/// </summary>
public class CHeartBeatTraAni : CTranditionalAnimation
{
    protected override TranditionalClassicOperator CreateOperator(GameObject sound)
    {
        TranditionalHeartBeatOperator op = new TranditionalHeartBeatOperator();
        op.Ani_HB = this;
        op.Sound_HB = sound.GetComponent<CHeartBeatSound>();
        return op;
    }

    protected override TranditionalRoundInfo GetRoundInfo(int round)
    {
        return ((CHeartBeatMatch)Match).StageDatail.RoundInfoMap[round].m_TranditionalInfo;
    }

    protected override void ReportRound(int round, WrappedInt roundMark, WrappedInt rank, int nContinuousPCount)
    {
        ((CHeartBeatMatch)Match).HandleRoundMarkTra(round, roundMark, rank, nContinuousPCount);
    }
}
