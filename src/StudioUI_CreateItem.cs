/*
 * Represents one studio type button. The controller sets its selected state through SetState,
 * which also toggles m_Select, and a click passes the type and that state back to
 * OnItemClickEvent.
 */
using UnityEngine;
public class StudioUI_CreateItem : MonoBehaviour 
{
    [SerializeField]
    GameObject m_Select;

    [SerializeField]
    StudioType m_Type;

    [SerializeField]
    StudioUI_CreateCtrl m_CrateCtrl;

    bool m_bActive = false;

    void Start()
    {

    }

    public void SetState(bool active)
    {
        m_bActive = active;
        m_Select.SetActive(m_bActive);
    }

    void OnBtnClickEvent()
    {
        if (m_CrateCtrl != null)
        {
            m_CrateCtrl.OnItemClickEvent(m_Type, m_bActive);
        }
    }

    public StudioType GetStudioType()
    {
        return m_Type;
    }
}
