/*
 * Shows a short slide hint. BeginGuide puts the parent back at the start point with no rotation
 * and shows the object. Update steps the hand sprite through its frames for the first 0.2 s, then
 * slides the parent along x, and hides the object at 0.45 s.
 */
using UnityEngine;

public class COsuShortSliderGuide : COsuGuide
{
    [SerializeField]
    UISprite m_GuideHand;

    float m_fTime = 0;
    Vector3 m_Src = new Vector3(0, 0, 0);
    Vector3 m_des = new Vector3(90, 0, 0);
    public override float GuideOffsetTime { get { return 0.45f; } }

    public override void BeginGuide()
    {
        if (m_GuideHand != null)
        {
            m_fTime = 0;
            gameObject.SetActive(true);

            // The parent, not this object, is moved, so the start pose is set on the parent each
            // time the guide begins.
            transform.parent.localPosition = m_Src;
            transform.parent.rotation = Quaternion.Euler(Vector3.zero);
        }
    }

    void Update()
    {
        m_fTime += Time.deltaTime;

        if (m_fTime >= GuideOffsetTime)
        {
            gameObject.SetActive(false);
        }
        else if (m_fTime > 0.2f)
        {
            // The argument reduces to (m_fTime - 0.2) / 0.15: 0 at 0.2 s and 1 at 0.35 s, so x
            // goes from 0 to 90 in 0.15 s. Vector3.Lerp clamps the fraction, so from 0.35 s to
            // 0.45 s the parent stays at m_des, and the sprite keeps its last frame throughout.
            TweenMoveto((0.15f + m_fTime - 0.35f) / 0.15f, m_Src, m_des);
        }
        else if (m_fTime > 0.16f)
        {
            m_GuideHand.spriteName = "shouzhi0001";
        }
        else if (m_fTime > 0.12f)
        {
            m_GuideHand.spriteName = "shouzhi0001";
        }
        else if (m_fTime > 0.08f)
        {
            m_GuideHand.spriteName = "shouzhi0000";
        }
        else if (m_fTime > 0.04f)
        {
            m_GuideHand.spriteName = "shouzhi0000";
        }
        else
        {
            m_GuideHand.spriteName = "shouzhi";
        }
    }

    /// <summary>
    /// time here is a 0 to 1 fraction, not seconds.
    /// </summary>
    void TweenMoveto(float time, Vector3 src, Vector3 des)
    {
         transform.parent.localPosition = Vector3.Lerp(src, des, time);
    }
}
