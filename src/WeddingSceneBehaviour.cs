/*
 * Holds the wedding hall's stand points and plays the ceremony. Awake fills every point left empty
 * in the inspector with a blank one. SetNames writes the two names into string variables of the
 * name FSM, and StartWedding enables that FSM and plays the audio. Awake has to run before
 * SetNames or StartWedding, since both use the FSM and AudioSource it may create.
 */
using UnityEngine;

/// <summary>
/// The wedding hall: stand points of bride, groom, minister and guests, the names shown over the
/// ceremony, and the subtitle FSM that plays it.
/// </summary>
public class WeddingSceneBehaviour : CSceneBehaviour
{
    [SerializeField] private Transform m_StandBridePlayer = null;
    [SerializeField] private Transform m_StandGroomPlayer = null;
    [SerializeField] private Transform m_StandMinisterPlayer = null;
    [SerializeField] private Transform[] m_StandAudiencePlayer = new Transform[0];
    [SerializeField] private PlayMakerFSM m_NameFSM = null;
    [SerializeField] private AudioSource m_Audio = null;

    public Transform StandBridePlayer { get { return m_StandBridePlayer; } }
    public Transform StandGroomPlayer { get { return m_StandGroomPlayer; } }
    public Transform StandMinisterPlayer { get { return m_StandMinisterPlayer; } }
    public Transform[] StandAudiencePlayer { get { return m_StandAudiencePlayer; } }
    public PlayMakerFSM NameFSM { get { return m_NameFSM; } }

    protected override void Awake()
    {
        base.Awake();
        if (m_StandBridePlayer == null)
        {
            m_StandBridePlayer = BlankPoint("StandBridePlayer");
        }
        if (m_StandGroomPlayer == null)
        {
            m_StandGroomPlayer = BlankPoint("StandGroomPlayer");
        }
        if (m_StandMinisterPlayer == null)
        {
            m_StandMinisterPlayer = BlankPoint("StandMinisterPlayer");
        }
        if (m_NameFSM == null)
        {
            // The fallback FSM goes on its own blank point object, not on this one.
            m_NameFSM = BlankPoint("NameFSM").gameObject.AddComponent<PlayMakerFSM>();
        }
        if (m_Audio == null)
        {
            // A missing AudioSource is added with no clip, so StartWedding's Play then sounds
            // nothing.
            m_Audio = gameObject.AddComponent<AudioSource>();
        }
        // Only an empty array is replaced, with twelve new points. A shorter array set in the
        // inspector is kept as it is.
        if (m_StandAudiencePlayer.Length == 0)
        {
            m_StandAudiencePlayer = BlankPoints("StandAudiencePlayer", 12);
        }
    }

    public void SetNames(string groomName, string brideName)
    {
        m_NameFSM.FsmVariables.GetFsmString("groom").Value = groomName;
        m_NameFSM.FsmVariables.GetFsmString("bride").Value = brideName;
    }

    public void StartWedding()
    {
        // Enabling the FSM component starts its graph, and the audio starts in the same call.
        m_NameFSM.enabled = true;
        m_Audio.Play();
    }
}
