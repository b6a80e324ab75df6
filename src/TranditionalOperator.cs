/*
 * Abstract input logic used by elements. It holds the animation and sound components, in plain and
 * _HB variants, plus a step counter and a guide flag set by its owner. Subclasses must implement
 * Enable, Prepare, Finish and press handling; drag and per-frame handling are optional.
 * TranditionalBall forwards its presses, drags and Update calls here.
 */
using UnityEngine;

public abstract class TranditionalOperator
{
    CHeartBeatTraAni mAni_HB;
    CHeartBeatSound mSound_HB;
    CTranditionalAnimation mAni;
    CTranditionalSound mSound;

    int mOpStep;
    bool m_HasGuide;

    public CHeartBeatTraAni Ani_HB
    {
        get
        {
            return mAni_HB;
        }

        set
        {
            mAni_HB = value;
        }
    }

    public CHeartBeatSound Sound_HB
    {
        get
        {
            return mSound_HB;
        }

        set
        {
            mSound_HB = value;
        }
    }
    public CTranditionalAnimation Ani
    {
        get
        {
            return mAni;
        }

        set
        {
            mAni = value;
        }
    }

    public CTranditionalSound Sound
    {
        get
        {
            return mSound;
        }

        set
        {
            mSound = value;
        }
    }

    /// <summary>
    /// Stored only; nothing in this class reads it.
    /// </summary>
    public int OpStep
    {
        get
        {
            return mOpStep;
        }

        set
        {
            mOpStep = value;
        }
    }

    public bool HasGuide
    {
        get
        {
            return m_HasGuide;
        }

        set
        {
            m_HasGuide = value;
        }
    }

    public abstract void Enable();
    public abstract void Prepare();
    public abstract void Finish( BeatResultRank rank );

    public abstract void OnElementPress( TranditionalElement e, bool bPress );

    public virtual void OnElementDrag()
    {
    }

    public virtual void OnUpdate()
    {
    }
}
