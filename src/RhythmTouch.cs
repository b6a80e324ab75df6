/*
 * Forwards NGUI press, release and drag events on this object to RhythmAnimation's blocking
 * handlers, choosing press or release from isPressed.
 */
using UnityEngine;

public class RhythmTouch : MonoBehaviour
{
    [SerializeField]
    private RhythmAnimation m_Animation;

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            m_Animation.OnPress_Blocking();
        }
        else 
        {
            m_Animation.OnRelease_Blocking();
        }
    }

    void OnDrag(Vector2 delta)
    {
        m_Animation.OnDrag_Blocking(delta);
    }
}
