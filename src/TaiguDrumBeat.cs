/*
 * Forwards press and release on this object to a target object as OnDrumDown and OnDrumUp messages
 * that carry this pad's beat type.
 */
using UnityEngine;

public class TaiguDrumBeat : MonoBehaviour {

    [SerializeField]
    private GameObject m_Target;
    [SerializeField]
    private TaiguBeatType m_BeatType;

    void OnPress(bool isPressed) {
        if (isPressed) {
            // With DontRequireReceiver, a target that has no matching handler does not raise an
            // error.
            m_Target.SendMessage("OnDrumDown", m_BeatType, SendMessageOptions.DontRequireReceiver);
        }
        else {
            m_Target.SendMessage("OnDrumUp", m_BeatType, SendMessageOptions.DontRequireReceiver);
        }
    }

}
