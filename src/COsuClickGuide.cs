/*
 * Shows a short tap hint. BeginGuide resets the timer and shows the object. Each Update then adds
 * frame time, picks a hand sprite frame from the elapsed time, and hides the object once 0.3 s
 * have passed.
 */
using UnityEngine;

public class COsuClickGuide : COsuGuide
{
    [SerializeField] UISprite m_GuideHand;
    float m_fTime = 0;
    public override float GuideOffsetTime{ get { return 0.3f; } }

    public override void BeginGuide()
    {
        // If no hand sprite is assigned, nothing is reset or shown.
        if (m_GuideHand != null)
        {
            m_fTime = 0;
            gameObject.SetActive(true);            
        }
    }

    void Update()
    {
        m_fTime += Time.deltaTime;

        // The checks run from the latest threshold down, so the first match wins; for example, at
        // 0.1 s the 0.08 branch shows shouzhi0000.
        if (m_fTime > GuideOffsetTime)
        {
            gameObject.SetActive(false);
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
}
