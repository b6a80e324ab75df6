using UnityEngine;

/// <summary>
/// The traditional time line: its cursor sweeps from the begin mark to the end mark at
/// TimeLineSpeed, one sweep a round. Each round opens at OnRoundBegin and is judged once, by the
/// drum beat: the cursor's distance from the check line, in seconds, gives the rank; a round not
/// beaten by OnRoundEnd is a Miss. Perfect rounds in a row make the continuous-perfect count.
/// </summary>
public class CTranditionalAnimation : CMatchAnimation
{
    /// <summary>
    /// Seconds off the check line for Perfect, Cool, Good and Bad; further is a Miss.
    /// </summary>
    private static float[] s_RankTime = { 0.080f, 0.140f, 0.200f, 0.300f };

    [SerializeField]
    private CTranditionalMatch m_Match;
    [SerializeField]
    private Transform m_Cursor;
    [SerializeField]
    private Transform m_TimeLineBegin;
    [SerializeField]
    private Transform m_TimeLineEnd;
    [SerializeField]
    private Transform m_CheckLine;
    [SerializeField]
    private GameObject m_Sound;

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

    public static BeatResultRank CalcRank(float fOffsetTime)
    {
        if (fOffsetTime <= s_RankTime[0])
        {
            return BeatResultRank.Perfect;
        }
        if (fOffsetTime <= s_RankTime[1])
        {
            return BeatResultRank.Cool;
        }
        if (fOffsetTime <= s_RankTime[2])
        {
            return BeatResultRank.Good;
        }
        if (fOffsetTime <= s_RankTime[3])
        {
            return BeatResultRank.Bad;
        }
        return BeatResultRank.Miss;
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
            Judge(CalcRank(Mathf.Abs(m_Cursor.position.x - m_CheckLine.position.x) / m_fTimeLineSpeed));
        }
    }

    private void Judge(BeatResultRank rank)
    {
        m_bRoundOpen = false;
        m_nContinuousPCount = (rank == BeatResultRank.Perfect) ? m_nContinuousPCount + 1 : 0;
        m_Result.AddRank(rank);
        m_Match.HandleRoundMark(m_nRound, m_Result.LatestBeatMark, new WrappedInt() { Value = (int)rank }, m_nContinuousPCount);
        if (m_Sound != null)
        {
            m_Sound.SendMessage("OnBeatResult", rank, SendMessageOptions.DontRequireReceiver);
            m_Sound.SendMessage("OnBeatContinuousP", m_nContinuousPCount, SendMessageOptions.DontRequireReceiver);
        }
    }
}
