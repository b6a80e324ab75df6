using UnityEngine;

public class RhythmShowPanelCtrl : MonoBehaviour
{
    [SerializeField]
    private UIPanel m_Panel;

    public void SetShow(bool bShow)
    {
        if(m_Panel != null)
        {
            // Soft clipping hides balls outside the panel area; None draws everything.
            m_Panel.clipping = bShow? UIDrawCall.Clipping.SoftClip:UIDrawCall.Clipping.None; 
        }
    }

    public void SetClipping(RhythmOperatorType opType ,RhythmBall ballRhythm)
    {
        if(m_Panel != null)
        {
            // On Press, clipping is turned on only for ball types ordered at or after LongPress in
            // the enum, and only if it is not already on.
            if(opType == RhythmOperatorType.Press)
            {
                //This Kind of Ball can't move ,need sliped
                if (m_Panel.clipping != UIDrawCall.Clipping.SoftClip)
                {
                    if (ballRhythm.BallType >= RhythmBallType.LongPress)
                    {
                        m_Panel.clipping = UIDrawCall.Clipping.SoftClip; 
                    }
                }
            }
            else if (opType == RhythmOperatorType.Release)
            {
                // Release removes clipping for every type except Batter, which leaves the current
                // clipping unchanged.
                if (ballRhythm.BallType != RhythmBallType.Batter) 
                {
                    if (m_Panel.clipping != UIDrawCall.Clipping.None)
                        m_Panel.clipping = UIDrawCall.Clipping.None; 
                }
            }
        }
    }
    
}
