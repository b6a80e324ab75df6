/*
 * Resizes a slide-by-arc ball. The right ball moves to x = width / BallShowScale, and the line
 * sprite is chosen by width, reset to pixel size, then stretched along x.
 */
using UnityEngine;

public class RhythmBallSlideByArc : RhythmBallBase
{
    [SerializeField]
    private RhythmBall m_RhythmBall;
    [SerializeField]
    private GameObject m_BallLeft;

    [SerializeField]
    private GameObject m_BallRight;

    [SerializeField]
    private UISprite m_BLine;

    public override void OnChangeBallWidth(float fBallWidth)
    {
        float fScale = fBallWidth / CRhythmMode.BallShowScale;
        Vector3 localPos = m_BallRight.transform.localPosition;
        localPos.x = fScale;
        m_BallRight.transform.localPosition = localPos;
        // Widths of 150 or more use the "greenline" sprite; narrower widths use "wanline-s".
        if (fBallWidth >= 150)
        {
            m_BLine.spriteName = "greenline";
        }
        else
        {
            m_BLine.spriteName = "wanline-s";
        }
        // MakePixelPerfect resets the sprite's scale, so the x stretch has to come after it or it
        // would be lost.
        m_BLine.MakePixelPerfect();
        Vector3 localScale = m_BLine.gameObject.transform.localScale;
        localScale.x = fScale;
        m_BLine.gameObject.transform.localScale = localScale;
    }
}
