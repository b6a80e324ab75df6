/*
 * A tappable ball whose look and state live in a PlayMaker FSM. Its properties read or write the
 * FSM bools IsOneClick, IsComplete and InGroup. Presses drive the FSM and particles, then go to
 * the owning TranditionalOperator along with drags and per-frame updates. Begin starts the FSM;
 * End sends a success or failure event by rank, stops the FSM and hands over to
 * TranditionalElement.End.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Object = UnityEngine.Object;

public class TranditionalBall : TranditionalElement
{
    [SerializeField]
    private ParticleSystem m_ps;
    [SerializeField]
    private UISprite m_Handle;
    [SerializeField]
    private PlayMakerFSM m_FSM;  

    public UISprite Handle
    {
        get
        {
            return m_Handle;
        }
    }

    public override ElemType Type
    {
        get
        {
            return ElemType.Ball;
        }
    }

    /// <summary>
    /// Write-only. IsOneClick becomes true only for exactly 1; a missing FSM or variable leaves it
    /// unchanged.
    /// </summary>
    public int ClickCount
    {
        set
        {
            if ( m_FSM != null )
            {
                FsmBool fsmBool = m_FSM.Fsm.GetFsmBool( "IsOneClick" );

                if ( fsmBool != null )
                {
                    if ( value == 1 )
                    {
                        fsmBool.Value = true;
                    }
                    else
                    {
                        fsmBool.Value = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false when the FSM or its IsComplete variable is missing.
    /// </summary>
    public override bool IsComplete
    {
        get
        {
            if ( m_FSM != null )
            {
                FsmBool fsmBool = m_FSM.Fsm.GetFsmBool( "IsComplete" );

                if ( fsmBool != null )
                {
                    return fsmBool.Value;
                }
            }

            return false;
        }
    }

    public bool BInGroup
    {
        set {

            if ( m_FSM != null )
            {
                FsmBool fsmBool = m_FSM.Fsm.GetFsmBool( "InGroup" );

                if ( fsmBool != null )
                {
                    fsmBool.Value = value;
                }
            }
        }
    }

    /// <summary>
    /// The FSM event and particles run only on press, but both press and release reach the
    /// operator.
    /// </summary>
    private void OnPress( bool bPress )
    {
        if ( m_FSM && bPress )
        {
            m_FSM.SendEvent( "OnPress" );
        }

        if ( m_ps && bPress )
        {
            m_ps.Play();
        }

        ElementOp.OnElementPress( this, bPress );
    }

    private void OnDrag()
    {
        ElementOp.OnElementDrag();
    }

    /// <summary>
    /// Enable, Reset, Begin and End require m_FSM to be assigned.
    /// </summary>
    public  override void Enable()
    {
        m_FSM.SendEvent( "OnEnable" );
    }

    public override void Reset()
    {
        m_FSM.SendEvent( "OnReset" );
    }

    public override void Begin()
    {
        base.Begin();
        m_FSM.Fsm.Start();
    }

    /// <summary>
    /// Miss sends EndRoundFailed, and any other rank counts as success. base.End runs last because
    /// it clears ElementOp and deactivates the object.
    /// </summary>
    public override void End( BeatResultRank rank )
    {
        if ( rank == BeatResultRank.Miss )
        {
            m_FSM.SendEvent( "EndRoundFailed" );
        }
        else
        {
            m_FSM.SendEvent( "EndRoundSucceed" );
        }

        m_FSM.Fsm.Stop();

        if ( m_ps )
        {
            m_ps.Stop();
            m_ps.Clear();
        }

        base.End( rank );
    }

    /// <summary>
    /// With several balls active, the operator's OnUpdate runs once per ball each frame; after End
    /// the object is inactive, so this stops.
    /// </summary>
    private void Update()
    {
        ElementOp.OnUpdate();
    }
}
