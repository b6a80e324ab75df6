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
            float fAngle = m_ArrownObj.transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
            Vector2 dir = new Vector2(Mathf.Cos(fAngle), Mathf.Sin(fAngle));
            if (Vector2.Dot(dir, delta) > 0)
            {
                m_bPressed = false;
                OnEnd(CalutRank());
            }
        }
    }
}
