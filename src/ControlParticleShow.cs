/*
 * Hides a VIP particle object whenever the item it sits on extends vertically past its parent
 * UIPanel's clip area, and shows it otherwise. SetVipParticle must be called to supply the
 * particle and find the parent panel; until then Update does nothing.
 */
using UnityEngine;

public class ControlParticleShow : MonoBehaviour 
{
    private UIPanel m_BasePanel;
    private float m_ParentRange;
    private float m_ParentCenter;
    private float m_LocalPositionY;
    private float m_SelfSize;
    private BoxCollider m_BoxCollider;
    private GameObject m_VipParticle;

    void Start () 
    {
        m_BoxCollider = base.gameObject.GetComponent<BoxCollider>();
	}


    public void SetVipParticle(GameObject obj)
    {
        m_VipParticle = obj;
        // The panel is taken from the immediate parent; without one, Update never toggles the
        // particle.
        m_BasePanel = base.transform.parent.transform.GetComponent<UIPanel>();
        m_SelfSize = 0;
    }
    void Update()
    {
        if (m_VipParticle == null)
        {
            return;
        }

        if (m_VipParticle != null && m_BasePanel != null)
        {
            if(m_BoxCollider!= null)
            {
                // Without a BoxCollider the size stays 0, so only the item's centre is tested.
                m_SelfSize = m_BoxCollider.size.y;
            }
            m_ParentRange = m_BasePanel.clipRange.w;
            m_ParentCenter = m_BasePanel.clipRange.y;
            m_LocalPositionY = base.transform.localPosition.y;

            // clipRange.y is the clip centre and clipRange.w its height. Example: height 400,
            // centre 0, item at y 180 with size 60 gives 180 + 30 = 210 > 200, so the particle
            // hides.
            if (Mathf.Abs(m_ParentCenter - m_LocalPositionY) + Mathf.Abs(m_SelfSize / 2) > m_ParentRange / 2)
            {
                m_VipParticle.SetActive(false);
            }
            else
            {
                m_VipParticle.SetActive(true);
            }
        }
    }
}
