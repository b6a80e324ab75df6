using UnityEngine;

/// <summary>
/// A device of the amusement scene (swing, carousel, boat...): its index, the point a player walks
/// to before using it, the camera turn while in use, who may be invited on it, and its behaviour.
/// </summary>
public class SceneItem : MonoBehaviour
{
    [SerializeField] private int m_ItemIndex = 0;
    [SerializeField] private int m_DeviceID = 0;
    [SerializeField] private Transform m_Center = null;
    [SerializeField] private float m_Distance = 1f;
    [SerializeField] private Vector3 m_CameraRotate = Vector3.zero;
    [SerializeField] private SceneItemBehaviour m_SceneBehaviour = null;

    public byte InviteType = 0;

    public int ItemIndex
    {
        get { return m_ItemIndex; }
    }

    public int DeviceID
    {
        get { return m_DeviceID; }
    }

    public Transform Center
    {
        get { return (m_Center != null) ? m_Center : transform; }
    }

    public float Distance
    {
        get { return m_Distance; }
    }

    public Vector3 CameraRotate
    {
        get { return m_CameraRotate; }
    }

    public SceneItemBehaviour SceneBehaviour
    {
        get
        {
            if (m_SceneBehaviour == null)
            {
                m_SceneBehaviour = gameObject.GetComponent<SceneItemBehaviour>();
                if (m_SceneBehaviour == null)
                {
                    m_SceneBehaviour = gameObject.AddComponent<SceneItemBehaviour>();
                }
            }
            return m_SceneBehaviour;
        }
    }
}
