/*
 * Shows the local player's position title and ticks four authority checkboxes, one for each power
 * MyDanceGroupData.HasPower reports. Nothing here reacts to later changes of position, so
 * InitMyAuthority has to be called again to refresh the display.
 */
using UnityEngine;

public class MyDanceGroupUI_Manage_MyAuthority : MonoBehaviour {

    [SerializeField]
    private UILabel m_MyPos = null;
    [SerializeField]
    private UICheckboxExtern m_CbChangeInfo = null;
    [SerializeField]
    private UICheckboxExtern m_CbMemberCrol = null;
    [SerializeField]
    private UICheckboxExtern m_CbApplication = null;
    [SerializeField]
    private UICheckboxExtern m_CbBriefing = null;

	#region 初始化

    public void InitMyAuthority() 
    {
        this.m_MyPos.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
        // Each checkbox mirrors one power and is set directly from HasPower, not toggled.
        this.m_CbChangeInfo.CheckedInstantly = MyDanceGroupData.HasPower(AuthorityType.Auth_ChangeInfo);
        this.m_CbMemberCrol.CheckedInstantly = MyDanceGroupData.HasPower(AuthorityType.Auth_MemberControl);
        this.m_CbApplication.CheckedInstantly = MyDanceGroupData.HasPower(AuthorityType.Auth_Application);
        this.m_CbBriefing.CheckedInstantly = MyDanceGroupData.HasPower(AuthorityType.Auth_Briefing);
    }

	#endregion
	
	
	
	
}
