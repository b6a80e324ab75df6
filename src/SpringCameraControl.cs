using UnityEngine;

/// <summary>
/// Keeps the camera rig at its offset from the player it follows, easing after it.
/// </summary>
public class SpringCameraControl : MonoBehaviour
{
    public Transform PlayerTran = null;
    public float m_Spring = 5f;

    private Vector3 m_Offset = Vector3.zero;
    private Transform m_LastPlayer = null;

    private void LateUpdate()
    {
        if (PlayerTran == null)
        {
            m_LastPlayer = null;
            return;
        }
        if (m_LastPlayer != PlayerTran)
        {
            m_LastPlayer = PlayerTran;
            m_Offset = transform.position - PlayerTran.position;
        }
        transform.position = Vector3.Lerp(transform.position, PlayerTran.position + m_Offset, Mathf.Clamp01(m_Spring * Time.deltaTime));
    }
}
