/*
 * Shows a countdown window whose starting seconds come from the window data, counting down each
 * frame and hiding the window once the time runs out.
 */
using UnityEngine;

public class LiveRoomCountDownUI_Ctrl : UIWnd
{
    [SerializeField]
    UILabel m_CountDown;
    
    bool isStart = false;
    float mCountTimeSecond = 10f;

    void Start()
    {
    }

    public override void OnShowWnd(WndData wndData)
    {
        mCountTimeSecond = (float)(wndData.ExData);
        StartCountDown(mCountTimeSecond);
        base.OnShowWnd(wndData);
    }

    void Update()
    {
        if (isStart == true)
        {
            // Draws the remaining time before subtracting the frame time, so the value shown lags
            // one frame.
            SetRemaindTime(mCountTimeSecond);
            mCountTimeSecond -= Time.deltaTime;
        }
    }

    void SetRemaindTime(float times)
    {
        if (times > 0)
        {
            m_CountDown.text = GetCdTime(times);
        }
        else
        {
            UIMgr.HideUI(UIID);
            isStart = false;
            m_CountDown.text = "0";
        }
    }

    string GetCdTime(float times)
    {

        string str = string.Empty;
        if (times > 0)
        {
            // The three values are the hours, minutes and seconds of the time: 75.5 s gives 0, 1
            // and 15 and shows 01:15, while 9.7 s shows 9.
            int day = (int)(times % 86400) / 3600;
            int hour = (int)(times % 3600) / 60;
            int minute = (int)times % 60;

            if (day > 0)
            {
                str = day.ToString("D2") + ":" + hour.ToString("D2") + ":" + minute.ToString("D2");
            }
            else if (hour > 0)
            {
                str = hour.ToString("D2") + ":" + minute.ToString("D2");
            }
            else
            {
                str = minute.ToString();
            }
        }
        return str;
    }

    void StartCountDown(float time)
    {
        mCountTimeSecond = time;
        isStart = true;
    }
}
