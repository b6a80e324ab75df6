/*
 * Shows a hit-rank effect. PlayInPostion places it 0.2 units above the given point and sends
 * "effectin"; Stop sends "effectout". Each event is skipped when no FSM is set.
 */
using UnityEngine;

public class RhythmRankFx : MonoBehaviour
{
    [SerializeField]
    private BeatResultRank m_ResultRank ;
    public BeatResultRank ResultRank
    {
        get
        {
            return m_ResultRank  ;
        }
    }

    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private float m_Duration = 0.5f;
    public float Duration
    {
        get
        {
            return m_Duration;
        }
        set
        {
            m_Duration = value;
        }
    }


    //Show
    public void PlayInPostion(Vector3 pos)
    {
        // pos is a Vector3 struct passed by value, so raising y leaves the caller's vector
        // unchanged.
        pos.y += 0.2f;
        gameObject.transform.position = pos;
        
        if(m_FSM != null)
        {
            m_FSM.SendEvent("effectin");
        }
    }

    //Stop
    public void Stop()
    {
        if(m_FSM != null)
        {
            m_FSM.SendEvent("effectout");
        }
    }

}
