using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The drum track of the heart-beat match: drum balls run from the begin point to the check point
/// at BallSpeed and reach it on their beat. A drum pad's hit on the first waiting ball, and a ball
/// past the last window, are judged as in the taiko match (CTaiguMatch). A round ends with its key
/// ball.
/// </summary>
public class CHeartBeatTGAni : MonoBehaviour
{
    [SerializeField]
    private CHeartBeatMatch m_Match;
    [SerializeField]
    private TaiguDrumBall[] m_BallPrefabs;
    [SerializeField]
    private GameObject m_BarPrefab;
    [SerializeField]
    private Transform m_BeginPos;
    [SerializeField]
    private Transform m_CheckPos;
    [SerializeField]
    private Transform m_BallParent;

    private float m_fBallSpeed = 1f;
    private List<TaiguDrumBall> m_Balls = new List<TaiguDrumBall>();
    private Dictionary<TaiguDrumBall, float> m_ArriveTime = new Dictionary<TaiguDrumBall, float>();
    private COsuResult m_Result = new COsuResult();

    public float BallSpeed
    {
        get { return m_fBallSpeed; }
        set { m_fBallSpeed = value; }
    }

    private float TravelTime
    {
        get { return Mathf.Abs(m_CheckPos.position.x - m_BeginPos.position.x) / m_fBallSpeed; }
    }

    void Awake()
    {
        m_Result.InitOsuResult();
    }

    public void OnUpdate()
    {
        float fNow = m_Match.CurrentTime;
        float fDirection = (m_CheckPos.position.x >= m_BeginPos.position.x) ? 1f : -1f;
        foreach (TaiguDrumBall ball in m_Balls.ToArray())
        {
            float fArrive = m_ArriveTime[ball];
            Vector3 pos = ball.transform.position;
            pos.x = m_CheckPos.position.x + (fNow - fArrive) * m_fBallSpeed * fDirection;
            ball.transform.position = pos;
            if (CTaiguMatch.IsPast(fNow - fArrive))
            {
                Judge(ball, BeatResultRank.Miss);
            }
        }
    }

    private void OnRoundBar(TimeLineElement tle)
    {
        GameObject bar = (GameObject)Instantiate(m_BarPrefab);
        bar.transform.parent = m_BallParent;
        bar.transform.position = m_BeginPos.position;
        Destroy(bar, TravelTime);
    }

    /// <summary>
    /// Parameters: ball type, key ball, round. The ball is added one travel time before its beat.
    /// </summary>
    private void OnRoundBall(TimeLineElement tle)
    {
        TaiguBallType ballType = (TaiguBallType)tle.GetParamByIndex(0);
        TaiguDrumBall ball = (TaiguDrumBall)Instantiate(m_BallPrefabs[(int)ballType - 1]);
        ball.transform.parent = m_BallParent;
        ball.transform.position = m_BeginPos.position;
        ball.IsKeyBall = (bool)tle.GetParamByIndex(1);
        ball.RoundIndex = (int)tle.GetParamByIndex(2);
        m_ArriveTime[ball] = tle.m_Time + TravelTime;
        m_Balls.Add(ball);
    }

    private void OnDrumDown(TaiguBeatType beatType)
    {
        if (m_Balls.Count == 0)
        {
            return;
        }
        TaiguDrumBall ball = m_Balls[0];
        BeatResultRank rank = CTaiguMatch.JudgeHit(ball, beatType, m_Match.CurrentTime - m_ArriveTime[ball]);
        if (rank != BeatResultRank.None)
        {
            Judge(ball, rank);
        }
    }

    private void Judge(TaiguDrumBall ball, BeatResultRank rank)
    {
        m_Balls.Remove(ball);
        m_ArriveTime.Remove(ball);

        m_Result.AddRank(rank);
        m_Match.HandleBeatMark(ball.RoundIndex, m_Result.LatestBeatMark, m_Result.ComboCount);
        if (ball.IsKeyBall)
        {
            m_Match.HandleRoundMarkTG(ball.RoundIndex, m_Result.LatestRoundMark, new WrappedInt() { Value = (int)rank }, m_Result.LatestRoundRank);
            m_Result.StartNewRound();
        }
        Destroy(ball.gameObject);
    }
}
