/*
 * Scales long-press ball visuals to a given width. One class handles a variant with two lines and
 * two right balls, the other a single line and right ball, and both set line x scale and
 * right-ball x position to width / BallShowScale.
 */
using UnityEngine;

public class RhythmBallDoubleLongPress : RhythmBallBase
{
    [SerializeField]
    private RhythmBall m_RhythmBall;
    [SerializeField]
    private GameObject m_Line1;

    [SerializeField]
    private GameObject m_Line2;

    [SerializeField]
    private GameObject m_RightBall1;

    [SerializeField]
    private GameObject m_RightBall2;

    //虽然代码逻辑与RhythmLongPress类似 但是打击与长按不同 拆成两个类写，动画也是 独立
    public override void OnChangeBallWidth(float fBallWidth)
    {
        float fScale = fBallWidth / CRhythmMode.BallShowScale;
        Vector3 localScale = m_Line1.transform.localScale;
        localScale.x = fScale;
        m_Line1.transform.localScale = localScale;

        // The second line's own scale is read back first, so its y and z are kept while x matches
        // the first line.
        localScale = m_Line2.transform.localScale;
        localScale.x = fScale;
        m_Line2.transform.localScale = localScale;
 
        Vector3 localPos = m_RightBall1.transform.localPosition;
        localPos.x = fScale;
        m_RightBall1.transform.localPosition = localPos;

        localPos = m_RightBall2.transform.localPosition;
        localPos.x = fScale;
        m_RightBall2.transform.localPosition = localPos;
    }
}

public class RhythmBallLongPress : RhythmBallBase
{
    [SerializeField]
    private RhythmBall m_RhythmBall;
    [SerializeField]
    private GameObject m_Line;

    [SerializeField]
    private GameObject m_RightBall;
    private float m_fGap = 10f;

    public override void OnChangeBallWidth(float fBallWidth)
    {
        // A width of twice BallShowScale gives fScale 2: the line doubles along x and the right
        // ball moves to local x 2.
        float fScale = fBallWidth / CRhythmMode.BallShowScale;
        Vector3 localScale = m_Line.transform.localScale;
        localScale.x = fScale;
        m_Line.transform.localScale = localScale;
 
        Vector3 localPos = m_RightBall.transform.localPosition;
        localPos.x = fScale;
        m_RightBall.transform.localPosition = localPos;
    }
}
