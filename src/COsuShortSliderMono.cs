using UnityEngine;

/// <summary>
/// A short slide: press the note, then drag the way its arrow points; the judgement is taken when
/// the drag goes that way.
/// </summary>
public class COsuShortSliderMono : COsuOpBaseMono
{
    [SerializeField]
    private GameObject m_ArrownObj;

    private bool m_bPressed;

    public GameObject ArrownObj
    {
        get { return m_ArrownObj; }
    }

    public override void ReInitOsuOp(bool bHasGuide, float foffset)
    {
        m_bPressed = false;
        base.ReInitOsuOp(bHasGuide, foffset);
    }

    private void OnPress(bool isPressed)
    {
        m_bPressed = isPressed && !IsEnd;
    }

    private void OnDrag(Vector2 delta)
    {
        if (m_bPressed && !IsEnd)
        {
            Vector3 dir = m_ArrownObj.transform.right;
            if (dir.x * delta.x + dir.y * delta.y > 0)
            {
                m_bPressed = false;
                OnEnd(CalutRank());
            }
        }
    }
}
