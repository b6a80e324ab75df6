/*
 * Pop-up menu with a positive and a negative button, shown beside a target row. ShowOptionList
 * configures the buttons from the menu type and its data. SetOptionPosition then moves the menu
 * vertically to the row, keeps it between two screen markers, and activates it. Clicking an option
 * hides the menu and sends the message named by that option's OptionItem to its receiver.
 */
using UnityEngine;

public class DanceGroupHallUI_OptionList : MonoBehaviour {
    [SerializeField]private UIImageButton m_PositiveBtn;
    [SerializeField]private UIImageButton m_NegativeBtn;
    [SerializeField]private UILabel   m_PositiveLabel;
    [SerializeField]private UILabel   m_NegativeLabel;
    [SerializeField]private UnityEngine.Color32 m_BtnColor;
    [SerializeField]private Transform m_TopLeftTran;
    [SerializeField]private Transform m_BottonRightTran;
    [SerializeField]private Transform m_BackgroundTran;
    [SerializeField]private Transform m_OptionParentTran;
    [SerializeField]private Camera m_Camera;
    public void ShowOptionList(Transform targetTran, OptionListType type, System.Object data)
    {
        if (type == OptionListType.DanceGroupHallOption)
        {
            // data must match the type: a DanceGroupInfo for the hall menu, a DanceGroupMember for
            // member management. A null value skips the button setup.
            DanceGroupInfo info = (DanceGroupInfo)data;
            if (info != null)
            {
                SetDanceGroupHallOption(info.m_bHaveRequest);
            }
        }
        else if (type == OptionListType.ManageDanceGroupMember)
        {
            DanceGroupMember member = (DanceGroupMember )data ;
            if (member != null)
            {
                SetManageMemberOption(member.m_nPosition);
            }
        }
        else if (type == OptionListType.ManageApplication)
        {
            SetManageApplycationOption();
        }
        // The menu is positioned and shown for every type, even when the buttons were not
        // reconfigured.
        SetOptionPosition(targetTran);      
    }
    public void HideObject()
    {
        gameObject.SetActive(false);
    }
    private void SetOptionPosition(Transform targetTran)
    {
        Vector3 localScale = m_BackgroundTran.localScale;
        Vector3 topLeft = m_Camera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 bottomRight = m_Camera.WorldToScreenPoint(m_BottonRightTran.position);

        Vector3 tempPos = targetTran.localPosition;
        // The target's local y is raised by half the background's y scale. The screen distance
        // from the target to that point, v3Offset.y, is used as the menu height, and half of it as
        // the margin.
        tempPos.y += localScale.y / 2;

        Vector3 worldPos = targetTran.parent.TransformPoint(tempPos);
        worldPos.z = 0;
        Vector3 curworld = targetTran.position;
        curworld.z = 0;
        Vector3 curPos = m_Camera.WorldToScreenPoint(curworld);
        Vector3 v3Offset = m_Camera.WorldToScreenPoint(worldPos) - curPos;
        // Worked example: with the top marker at screen y 500, a margin of 40 and the target at
        // 480, the menu centre is pulled down to 460. Low targets are pushed up from the bottom
        // marker in the same way.
        if ((curPos.y + v3Offset.y/2) > topLeft.y)
        {
            curPos.y = topLeft.y - v3Offset.y/2;
        }
        else if ((curPos.y - v3Offset.y/2) < bottomRight.y)
        {
            curPos.y = bottomRight.y + v3Offset.y / 2;
        }
        // Only the y value is carried over, so the menu's horizontal position stays where it was.
        Vector3 mouseWorld = m_Camera.ScreenToWorldPoint(curPos);
        Vector3 optionPos = m_OptionParentTran.position;
        optionPos.y = mouseWorld.y;
        m_OptionParentTran.position = optionPos;
        gameObject.SetActive(true);
    }
    private void SetDanceGroupHallOption(bool haveApply)
    {
        // For a player already in a group, both buttons are disabled and the negative one is
        // hidden. The positive button's active state is left as it was.
        if(MyDanceGroupData.m_HasDanceGroup)
        {
            m_PositiveBtn.isEnabled =  false;
            m_NegativeBtn.isEnabled = false;
            m_NegativeBtn.gameObject.SetActive(false);
            m_PositiveLabel.color = Color.white;
            m_NegativeLabel.color = Color.white;
        }
        else
        {
            if(haveApply)
            {
                m_PositiveBtn.gameObject.SetActive(false);
                m_NegativeBtn.gameObject.SetActive(true);
            }else
            {
                m_PositiveBtn.gameObject.SetActive(true);
                m_NegativeBtn.gameObject.SetActive(false);
            }
            m_PositiveBtn.isEnabled =  true;
            m_NegativeBtn.isEnabled = true;
            m_PositiveLabel.color =m_BtnColor;
            m_NegativeLabel.color =m_BtnColor;
        }
    }
    
    private void SetManageMemberOption(byte position)
    {
        // The buttons are enabled only when the member's position value is below the player's own.
        // An equal or greater value disables them.
        if (position >= MyDanceGroupData.m_MyPosition)
        {
            m_PositiveBtn.isEnabled = false;
            m_NegativeBtn.isEnabled = false;
            m_PositiveLabel.color = Color.white;
            m_NegativeLabel.color = Color.white;
        }
        else
        {
            m_PositiveBtn.isEnabled = true;
            m_NegativeBtn.isEnabled = true;
            m_PositiveLabel.color = m_BtnColor;
            m_NegativeLabel.color = m_BtnColor;
        }
    }
    private void SetManageApplycationOption()
    {
        // Both buttons depend on the single application authority check.
        if(MyDanceGroupData.HasPower(AuthorityType.Auth_Application))
        {
            m_PositiveBtn.isEnabled = true;
            m_NegativeBtn.isEnabled = true;
            m_PositiveLabel.color = m_BtnColor;
            m_NegativeLabel.color = m_BtnColor;
        }
        else
        {
            m_PositiveBtn.isEnabled = false;
            m_NegativeBtn.isEnabled = false;
            m_PositiveLabel.color = Color.white;
            m_NegativeLabel.color = Color.white;
        }
    }
   void OnClickOptionBtn(GameObject go)
    {
        if (go != null)
        {
            // The menu is hidden first, even if the clicked object has no OptionItem.
            HideObject();
            DanceGroupHallUI_OptionItem item = go.GetComponent<DanceGroupHallUI_OptionItem>();
            if( item != null)
            {
                // Because of DontRequireReceiver, a method name the receiver lacks is ignored and
                // raises no error.
                item.EventReciver.SendMessage(item.FuntionName, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
