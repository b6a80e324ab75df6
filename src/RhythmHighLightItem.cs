/*
 * Plays a highlight animation and can undo it: Awake caches the material's _TintColor and the
 * local rotation, and OnReset stops the animation and restores both.
 */
using UnityEngine;

public class RhythmHighLightItem : MonoBehaviour
{
    private Material m_Mat;
    private Animation m_Ani;
    private Quaternion m_Quat = Quaternion.identity;
    private Color m_MatColor = Color.white;

    void Awake()
    {
        // OnReset depends on the values cached here in Awake.
        m_Mat = this.renderer.material;
        m_Ani = this.animation;
        m_MatColor = m_Mat.GetColor("_TintColor");
        m_Quat = this.transform.localRotation;
    }

    public void OnPlayHighLight()
    {
        if(m_Ani != null)
            m_Ani.Play();
    }

    public void OnReset()
    {
        if (m_Ani != null)
            m_Ani.Stop();

        this.transform.localRotation = m_Quat;
        if(m_Mat != null)
            m_Mat.SetColor("_TintColor", m_MatColor);
    }


}
