/*
 * Scrolls admin chat announcements across a clipped panel, using a single static instance that
 * survives scene loads. Each frame, Update enables the camera only when the player is on stage or
 * one of the listed UI screens is showing. If nothing is scrolling at that point, it shows the
 * first admin chat from ChatData. DisplayScrollAn sets the label, and ReCalculate starts a
 * TweenPosition whose finish callback removes entry 0 from ChatData, hides the label and
 * background, and clears m_Displaying so the next message can start.
 */
using UnityEngine;

public class ChatUI_ScrollAnCtrl : MonoBehaviour
{
    [SerializeField]
    private Camera m_MainCamera;

    [SerializeField]
    private UILabel m_ContentLabel;    

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null whenever no object exists.
    /// </summary>
    private static ChatUI_ScrollAnCtrl m_Instance;

    [SerializeField]
    private float m_Speed = 30f; //移动速度

    private Transform m_LabelTran;
    private Vector3 m_orgLabelPos = Vector3.zero;

    [SerializeField]
    private TweenPosition m_TweenPosition;

    [SerializeField]
    private UIPanel m_Panel;

    [SerializeField]
    private GameObject m_DefaultBGObj;

    [SerializeField]
    private Animation m_DefaultBGAnimation;

    /// <summary>
    /// Blocks fetching another message while one is scrolling. It is set only in the Default branch
    /// and cleared in OnFinishTweenPosEvent.
    /// </summary>
    private bool m_Displaying = false;

    private GameObject m_CurBackground;

    private ChatInfo m_NewChatInfo;

    public static ChatUI_ScrollAnCtrl Instance
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        m_Instance = this;
        GlobalFunc.SetFont(gameObject);
        m_LabelTran = m_ContentLabel.transform;
        m_orgLabelPos = m_LabelTran.localPosition;
        m_TweenPosition.enabled = false;
        DontDestroyOnLoad(this.gameObject);
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    void Start()
    {
        m_DefaultBGObj.SetActive(false);
        m_ContentLabel.gameObject.SetActive(false);
    }

    public void ShowScorllAn(bool isActive)
    {
        // Toggles the camera's GameObject, whereas Update toggles only the Camera component.
        m_MainCamera.gameObject.SetActive(isActive);

    }

    void Update()
    {
        if (JudgeInFullScreenUI())
        {
            m_MainCamera.enabled = true;
            if (m_Displaying == false)
            {
                m_NewChatInfo = ChatData.GetAdminChatFirst();
                if (m_NewChatInfo != null)
                {
                    DisplayScrollAn(m_NewChatInfo);
                }
            }
        }
        else
        {           
            m_MainCamera.enabled = false;
        }
    }

    private void DisplayScrollAn(ChatInfo info)
    {
        ScrollAnType type = (ScrollAnType)info.ExtraType;
        if (type == ScrollAnType.Default)
        {
            m_DefaultBGObj.SetActive(true);
            // While the background animation is playing, nothing is set and m_Displaying stays
            // false, so Update tries again on the next frame.
            if (!m_DefaultBGAnimation.isPlaying)
            {
                string strContent = info.SendRoleName + SystemTips.GetTipsContent("All_Colon") + info.Txt;
                if (string.IsNullOrEmpty(strContent))
                {
                    strContent = SystemTips.GetTipsContent("All_SysAnNoContent");
                }
                m_ContentLabel.gameObject.SetActive(true);
                m_ContentLabel.color = GlobalFunc.GetColor(info.TxtColor);
                m_ContentLabel.text = strContent;

                ReCalculate(strContent);
                m_Displaying = true;
                m_CurBackground = GetCurrentBG(type);
            }
        }
        else if (type == ScrollAnType.Admin)
        {
            
        }
        m_ContentLabel.gameObject.SetActive(true);
    }

    private bool JudgeInFullScreenUI()
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            if (player.CurrentStyle == PlayerStyleType.Stage)
            {
                return true;
            }
            else
            {
                return UIMgr.IsUIShowing(UIFlag.UI_Lobby) || UIMgr.IsUIShowing(UIFlag.UI_Room)
                    || UIMgr.IsUIShowing(UIFlag.UI_World) || UIMgr.IsUIShowing(UIFlag.UI_Mall)
                    || UIMgr.IsUIShowing(UIFlag.UI_ItemBag) || UIMgr.IsUIShowing(UIFlag.UI_Studio_Interior)
                    || UIMgr.IsUIShowing(UIFlag.UI_ConstellationLobby);
            }
        }
        return false;
    }

    private void ReCalculate(string txt)
    {
        m_LabelTran.localPosition = m_orgLabelPos;
        float lineWidth = m_ContentLabel.font.CalculatePrintedSize(txt,
                            m_ContentLabel.supportEncoding, m_ContentLabel.symbolStyle).x * m_LabelTran.localScale.x;
        // The label moves left by its own width plus the clip width, at m_Speed. For example, a
        // 400-unit label with a 300-unit clip at speed 30 travels 700 units in about 23.3 s.
        Vector3 endPos = m_orgLabelPos - Vector3.right * (lineWidth + m_Panel.clipRange.z);
        float time = (lineWidth + m_Panel.clipRange.z) / m_Speed;
        m_TweenPosition = TweenPosition.Begin(m_ContentLabel.gameObject, time, endPos);
        m_TweenPosition.from = m_orgLabelPos;
        m_TweenPosition.eventReceiver = this.gameObject;
        m_TweenPosition.callWhenFinished = "OnFinishTweenPosEvent";
    }

    private GameObject GetCurrentBG(ScrollAnType nType)
    {
        switch (nType)
        {
            case ScrollAnType.Default:
                return m_DefaultBGObj;
            case ScrollAnType.Admin:
                return null;
            case ScrollAnType.Player:
                return null;
        }
        return null;
    }

    void OnFinishTweenPosEvent()
    {
        // Removes index 0, the entry GetAdminChatFirst fetched for display.
        ChatData.RemoveAdminChat(0);
        m_Displaying = false;
        if (m_CurBackground != null)
        {
            m_CurBackground.SetActive(false);
        }
        m_ContentLabel.gameObject.SetActive(false);
    }
}
