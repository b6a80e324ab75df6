/*
 * Shows one shared speech bubble that can be parented under any transform and is moved back under
 * this persistent object when hidden. Awake saves the instance in a static field, and the static
 * AttachBubble and DettachBubble calls go through that field, so they need an instance to exist.
 * Attach positions the bubble and sets its text and its begin and end points. It then sends the
 * "movepaopao" event to the FSM, which drives the animation.
 */
using UnityEngine;

public class BubbleTipsControl : MonoBehaviour
{
    [SerializeField]
    private Transform 			    m_BubbleTips;
    [SerializeField]
    private PlayMakerFSM 			m_BubbleFSM;
    [SerializeField]
    private Transform			    m_BubbleBegin;
    [SerializeField]
    private Transform			    m_BubbleEnd;
    [SerializeField]
    private UILabel 				m_BubbleText;


    void Awake()
    {
        s_BubbleTips = this;
        DontDestroyOnLoad (gameObject);

        GlobalFunc.SetFont(gameObject);

        m_BubbleTips.gameObject.SetActive (false);
    }

    void OnDestroy()
    {
        s_BubbleTips = null;
    }

    private static BubbleTipsControl s_BubbleTips = null;

    public static void AttachBubble(Transform parentNode, Vector3 bubbleLocal, BubblePos bubblePos, string bubbleTips)
    {
        s_BubbleTips.Attach (parentNode, bubbleLocal, bubblePos, bubbleTips);
    }

    public static void DettachBubble()
    {
        s_BubbleTips.Dettach ();
    }

    void Attach(Transform parentNode, Vector3 bubbleLocal, BubblePos bubblePos, string strTips)
    {
        m_BubbleTips.gameObject.SetActive (true);

        m_BubbleTips.parent = parentNode;
        m_BubbleTips.localPosition = bubbleLocal;
        m_BubbleTips.localScale = Vector3.one;

        // The quadrant picks the end offset: left-side positions give x = -70 and top positions
        // give y = 90. So BubblePos.TL ends at (-70, 90) and BR ends at (70, -90) from the begin
        // point.
        float begX	= (bubblePos == BubblePos.TL || bubblePos == BubblePos.BL) ? -70 : 70;
        float begY	= (bubblePos == BubblePos.TL || bubblePos == BubblePos.TR) ? 90 : -90;

        m_BubbleBegin.localPosition	= Vector3.zero;
        m_BubbleEnd.localPosition   = new Vector3(begX, begY, 0);

        m_BubbleText.text = strTips;

        m_BubbleFSM.SendEvent ("movepaopao");
    }

    void Dettach()
    {
        // Runs only while the bubble is parented elsewhere, so a repeated detach does nothing.
        if (m_BubbleTips.parent != transform)
        {
            m_BubbleTips.parent = transform;
            m_BubbleTips.localPosition = Vector3.zero;

            m_BubbleBegin.localPosition = Vector3.zero;
            m_BubbleEnd.localPosition = Vector3.zero;

            m_BubbleText.text = string.Empty;
            m_BubbleTips.gameObject.SetActive (false);
        }
    }
}
