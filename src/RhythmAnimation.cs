using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rhythm track: balls run from the track begin to the check point and on past it at
/// BallSpeed, reaching the check point on their beat. A press judges the nearest waiting ball
/// inside the check area by its distance from the check point; a long ball must then be held to
/// its end; a ball that runs past the miss area is a Miss. A round ends with its key ball.
/// </summary>
public class RhythmAnimation : CMatchAnimation
{
    [SerializeField]
    private CRhythmMatch m_Match;
    [SerializeField]
    private RhythmBall[] m_BallPrefabs;
    [SerializeField]
    private Transform m_TrackBegin;
    [SerializeField]
    private Transform m_CheckPoint;
    [SerializeField]
    private Transform m_BallParent;
    [SerializeField]
    private GameObject[] m_ClickEffects;
    [SerializeField]
    private Camera m_UICamera;
    [SerializeField]
    private RhythmSound m_Sound;
    [SerializeField]
    private RhythmCombo m_Combo;
    [SerializeField]
    private RhythmRankFx[] m_RankFx;
    [SerializeField]
    private RhythmShowPanelCtrl m_ShowPanel;

    private float m_fBallSpeed = 1f;
    private List<RhythmBall> m_Balls = new List<RhythmBall>();
    private CRhythmFingerInfo[] m_Fingers;
    private COsuResult m_Result = new COsuResult();
    private int m_nAddRound = 1;

    public CRhythmMatch Match
    {
        get { return m_Match; }
    }

    public float TrackLength
    {
        get { return Mathf.Abs(m_CheckPoint.position.x - m_TrackBegin.position.x); }
    }

    public float BallSpeed
    {
        get { return m_fBallSpeed; }
        set { m_fBallSpeed = value; }
    }

    void Awake()
    {
        m_Fingers = new CRhythmFingerInfo[CRhythmMode.OperatorFingerMax];
        for (int i = 0; i < m_Fingers.Length; i++)
        {
            m_Fingers[i] = new CRhythmFingerInfo(this);
        }
        m_Result.InitOsuResult();
    }

    public GameObject CreateClickEffect(RhythmClickEffect effect)
    {
        GameObject go = (GameObject)Instantiate(m_ClickEffects[(int)effect]);
        go.transform.parent = transform;
        go.SetActive(false);
        return go;
    }

    public Vector3 ConvertOperatorToUI(Vector3 screenPos)
    {
        Vector3 pos = m_UICamera.ScreenToWorldPoint(screenPos);
        pos.z = 0;
        return pos;
    }

    public void OnUpdate()
    {
        float fNow = m_Match.CurrentTime;
        foreach (RhythmBall ball in m_Balls.ToArray())
        {
            Vector3 pos = ball.transform.position;
            pos.x = m_CheckPoint.position.x + (fNow - ball.ArriveTime) * m_fBallSpeed;
            ball.transform.position = pos;

            if (ball.IsHolding)
            {
                if (fNow >= ball.ArriveTime + ball.HoldTime)
                {
                    Judge(ball, ball.PressRank);
                }
            }
            else if ((fNow - ball.ArriveTime) * m_fBallSpeed > CRhythmMode.MissAreaRight)
            {
                Judge(ball, BeatResultRank.Miss);
            }
        }

        foreach (CRhythmFingerInfo finger in m_Fingers)
        {
            finger.OnUpdate();
        }
    }

    public void OnMatchEnd()
    {
        foreach (RhythmBall ball in m_Balls)
        {
            Destroy(ball.gameObject);
        }
        m_Balls.Clear();
    }

    public void OnPress_Blocking()
    {
        for (int i = 0; i < Input.touchCount && i < m_Fingers.Length; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                m_Fingers[i].OnPress(i);
            }
        }

