using UnityEngine;

/// <summary>
/// The traditional time line of the heart-beat match, judged as in the traditional match: the
/// drum beat's distance from the check line, in seconds of cursor travel, gives the round's rank.
/// </summary>
public class CHeartBeatTraAni : MonoBehaviour
{
    [SerializeField]
    private CHeartBeatMatch m_Match;
    [SerializeField]
    private Transform m_Cursor;
    [SerializeField]
    private Transform m_TimeLineBegin;
    [SerializeField]
    private Transform m_TimeLineEnd;
    [SerializeField]
    private Transform m_CheckLine;

    private float m_fTimeLineSpeed;
    private int m_nRound;
    private bool m_bRoundOpen;
    private int m_nContinuousPCount;
    private COsuResult m_Result = new COsuResult();

    public float TimeLineSpeed
    {
        get { return m_fTimeLineSpeed; }
        set { m_fTimeLineSpeed = value; }
    }

    public void OnUpdate()
    {
        Vector3 pos = m_Cursor.position;
        pos.x += m_fTimeLineSpeed * Time.deltaTime;
        if (pos.x > m_TimeLineEnd.position.x)
        {
            pos.x -= m_TimeLineEnd.position.x - m_TimeLineBegin.position.x;
        }
        m_Cursor.position = pos;
    }

    private void OnAdjustSpeed(TimeLineElement tle)
    {
        m_fTimeLineSpeed = (float)tle.GetParamByIndex(0);
    }

    private void OnRoundBegin(TimeLineElement tle)
    {
        m_nRound = (int)tle.GetParamByIndex(0);
        m_bRoundOpen = true;
    }

    private void OnRoundEnd(TimeLineElement tle)
    {
        if (m_bRoundOpen)
        {
            Judge(BeatResultRank.Miss);
        }
    }

    private void OnDrumBeat()
    {
        if (m_bRoundOpen && m_fTimeLineSpeed > 0)
        {
            Judge(CTranditionalAnimation.CalcRank(Mathf.Abs(m_Cursor.position.x - m_CheckLine.position.x) / m_fTimeLineSpeed));
        }
    }

    private void Judge(BeatResultRank rank)
    {
        m_bRoundOpen = false;
        m_nContinuousPCount = (rank == BeatResultRank.Perfect) ? m_nContinuousPCount + 1 : 0;
        m_Result.AddRank(rank);
        m_Match.HandleRoundMarkTra(m_nRound, m_Result.LatestBeatMark, new WrappedInt() { Value = (int)rank }, m_nContinuousPCount);
    }
}
