using UnityEngine;

/// <summary>
/// Sits on an animated object and passes the animation events of its clips on to a listener
/// object, which gets them by function name.
/// </summary>
public class CAniEventNoticer : MonoBehaviour
{
    private Animation m_Animation = null;
    private GameObject m_Listener = null;

    /// <summary>
    /// Fails when there is no animation or no listener to bind.
    /// </summary>
    public bool Bind(Animation ani, GameObject listener)
    {
        if (ani == null || listener == null)
        {
            return false;
        }
        m_Animation = ani;
        m_Listener = listener;
        return true;
    }

    /// <summary>
    /// The event goes on the clip and fires OnAniEvent here, which forwards it.
    /// </summary>
    public void AddAniEvent(string clipName, AnimationEvent aniEvent)
    {
        if (m_Animation == null)
        {
            return;
        }
        AnimationClip clip = m_Animation.GetClip(clipName);
        if (clip == null)
        {
            clip = AnimationLoader.GetAnimationClip(clipName);
        }
        if (clip != null)
        {
            aniEvent.stringParameter = aniEvent.functionName;
            aniEvent.functionName = "OnAniEvent";
            clip.AddEvent(aniEvent);
        }
    }

    private void OnAniEvent(AnimationEvent aniEvent)
    {
        if (m_Listener != null)
        {
            m_Listener.SendMessage(aniEvent.stringParameter, aniEvent, SendMessageOptions.DontRequireReceiver);
        }
    }
}
