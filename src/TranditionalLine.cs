/*
 * Line element driven by a PlayMaker FSM. Enable starts the FSM, Reset restarts it, and Accomplish
 * plays particles and sends OnAccomplish. End reports success or failure by rank, then the base
 * cleanup hides the line.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

public class TranditionalLine : TranditionalElement
{
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private GameObject EndPoint;
    [SerializeField]
    private ParticleSystem m_ps;

    public override ElemType Type
    {
        get
        {
            return ElemType.Line;
        }
    }

    /// <summary>
    /// Transform of the EndPoint object, marking the line's end.
    /// </summary>
    public Transform EndPosition
    {
        get
        {
            return EndPoint.transform;
        }
    }

    public override void Enable()
    {
        m_FSM.Fsm.Start();
    }

    /// <summary>
    /// The FSM stops and particles clear before the base clears the operator and deactivates the
    /// object.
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

    public void Accomplish()
    {
        if ( m_ps != null )
        {
            m_ps.Play();
        }

        m_FSM.SendEvent( "OnAccomplish" );
    }

    /// <summary>
    /// Restarts the FSM by stopping it, then starting it again.
    /// </summary>
    public override void Reset()
    {
        m_FSM.Fsm.Stop();
        m_FSM.Fsm.Start();
    }
}
