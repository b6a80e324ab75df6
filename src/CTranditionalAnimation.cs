using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The traditional time line: its cursor sweeps from the begin mark to the end mark at
/// TimeLineSpeed, one sweep a round. At OnRoundBegin the round's notes are set out, copied from
/// the ball and line prefabs: a ball a note at its position, and a line from each note of a beat
/// to the next; the operator takes their presses in order. The drum beat judges the round once its
/// notes are entered: the cursor's distance from the check line, in seconds, gives the rank; a
/// round beaten before its notes are entered, entered wrongly or not beaten by OnRoundEnd is a
/// Miss. Perfect rounds in a row make the continuous-perfect count. CHeartBeatTraAni runs the same
/// on the heart-beat rounds.
/// </summary>
public class CTranditionalAnimation : MonoBehaviour
{
    /// <summary>
    /// Seconds off the check line for Perfect, Cool, Good and Bad; further is a Miss.
    /// </summary>
    private static float[] s_RankTime = { 0.080f, 0.140f, 0.200f, 0.300f };

    [SerializeField]
    private CMatchBase m_Match;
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
    [SerializeField]
    private TranditionalBall m_BallPrefab;
    [SerializeField]
    private TranditionalLine m_LinePrefab;

    private float m_fTimeLineSpeed;
    private int m_nRound;
    private bool m_bRoundOpen;
    private int m_nContinuousPCount;
    private COsuResult m_Result = new COsuResult();
    private TranditionalClassicOperator m_Operator;
    private List<TranditionalBall> m_Balls = new List<TranditionalBall>();
    private List<TranditionalLine> m_Lines = new List<TranditionalLine>();

    public float TimeLineSpeed
    {
        get { return m_fTimeLineSpeed; }
        set { m_fTimeLineSpeed = value; }
    }

    protected CMatchBase Match
    {
        get { return m_Match; }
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

    void Awake()
    {
        m_Operator = CreateOperator(m_Sound);
    }

    protected virtual TranditionalClassicOperator CreateOperator(GameObject sound)
    {
        TranditionalClassicOperator op = new TranditionalClassicOperator();
        op.Ani = this;
        op.Sound = sound.GetComponent<CTranditionalSound>();
        return op;
    }

    protected virtual TranditionalRoundInfo GetRoundInfo(int round)
    {
        return ((CTranditionalMatch)m_Match).StageDatail.RoundInfoMap[round];
    }

    protected virtual void ReportRound(int round, WrappedInt roundMark, WrappedInt rank, int nContinuousPCount)
    {
        ((CTranditionalMatch)m_Match).HandleRoundMark(round, roundMark, rank, nContinuousPCount);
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

    /// <summary>
    /// A note entered out of turn ends the round as a Miss.
    /// </summary>
    public void OnWrongNote()
    {
        Judge(BeatResultRank.Miss);
    }

    private void OnAdjustSpeed(TimeLineElement tle)
    {
        m_fTimeLineSpeed = (float)tle.GetParamByIndex(0);
    }

    private void OnRoundBegin(TimeLineElement tle)
    {
        m_nRound = (int)tle.GetParamByIndex(0);
        m_bRoundOpen = true;
        SetOutNotes(GetRoundInfo(m_nRound));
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
            BeatResultRank rank = BeatResultRank.Miss;
            if (m_Operator.IsEntered)
            {
                rank = CalcRank(Mathf.Abs(m_Cursor.position.x - m_CheckLine.position.x) / m_fTimeLineSpeed);
            }
            Judge(rank);
        }
    }

    private void SetOutNotes(TranditionalRoundInfo info)
    {
        int nBall = 0;
        int nLine = 0;
        foreach (TranditionalSubNote[] beat in info.BallList)
        {
            for (int i = 0; i < beat.Length; i++)
            {
                TranditionalBall ball = Take(m_Balls, m_BallPrefab, nBall);
                ball.transform.localPosition = new Vector3(beat[i].Position[0], beat[i].Position[1], 0f);
                ball.ClickCount = beat[i].Double ? 2 : 1;
                ball.BInGroup = beat.Length > 1;
                AddElement(ball, nBall, beat[i].Double ? 2 : 1);
                if (i > 0)
                {
                    // The line leads from the beat's previous note to this one and shares its index.
                    TranditionalLine line = Take(m_Lines, m_LinePrefab, nLine++);
                    line.transform.position = m_Balls[nBall - 1].transform.position;
                    line.EndPosition.position = ball.transform.position;
                    AddElement(line, nBall, 0);
                }
                nBall++;
            }
        }
        m_Operator.Prepare();
        m_Operator.Enable();
    }

    /// <summary>
    /// Balls and lines are pooled: the n-th of a round reuses the n-th copy made so far.
    /// </summary>
    private T Take<T>(List<T> pool, T prefab, int n) where T : TranditionalElement
    {
        if (n == pool.Count)
        {
            T element = (T)Instantiate(prefab);
            element.transform.parent = transform;
            pool.Add(element);
        }
        return pool[n];
    }

    private void AddElement(TranditionalElement element, int nIndex, int nPress)
    {
        element.ElementIndex = nIndex;
        element.ElementOp = m_Operator;
        m_Operator.AddElement(element, nPress);
    }

    private void Judge(BeatResultRank rank)
    {
        m_bRoundOpen = false;
        m_Operator.Finish(rank);
        m_nContinuousPCount = (rank == BeatResultRank.Perfect) ? m_nContinuousPCount + 1 : 0;
        m_Result.AddRank(rank);
        ReportRound(m_nRound, m_Result.LatestBeatMark, new WrappedInt() { Value = (int)rank }, m_nContinuousPCount);
        if (m_Sound != null)
        {
            m_Sound.SendMessage("OnBeatResult", rank, SendMessageOptions.DontRequireReceiver);
            m_Sound.SendMessage("OnBeatContinuousP", m_nContinuousPCount, SendMessageOptions.DontRequireReceiver);
        }
    }
}
