/*
 * Fills the member tab's grid from MyDanceGroupData.m_DanceGroupMemberList. Awake attaches the
 * MyDanceGroupUI_Member control at index 0 and the drag panel at index 1, which is the order the
 * rows read them in.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_MemberList : MonoBehaviour {

    [SerializeField]
    private MyDanceGroupUI_Member m_Control = null;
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
        // Clears the grid, lays it out and resets the scroll position before refilling, so an
        // empty member list leaves an empty grid at the top.
        this.m_MemberGrid.ClearData();
        this.m_MemberGrid.RefreshGrid();
        this.m_DragPanel.ResetPosition();
        List<DanceGroupMember> tDanceGroupMemberList = MyDanceGroupData.m_DanceGroupMemberList;
        foreach (DanceGroupMember iMemberInfo in tDanceGroupMemberList) 
        {
            this.m_MemberGrid.AddData(iMemberInfo);
        }
        // Lays out the refilled grid once, after all the members have been added.
        this.m_MemberGrid.RefreshGrid();
    }

    #endregion
	
	
	
}
