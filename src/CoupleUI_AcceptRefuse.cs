/*
 * Refuse sub-panel of the application window: the player picks a preset reason or an other option
 * with free text. OK passes the reason to CoupleUI_AcceptControl.RequestRefuse, which sends it and
 * closes the window. The choice is kept in m_IsOther and m_Reason between clicks.
 */
using UnityEngine;

public class CoupleUI_AcceptRefuse : MonoBehaviour
{
    [SerializeField]
    private CoupleUI_AcceptControl m_Control;
    [SerializeField]
    private UILabel m_RoleName;
    [SerializeField]
    private UIInput m_InputReason;
    [SerializeField]
    private UICheckboxExtern m_DefaultReason;

    private bool m_IsOther = false;
    private string m_Reason = string.Empty;

    public void InitRefuseInfo(string roleName)
    {
        m_RoleName.text = roleName;

        m_InputReason.text = string.Empty;
        m_DefaultReason.CheckedInstantly = true;

        //切换拒绝的原因
        OnChooseReason(m_DefaultReason.gameObject);
    }

    //选择拒单的原因
    void OnChooseReason(GameObject go)
    {
        // A clicked object without the reason-type component leaves the previous choice; choosing
        // other keeps the last preset text in m_Reason.
        if (go != null)
        {
            CoupleUI_AcceptRefuse_ReasonType data = go.GetComponent<CoupleUI_AcceptRefuse_ReasonType>();
            if (data != null)
            {
                if (data.Other)
                {
                    m_IsOther = true;
                }
                else
                {
                    m_IsOther = false;
                    
                    m_Reason = data.Reason;
                }
            }
        }
    }

    void OnClickRefuseOkBtn()
    {

        if (m_IsOther)
        {
            m_Control.RequestRefuse(m_InputReason.text);
        }
        else
        {
            //处理切换clickExtern
            if (m_DefaultReason.isChecked)
            {
                OnChooseReason(m_DefaultReason.gameObject);
            }

            m_Control.RequestRefuse(m_Reason);
        }
    }

    //关闭
    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

}
