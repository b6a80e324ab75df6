using UnityEngine;

/// <summary>
/// The ready and go count-down and the dance cues, handed on to the dancers: the rhythm track's
/// base, and carried beside the time line on the traditional window.
/// </summary>
public class CMatchAnimation : MonoBehaviour
{
    [SerializeField]
    private Animation m_ReadyAni;
    [SerializeField]
    private Animation m_GoAni;

    private void OnStartCountDown(TimeLineElement tle)
    {
        MatchCountDown countDown = (MatchCountDown)tle.GetParamByIndex(0);
        if (countDown == MatchCountDown.Ready)
        {
            m_ReadyAni.gameObject.SetActive(true);
            m_ReadyAni.Play();
        }
        else if (countDown == MatchCountDown.Go)
        {
            m_ReadyAni.gameObject.SetActive(false);
            m_GoAni.gameObject.SetActive(true);
            m_GoAni.Play();
        }
    }

    private void OnPrepareDance(TimeLineElement tle)
    {
        SendToDancers("OnPrepareDance", null);
    }

    private void OnStartDance(TimeLineElement tle)
    {
        SendToDancers("OnStartDance", null);
    }

    private void OnPlayAnimation(TimeLineElement tle)
    {
        SendToDancers("OnPlayAnimation", tle);
    }

    private void SendToDancers(string message, object param)
    {
        for (int i = 0; i < (int)Pos.Max; i++)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
