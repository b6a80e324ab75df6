/*
 * Shows a persistent waiting overlay until an awaited network message arrives, StopWaiting is
 * called, or 30 seconds pass. ToWait registers OnMsgResponse for each given type plus
 * MsgWaitOptionsResult, and any of them calls NoWait, which clears the processors and hides the
 * overlay. Update counts elapsed time only while the overlay is shown. On timeout, it shows a
 * time-out tip box and hides the overlay.
 */
using UnityEngine;

public class MsgWaitControl : NetMonoBehaviour
{
    [SerializeField]
    private GameObject				m_ShowArea;

	private const float				MaxWaitingTime = 30f;
	private bool					m_bAreaShow;
	private float					m_fCountdown;

	void Awake()
	{
		s_MsgWaitControl = this;
		DontDestroyOnLoad (gameObject);

		m_ShowArea.SetActive (false);
	}

	void OnDestroy()
	{
		s_MsgWaitControl = null;
	}

	private static MsgWaitControl s_MsgWaitControl = null;

	void Update()
	{
		if (m_bAreaShow) 
		{
			m_fCountdown += Time.deltaTime;

			if (m_fCountdown > MaxWaitingTime) 
			{
                string strTimeOut = SystemTips.GetTipsContent("All_TimeOut");
                TipsBoxControl.ShowOKTipsBox(strTimeOut, null);

				m_bAreaShow = false;
				m_fCountdown = 0f;
				m_ShowArea.SetActive (false);

			}
		}
	}

	public static void StartWaiting(GameMsgType msgWaiting)
	{
		// Wraps a single type in an array for the params overload.
		StartWaiting (new GameMsgType[] { msgWaiting });
	}

	public static void StartWaiting(params GameMsgType[] arMsgWaiting)
	{
		if (s_MsgWaitControl != null) 
		{
			s_MsgWaitControl.ToWait (arMsgWaiting);
		}
	}

	public static void StopWaiting()
	{
		if (s_MsgWaitControl != null) 
		{
			s_MsgWaitControl.NoWait ();
		}
	}

	void ToWait(GameMsgType[] arMsgWaiting)
	{
		// A null array leaves any current wait unchanged.
		if (arMsgWaiting != null)
		{

			// Clears this control's own processors; other behaviours keep theirs.
			NetObserver.ClearNetMsgProcessor();

			foreach (GameMsgType msg in arMsgWaiting)
			{
				NetObserver.AddNetMsgProcessor((ushort)msg, OnMsgResponse);
			}

			NetObserver.AddNetMsgProcessor(GameMsgType.MsgWaitOptionsResult, OnMsgResponse);

			m_bAreaShow = true;

			// Each new wait restarts the 30-second countdown.
			m_fCountdown = 0f;

			m_ShowArea.SetActive (true);

		}
	}

	void NoWait()
	{
		NetObserver.ClearNetMsgProcessor ();

		m_bAreaShow = false;
		m_fCountdown = 0f;

		m_ShowArea.SetActive (false);
	}

	void OnMsgResponse(GameMsgBase msg)
	{
		NoWait ();
	}
}
