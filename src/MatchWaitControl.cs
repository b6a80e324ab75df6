/*
 * Shows a waiting area while the client expects one of a set of reply messages; a single instance
 * is reached through static calls. ToWait replaces this object's net processors with OnMsgResponse
 * for each expected type plus MSG_S2C_ConstellationFail, so the first of them to arrive calls
 * NoWait, which clears them and hides the area. Update counts the time the area is shown, and
 * after 30 seconds it shows the match-failure tip and hides the area.
 */
using UnityEngine;

public class MatchWaitControl : NetMonoBehaviour
{
    [SerializeField]
    private GameObject m_ShowArea;//显示区域

    private bool m_bAreaShow = false;
    private float m_fCountdown = 0f;

    /// <summary>
    /// Set by Awake and cleared by OnDestroy; while it is null, StartWaiting and StopWaiting do
    /// nothing.
    /// </summary>
    private static MatchWaitControl s_MatchWaitControl = null;

    void Awake()
    {
        s_MatchWaitControl = this;
        m_ShowArea.SetActive(false);
    }

    void OnDestroy()
    {
        s_MatchWaitControl = null;
    }

    void Update()
    {
        if (m_bAreaShow)
        {
            // Time.deltaTime follows Time.timeScale, so the 30 seconds are measured in scaled game
            // time.
            m_fCountdown += Time.deltaTime;
            if (m_fCountdown > 30.0f)
            {
                string strError = SystemTips.GetTipsContent("ConstellationMatch_Fail");
                TipsBoxControl.ShowOKTipsBox(strError, null);

                m_bAreaShow = false;
                m_fCountdown = 0f;
                m_ShowArea.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 开始等待某个消息
    /// </summary>
    public static void StartWaiting(GameMsgType msgWaiting)
    {
        StartWaiting(new GameMsgType[1] { msgWaiting });
    }

    public static void StartWaiting(GameMsgType[] arMsgWaiting)
    {
        if (s_MatchWaitControl != null)
        {
            s_MatchWaitControl.ToWait(arMsgWaiting);
        }
    }

    /// <summary>
    /// 停止所有等待
    /// </summary>
    public static void StopWaiting()
    {
        if (s_MatchWaitControl != null)
        {
            s_MatchWaitControl.NoWait();
        }
    }

    /// <summary>
    /// Clears this control's own net processors before adding the ones for this wait.
    /// </summary>
    private void ToWait(GameMsgType[] arMsgWaiting)
    {
        // A null array changes nothing: no processors are cleared and the area stays as it was.
        if (arMsgWaiting != null)
        {
            NetObserver.ClearNetMsgProcessor();
            foreach (GameMsgType type in arMsgWaiting)
            {
                NetObserver.AddNetMsgProcessor((ushort)type, new NetMsgProcessor(OnMsgResponse));
            }
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ConstellationFail, new NetMsgProcessor(OnMsgResponse));
            m_bAreaShow = true;
            // Each new wait restarts the countdown from zero.
            m_fCountdown = 0f;
            m_ShowArea.SetActive(true);
        }
    }

    private void NoWait()
    {
        // Clears this control's processors, those added by ToWait.
        NetObserver.ClearNetMsgProcessor();
        m_bAreaShow = false;
        m_fCountdown = 0f;
        m_ShowArea.SetActive(false);
    }

    private void OnMsgResponse(GameMsgBase msg)
    {
        NoWait();
    }
}
