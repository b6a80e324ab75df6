/*
 * Shows how long matchmaking has been waiting as two-digit minutes and seconds, counting up each
 * frame while active; for example, 125.4 s shows 02 and 05. Cancelling sends the cancel request,
 * then CloseUI resets the count and hides the panel.
 */
using UnityEngine;

public class LiveLobbyUI_MatchWait : MonoBehaviour
{
    [SerializeField]
    private LiveLobbyUI_Ctrl m_LiveLobbyCtrl;
    [SerializeField]
    private UILabel m_MinuteLabel;
    [SerializeField]
    private UILabel m_SecondLabel;

    private float m_fWaitTime = 0;

    void Update()
    {
        m_fWaitTime += Time.deltaTime;
        int nTotalSec = (int)m_fWaitTime;
        int nMinute = nTotalSec / 60;
        int nSecond = nTotalSec % 60;
        m_MinuteLabel.text = nMinute.ToString("D2");
        m_SecondLabel.text = nSecond.ToString("D2");
    }

    private void OnCancelClick(GameObject obj)
    {
        m_LiveLobbyCtrl.RequestCancelMatch();
        CloseUI();
    }

    public void CloseUI()
    {
        m_fWaitTime = 0;
        m_MinuteLabel.text = "00";
        m_SecondLabel.text = "00";

        gameObject.SetActive(false);
    }
}
