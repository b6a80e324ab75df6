using UnityEngine;

/// <summary>
/// The welcome (novice teaching) scene: stand points of the player and the teaching NPCs, the
/// control and title FSMs, the scene UI, and the object the teaching looks at.
/// </summary>
public class NoviceTeachSceneBehaviour : CSceneBehaviour
{
    [SerializeField] private Transform m_StandMainPlayer = null;
    [SerializeField] private Transform[] m_StandNpcPlayer = new Transform[0];
    [SerializeField] private PlayMakerFSM m_NoviceTeachCtrlFsm = null;
    [SerializeField] private PlayMakerFSM m_NameFSM = null;
    [SerializeField] private GameObject m_UIObject = null;

    public GameObject Target = null;

    public Transform StandMainPlayer { get { return m_StandMainPlayer; } }
    public Transform[] StandNpcPlayer { get { return m_StandNpcPlayer; } }
    public PlayMakerFSM NoviceTeachCtrlFsm { get { return m_NoviceTeachCtrlFsm; } }
    public PlayMakerFSM NameFSM { get { return m_NameFSM; } }
    public GameObject UIObject { get { return m_UIObject; } }

    protected override void Awake()
    {
        base.Awake();
        if (m_StandMainPlayer == null)
        {
            m_StandMainPlayer = BlankPoint("StandMainPlayer");
        }
        if (m_NoviceTeachCtrlFsm == null)
        {
            m_NoviceTeachCtrlFsm = BlankPoint("NoviceTeachCtrlFsm").gameObject.AddComponent<PlayMakerFSM>();
        }
        if (m_NameFSM == null)
        {
            m_NameFSM = BlankPoint("NameFSM").gameObject.AddComponent<PlayMakerFSM>();
        }
        if (m_UIObject == null)
        {
            m_UIObject = BlankPoint("UIObject").gameObject;
        }
        if (m_StandNpcPlayer.Length == 0)
        {
            // The teacher and three dance partners.
            m_StandNpcPlayer = BlankPoints("StandNpcPlayer", 4);
        }
    }

    public void StartWelcome()
    {
        m_NoviceTeachCtrlFsm.enabled = true;
        m_NoviceTeachCtrlFsm.SendEvent("start");
    }
}
