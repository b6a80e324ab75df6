/*
 * Match-wait panel that shows the elapsed waiting time as two-digit minutes and seconds.
 * Cancelling asks the lobby to cancel the match and resets the clock.
 */
using UnityEngine;

public class LobbyUI_DMatchWait : MonoBehaviour {
	[SerializeField] private LobbyUI_Ctrl m_LobbyMgr = null;
	[SerializeField] private UILabel m_ModeLabel = null;
	[SerializeField] private UILabel m_MinuteLabel = null;
	[SerializeField] private UILabel m_SecondLabel = null;
	private float m_fWaitTime						= 0.0f;

	void Update()
	{
		m_fWaitTime += Time.deltaTime;
		// Whole seconds: 125.7 becomes 125, shown as 02 and 05.
		int nTimeMs = (int)m_fWaitTime;
		int nMinute = nTimeMs / 60;
		int nSecond = nTimeMs % 60;
		m_MinuteLabel.text = nMinute.ToString("D2");
		m_SecondLabel.text = nSecond.ToString("D2");
	}
	
    void OnCancelClick(GameObject obj)
    {
		m_LobbyMgr.RequestCancelMatch();
		m_fWaitTime = 0.0f;
		m_MinuteLabel.text = "00";
		m_SecondLabel.text = "00";
        gameObject.SetActive(false);
    }

	public void SetChoosedMode(string modeName)
	{
		m_ModeLabel.text = modeName;
	}
}
