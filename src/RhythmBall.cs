using UnityEngine;

/// <summary>
/// A ball on the rhythm track. It reaches the check point at ArriveTime (song time); a held ball
/// lasts HoldTime more. The animation judges it once.
/// </summary>
public class RhythmBall : MonoBehaviour
{
    [SerializeField]
    private RhythmBallType m_BallType;
    [SerializeField]
    private RhythmBallBase m_Shape;

    public float ArriveTime;
    public float HoldTime;
    public bool IsKeyBall;
    public int RoundIndex;
    public bool IsJudged;
    public bool IsHolding;
    public BeatResultRank PressRank = BeatResultRank.None;

    public RhythmBallType BallType
    {
        get { return m_BallType; }
    }

    /// <summary>
    /// Only the long balls are held after the press.
    /// </summary>
    public bool IsHoldBall
    {
        get { return m_BallType >= RhythmBallType.LongPress && HoldTime > 0; }
    }

    public void SetBallWidth(float fBallWidth)
    {
        if (m_Shape != null)
        {
            m_Shape.OnChangeBallWidth(fBallWidth);
        }
    }
}
