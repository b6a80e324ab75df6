/*
 * A press-and-hold note built on the base click note. OnPress takes the rank when the finger goes
 * down, and holding then counts time in OnUpdate until PressTime is reached. m_bHolding chooses
 * between the hold timer and the base note's own update.
 */
using UnityEngine;

/// <summary>
/// A press-and-hold note: the press is judged like a click, then the finger must stay down for
/// PressTime; letting go early makes it Bad.
/// </summary>
public class COsuPressOnMono : COsuOpBaseMono
{
    public static float MinLength = 20f;

    [SerializeField]
    private Transform m_Bar;

    private float m_fPressTime;
    private float m_fRankInterval;
    private float m_fHoldTime;
    private bool m_bHolding;
    private BeatResultRank m_PressRank;

    public float PressTime
    {
        get { return m_fPressTime; }
        set { m_fPressTime = value; }
    }

    public float RankInterval
    {
        get { return m_fRankInterval; }
        set { m_fRankInterval = value; }
    }

    /// <summary>
    /// Sets only the bar's x scale; there is no getter.
    /// </summary>
    public float Length
    {
        set
        {
            if (m_Bar != null)
            {
                Vector3 scale = m_Bar.localScale;
                scale.x = value;
                m_Bar.localScale = scale;
            }
        }
    }

    public override void ReInitOsuOp(bool bHasGuide, float foffset)
    {
        // Cleared before the base reset so that a reused note never starts in the holding state.
        m_bHolding = false;
        base.ReInitOsuOp(bHasGuide, foffset);
    }

    private void OnPress(bool isPressed)
    {
        // Presses after the note has ended are ignored.
        if (IsEnd)
        {
            return;
        }
        if (isPressed && !m_bHolding)
        {
            // The rank is taken at the moment of the press and kept until the hold ends.
            m_PressRank = CalutRank();
            if (m_PressRank == BeatResultRank.Miss)
            {
                // A missed press ends the note at once, with no hold.
                OnEnd(m_PressRank);
            }
            else
            {
                m_bHolding = true;
                m_fHoldTime = 0;
            }
        }
        else if (!isPressed && m_bHolding)
        {
            m_bHolding = false;
            OnEnd(BeatResultRank.Bad);
        }
    }

    public override void OnUpdate()
    {
        if (m_bHolding)
        {
            m_fHoldTime += Time.deltaTime;
            // For example with PressTime 1.5 the note ends with the saved press rank on the first
            // frame the summed frame times reach 1.5 seconds.
            if (m_fHoldTime >= m_fPressTime)
            {
                m_bHolding = false;
                OnEnd(m_PressRank);
            }
        }
        else
        {
            // The base update runs only while the note is not being held.
            base.OnUpdate();
        }
    }
}
