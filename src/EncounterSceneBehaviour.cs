/*
 * Extends the scene root with an encounter scene's boy and girl stand points, UI root, control FSM
 * and audio source. Awake runs the base fallbacks first, then fills each of these that was left
 * empty in the inspector. The stand points get an Animation component, and the audio source is
 * added to the root itself. StartEncounter enables the FSM and starts the audio, so it relies on
 * Awake having run, which guarantees both exist.
 */
using UnityEngine;

/// <summary>
/// The encounter scene: the boy's and girl's stand points (animated models in the scene), the
/// scene's own UI, the control FSM that plays the encounter and its music.
/// </summary>
public class EncounterSceneBehaviour : CSceneBehaviour
{
    [SerializeField] private Transform m_StandBoyPlayer = null;
    [SerializeField] private Transform m_StandGirlPlayer = null;
    [SerializeField] private GameObject m_UIRoot = null;
    [SerializeField] private PlayMakerFSM m_EncounterCtrlFSM = null;
    [SerializeField] private AudioSource m_Audio = null;

    public Transform StandBoyPlayer { get { return m_StandBoyPlayer; } }
    public Transform StandGirlPlayer { get { return m_StandGirlPlayer; } }
    public GameObject UIRoot { get { return m_UIRoot; } }
    public PlayMakerFSM EncounterCtrlFSM { get { return m_EncounterCtrlFSM; } }
    public AudioSource Audio { get { return m_Audio; } }

    protected override void Awake()
    {
        // The base Awake goes first, so Current and the shared fallbacks exist before these points
        // are added.
        base.Awake();
        if (m_StandBoyPlayer == null)
        {
            m_StandBoyPlayer = BlankPoint("StandBoyPlayer");
            // The fallback points get an Animation component so they have the same component as
            // animated stand points.
            m_StandBoyPlayer.gameObject.AddComponent<Animation>();
        }
        if (m_StandGirlPlayer == null)
        {
            m_StandGirlPlayer = BlankPoint("StandGirlPlayer");
            m_StandGirlPlayer.gameObject.AddComponent<Animation>();
        }
        if (m_UIRoot == null)
        {
            m_UIRoot = BlankPoint("UIRoot").gameObject;
        }
        if (m_EncounterCtrlFSM == null)
        {
            m_EncounterCtrlFSM = BlankPoint("EncounterCtrlFSM").gameObject.AddComponent<PlayMakerFSM>();
        }
        if (m_Audio == null)
        {
            m_Audio = gameObject.AddComponent<AudioSource>();
        }
    }

    public void StartEncounter()
    {
        // Enabling the FSM is what starts it running, and the music begins in the same call.
        m_EncounterCtrlFSM.enabled = true;
        m_Audio.Play();
    }
}
