/*
 * Stretches a batter ball's visuals to a given width, in units of CRhythmMode.BallShowScale.
 */
using UnityEngine;

    public class RhythmBallBatter : RhythmBallBase
    {
        [SerializeField]
        private RhythmBall m_RhythmBall;
        [SerializeField]
        private GameObject m_Back;

        [SerializeField]
        private GameObject m_RightBall;

        public override void OnChangeBallWidth(float fBallWidth)
        {
            // With a width equal to BallShowScale, fScale is 1: the back strip keeps unit x scale
            // and the right ball sits at local x 1.
            float fScale = fBallWidth / CRhythmMode.BallShowScale;
            Vector3 localScale = m_Back.transform.localScale;
            localScale.x = fScale;
            m_Back.transform.localScale = localScale;
            Vector3 localPos = m_RightBall.transform.localPosition;
            localPos.x = fScale;
            m_RightBall.transform.localPosition = localPos;
        }
    }
