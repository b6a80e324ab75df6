using UnityEngine;

/// <summary>
/// A scene event object (swing, carousel, undersea boat), found by its event id.
/// </summary>
public class SceneEventItem : MonoBehaviour
{
    [SerializeField] private int m_EventID = 0;

    public int EventID
    {
        get { return m_EventID; }
    }
}