        RhythmBall ball = FindPressBall();
        if (ball != null)
        {
            BeatResultRank rank = CalcRank(Mathf.Abs(m_Match.CurrentTime - ball.ArriveTime) * m_fBallSpeed);
            if (m_Sound != null)
            {
                m_Sound.OnBallHit(ball.BallType, false);
            }
            if (m_ShowPanel != null)
            {
                m_ShowPanel.SetClipping(RhythmOperatorType.Press, ball);
            }
            if (ball.IsHoldBall)
            {
                ball.PressRank = rank;
                ball.IsHolding = true;
            }
            else
            {
                Judge(ball, rank);
            }
        }
    }

    public void OnRelease_Blocking()
    {
        for (int i = 0; i < Input.touchCount && i < m_Fingers.Length; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
                m_Fingers[i].OnRelease(i);
            }
        }

        // A long ball let go before its end is only Bad.
        foreach (RhythmBall ball in m_Balls.ToArray())
        {
            if (ball.IsHolding)
            {
                if (m_ShowPanel != null)
                {
                    m_ShowPanel.SetClipping(RhythmOperatorType.Release, ball);
                }
                Judge(ball, BeatResultRank.Bad);
            }
        }
    }

    public void OnDrag_Blocking(Vector2 delta)
    {
        for (int i = 0; i < Input.touchCount && i < m_Fingers.Length; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {
                m_Fingers[i].OnDrag(i);
            }
        }
    }

    /// <summary>
    /// The earliest ball not yet judged whose distance from the check point is inside the check
    /// area (CheckAreaLeft before it, CheckAreaRight past it).
    /// </summary>
    private RhythmBall FindPressBall()
    {
        foreach (RhythmBall ball in m_Balls)
        {
            if (ball.IsJudged || ball.IsHolding)
            {
                continue;
            }
            float fDistance = (m_Match.CurrentTime - ball.ArriveTime) * m_fBallSpeed;
            if (fDistance >= -CRhythmMode.CheckAreaLeft && fDistance <= CRhythmMode.CheckAreaRight)
            {
                return ball;
            }
        }
        return null;
    }

    /// <summary>
    /// Within a fifth of a ball from the check point is Perfect, half a ball Cool, four fifths
    /// Good, anything further inside the check area Bad.
    /// </summary>
    private static BeatResultRank CalcRank(float fDistance)
    {
        if (fDistance <= CRhythmMode.BallDiameter * 0.2f)
        {
            return BeatResultRank.Perfect;
        }
        if (fDistance <= CRhythmMode.BallDiameter * 0.5f)
        {
            return BeatResultRank.Cool;
        }
        if (fDistance <= CRhythmMode.BallDiameter * 0.8f)
        {
            return BeatResultRank.Good;
        }
        return BeatResultRank.Bad;
    }

    private void Judge(RhythmBall ball, BeatResultRank rank)
    {
        ball.IsJudged = true;
        ball.IsHolding = false;
        m_Balls.Remove(ball);

        m_Result.AddRank(rank);
        m_Match.HandleBeatMark(ball.RoundIndex, m_Result.LatestBeatMark, m_Result.ComboCount);
        m_Combo.ComboCount = m_Result.ComboCount.Value;
        if (m_Sound != null)
        {
            m_Sound.OnBeatResult(rank, ball.BallType);
            m_Sound.OnBeatCombo(m_Result.ComboCount.Value);
        }
        int fxIndex = (int)rank - 1;
        if (fxIndex >= 0 && fxIndex < m_RankFx.Length && m_RankFx[fxIndex] != null)
        {
            m_RankFx[fxIndex].PlayInPostion(m_CheckPoint.position);
        }

        if (ball.IsKeyBall)
        {
            m_Match.HandleRoundMark(ball.RoundIndex, m_Result.LatestRoundMark, new WrappedInt() { Value = (int)rank }, m_Result.LatestRoundRank);
            m_Result.StartNewRound();
        }
        Destroy(ball.gameObject);
    }

    /// <summary>
    /// Parameters: ball type, hold width on the track, key ball, slots held after it. The ball is
    /// added one track time before its beat.
    /// </summary>
    private void OnAddRoundBall(TimeLineElement tle)
    {
        RhythmBallType ballType = (RhythmBallType)tle.GetParamByIndex(0);
        float fBallWidth = (float)tle.GetParamByIndex(1);
        bool bKeyBall = (bool)tle.GetParamByIndex(2);

        RhythmBall ball = (RhythmBall)Instantiate(m_BallPrefabs[(int)ballType - 1]);
        ball.transform.parent = m_BallParent;
        ball.transform.position = m_TrackBegin.position;
        ball.ArriveTime = tle.m_Time + TrackLength / m_fBallSpeed;
        ball.HoldTime = fBallWidth / m_fBallSpeed;
        ball.IsKeyBall = bKeyBall;
        ball.RoundIndex = m_nAddRound;
        ball.SetBallWidth(fBallWidth);
        m_Balls.Add(ball);

        if (bKeyBall)
        {
            m_nAddRound++;
        }
    }
}
