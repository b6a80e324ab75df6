/*
 * Shows the answer to the player's own couple application: the agree panel with the role name, or
 * the refuse panel with the name and the given reason.
 */
using UnityEngine;

public class CoupleUI_AppResControl : UIWnd
{
    [SerializeField]
    private GameObject m_AgreeCon;
    [SerializeField]
    private UILabel m_RoleName_1;
    [SerializeField]
    private GameObject m_RefuseCon;
    [SerializeField]
    private UILabel m_RoleName_2;
    [SerializeField]
    private UILabel m_Reason;

    private CoupleApplyResData m_ApplyRes;

    public override void OnShowWnd(WndData wndData)
    {
        // Without ExData neither panel is switched and the earlier result stays in m_ApplyRes.
        if (wndData != null && wndData.ExData != null)
        {
            m_ApplyRes = (CoupleApplyResData)wndData.ExData;

            if (m_ApplyRes.m_IsAgree)
            {
                m_AgreeCon.SetActive(true);
                m_RefuseCon.SetActive(false);

                m_RoleName_1.text = m_ApplyRes.m_RoleName;
            }
            else
            {
                m_AgreeCon.SetActive(false);
                m_RefuseCon.SetActive(true);

                m_RoleName_2.text = m_ApplyRes.m_RoleName;
                m_Reason.text = m_ApplyRes.m_Reason;
            }
        }

        base.OnShowWnd(wndData);

    }



    //点击查看
    void OnClickViewBtn()
    {
        // Viewing is skipped when there is no result, the id is zero or the id is the player's
        // own.
        if (m_ApplyRes != null && m_ApplyRes.m_RoleId != 0 && m_ApplyRes.m_RoleId != NewPlayer.MainPlayer.RoleAttr.RoleID)
        {
            MainLogic.RequestViewInfocard(m_ApplyRes.m_RoleId);
        }
    }

    //关闭
    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
