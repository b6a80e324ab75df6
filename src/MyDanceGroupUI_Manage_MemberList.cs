/*
 * Fills the management member grid from MyDanceGroupData.m_DanceGroupMemberList. Awake registers
 * the click control and then the drag panel as attach data, and each row reads them by index 0 and
 * 1 in OnCellCreate. InitMemberList rebuilds the whole list each time it is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_Manage_MemberList : MonoBehaviour {

    [SerializeField]
    private MyDanceGroupUI_Manage_MemberControl m_Control = null;
    [SerializeField]
    private UIDraggablePanel m_DragPanel = null;
    [SerializeField]
    private UIDraggableGrid m_MemberGrid = null;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    void Awake() {
        this.m_MemberGrid.InitOffset(this.m_Shifting);
        this.m_MemberGrid.AttachData(this.m_Control);
        this.m_MemberGrid.AttachData(this.m_DragPanel);
    }
    #region 设置成员列表

    public void InitMemberList() 
    {
        // Clearing and refreshing before adding removes old rows and scrolls back to the top, even
        // when the member list is empty.
        this.m_MemberGrid.ClearData();
        this.m_MemberGrid.RefreshGrid();
        this.m_DragPanel.ResetPosition();
        List<DanceGroupMember> tDanceGroupMemberList = MyDanceGroupData.m_DanceGroupMemberList;
        foreach (DanceGroupMember iMemberInfo in tDanceGroupMemberList) 
        {
            this.m_MemberGrid.AddData(iMemberInfo);
        }
        // A second refresh lays out the rows that were just added. The rows keep the order of the
        // member list.
        this.m_MemberGrid.RefreshGrid();
    }

    #endregion
	
	
	
}
