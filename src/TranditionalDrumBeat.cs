/*
 * Drum hit area: a press sends OnDrumBeat to the match object, EnableClick turns the collider on
 * or off, and PlayDrumBeating fires the click effect.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public class TranditionalDrumBeat : MonoBehaviour
{
    [SerializeField]
    private CTranditionalMatch m_Match;
    [SerializeField]
    private BoxCollider m_collider;
    [SerializeField]
    private PlayMakerFSM m_DrumClickEffect;

    public bool EnableClick
    {
        set {

            m_collider.enabled = value;
        }
    }

    /// <summary>
    /// Only a press counts as a beat; a release does nothing.
    /// </summary>
    public void OnPress( bool bPress )
    {
        if ( bPress )
        {
            m_Match.gameObject.SendMessage( "OnDrumBeat", null, SendMessageOptions.DontRequireReceiver );
        }
    }

    public void PlayDrumBeating()
    {
        if ( m_DrumClickEffect )
        {
            m_DrumClickEffect.SendEvent( "clickeffect" );
        }
    }
}
