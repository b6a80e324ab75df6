/*
 * Badge picker. m_NewLogoId holds the chosen badge, and each MyDanceGroupUI_ChangeLogoItem
 * compares against it to set its check box. Confirming sends the badge to the manage panel and
 * closes the picker.
 */
using UnityEngine;

public class MyDanceGroupUI_ChangeLogo : MonoBehaviour
{
    [SerializeField]
    MyDanceGroupUI_Manage_ChangeInfo m_Control;
    [SerializeField]
    MyDanceGroupUI_ChangeLogoList m_LogoList;
    public ushort m_NewLogoId;   // record the id of ready logo

    /// <summary>
    /// An initLogo of 0 means start from the group's current badge.
    /// </summary>
    public void InitChangeLogo(ushort initLogo)
    {
        if (initLogo == 0)
        {
            initLogo = MyDanceGroupData.m_MyGroupInfo.m_nBadge;
        }
        m_NewLogoId = initLogo;
        m_LogoList.InitLogoList();
    }

    void OnClickConfirmBtn()
    {
        // change BADGE
        m_Control.RequestChangeGroupLogo(m_NewLogoId);

        OnClickCloseBtn();
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    void OnChooseLogo(GameObject go)
    {
        if (go != null)
        {
            MyDanceGroupUI_ChangeLogoItem item = go.GetComponent<MyDanceGroupUI_ChangeLogoItem>();
            if (item != null)
            {
                m_NewLogoId = item.m_LogoId;
            }
        }        
    }
}
