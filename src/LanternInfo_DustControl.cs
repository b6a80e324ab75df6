/*
 * Turns a rub gesture on the lantern into a server request. NGUI's OnPress starts a rub; OnDrag
 * moves the hand sprite to the touch point and counts each change of horizontal drag direction;
 * once m_MinRubTimes changes are reached, OnRubSuc sends the rub request. Releasing resets all
 * gesture state, so the count must be reached within one press.
 */
using UnityEngine;

public class LanternInfo_DustControl : MonoBehaviour
{
    [SerializeField]
    private Camera m_CameraUI;
    [SerializeField]
    private GameObject m_RubGuide;
    [SerializeField]
    private GameObject m_RubHand;

    [SerializeField]
    private TweenRotation m_LantenTween;

    /// <summary>
    /// The first drag counts as one change because m_RubDir starts at None, so the default of 6
    /// means the first stroke plus five reversals.
    /// </summary>
    [SerializeField]
    private int m_MinRubTimes = 6;

    [SerializeField]
    private ParticleSystem m_StarParticle;

    enum RubDir
    {
        None = 0,
        Positive = 1,
        Negative = 2,
    }
    /// <summary>
    /// m_RubDir is the last counted direction; m_curRubDir is the direction of the current drag
    /// event.
    /// </summary>
    private RubDir m_RubDir = RubDir.None;
    private RubDir m_curRubDir = RubDir.None;
    private bool m_StartRub = false;
    private bool m_RubSuc = false;
    private int m_RubTimes = 0;

    public void SetRubGuide()
    {
        m_RubGuide.SetActive(LanternData.m_StarDustGuide);
    }

	void Start () 
    {
        Vector3 vec = Vector3.one;
        m_StarParticle.transform.localScale = vec;
	}

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            m_StartRub = true;
            m_RubGuide.SetActive(false);
        }
        else
        {
            // Releasing before success reshows the guide if LanternData still wants it.
            if (m_RubTimes < m_MinRubTimes)
            {
                m_RubGuide.SetActive(LanternData.m_StarDustGuide);
            }

            m_StartRub = false;
            m_RubSuc = false;
            m_RubTimes = 0;
            m_RubDir = RubDir.None;
            m_curRubDir = RubDir.None;

            m_LantenTween.enabled = false;

            m_StarParticle.gameObject.SetActive(false);
            m_RubHand.SetActive(false);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (m_StartRub)
        {
            m_LantenTween.enabled = true;
            m_StarParticle.gameObject.SetActive(true);
            m_RubHand.SetActive(true);

            Vector2 mousePos = UICamera.lastTouchPosition;
            // The hand follows the touch only when more than one pixel away on screen; the
            // conversion keeps the hand's own z.
            Vector2 handPos = (Vector2)m_CameraUI.WorldToScreenPoint(m_RubHand.transform.position);
            float fMove = (mousePos - handPos).magnitude;
            if (fMove > 1)
            {
                mousePos = (Vector2)m_CameraUI.ScreenToWorldPoint(mousePos);
                Vector3 pos = m_RubHand.transform.position;
                pos.x = mousePos.x;
                pos.y = mousePos.y;
                m_RubHand.transform.position = pos;
            }

            // A zero horizontal delta counts as Positive.
            if (delta.x >= 0)
            {
                m_curRubDir = RubDir.Positive;
            }
            else if (delta.x < 0)
            {
                m_curRubDir = RubDir.Negative;
            }

            if (m_curRubDir != RubDir.None && (m_curRubDir != m_RubDir))
            {
                m_RubDir = m_curRubDir;
                m_RubTimes++;

                // m_RubSuc allows one request per press, and clearing m_StartRub stops further
                // drags counting until the next press.
                if (!m_RubSuc && m_RubTimes >= m_MinRubTimes)
                {
                    m_RubSuc = true;
                    m_StartRub = false;

                    m_LantenTween.enabled = false;
                    m_StarParticle.gameObject.SetActive(false);
                    m_RubHand.SetActive(false);
                    OnRubSuc();
                }
            }
        }
    }

    void OnClickCloseBtn()
    {
        // Clears the counting state so a reopened panel starts a fresh rub.
        m_StartRub = false;
        m_RubTimes = 0;
        m_RubDir = RubDir.None;

        this.gameObject.SetActive(false);
    }

    void OnRubSuc()
    {
        GameMsg_C2S_RequestRubLantern rubMsg = new GameMsg_C2S_RequestRubLantern();
        MainLogic.SendMsg(rubMsg);

        // Clearing the guide flag keeps the rub guide hidden on later shows.
        LanternData.m_StarDustGuide = false;
    }
}
