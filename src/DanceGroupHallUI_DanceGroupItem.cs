/*
 * One row of the scrolling group list, driven by grid cell callbacks. OnCellCreate receives the
 * hall control and the drag panel that the list attached, and OnCellAdd applies the font.
 * OnCellShow redraws the row only when the bound info object or its request flag has changed.
 * Drawing a row ten places before the next request index asks the control for the next batch,
 * which pages the list in as it scrolls.
 */
using UnityEngine;
using System.Collections.Generic;

public class DanceGroupHallUI_DanceGroupItem : MonoBehaviour {
    [SerializeField]private UILabel m_DanceGroupId;
    [SerializeField]private UILabel m_DanceGroupLev;
    [SerializeField]private UILabel m_DanceGroupName;
    [SerializeField]private UILabel m_LeaderName;
    [SerializeField]private UILabel m_MemberCount;
    [SerializeField]private UILabel m_Honour;
    [SerializeField]private UISprite m_ApplyingIcon;
    [SerializeField]private UIButtonMessage m_DanceGroupButton;
    [SerializeField]private UIDragPanelContents m_DragContent;
    private DanceGroupHallUI_Control m_Control;
    public DanceGroupInfo m_DanceGroupInfo;
    private bool m_HasApply;
    /// <summary>
    /// The stored flag is kept even when the icon is forced hidden, so OnCellShow can still compare
    /// against it. The icon shows only for players without a group.
    /// </summary>
    public void SetApplyIcon(bool hasApply)
    {
        m_HasApply = hasApply;
        if(MyDanceGroupData.m_HasDanceGroup)
        {
            m_ApplyingIcon.gameObject.SetActive(false);
        }
        else
        {
             m_ApplyingIcon.gameObject.SetActive(hasApply);
        }
    }
    private void SetDanceGroupInfo(DanceGroupInfo info)
    {
        
        m_DanceGroupId.text = info.m_nGroupID.ToString();
        m_DanceGroupLev.text = "Lv" + info.m_nGroupLevel.ToString();
        m_LeaderName.text = info.m_strLeaderRoleName;
        ushort nVIPLevel = 0;
        if (info.m_bLeaderIsVIP)
        {
            nVIPLevel = info.m_nLeaderVIPLevel;
        }
        m_LeaderName.color = VIPData.GetVIPNameColor(nVIPLevel);
        m_MemberCount.text = info.m_nMemberCount.ToString() + "/" + info.m_nMaxMemberCount.ToString();
        m_Honour.text = info.m_nHonor.ToString();
        m_DanceGroupName.text = info.m_strGroupName;
        SetApplyIcon(info.m_bHaveRequest);
        m_DanceGroupInfo = info;
        // This is the paging trigger. With m_RequestIndex at 30 and m_MaxCount larger, drawing the
        // row whose index is 20 requests the groups starting at 30. Nothing is requested once
        // m_RequestIndex equals m_MaxCount.
        if (info.m_index == DanceGroupHallData.m_RequestIndex-10 && DanceGroupHallData.m_RequestIndex != DanceGroupHallData.m_MaxCount)
        {
            m_Control.RequestGetGroupList(DanceGroupHallData.m_RequestIndex);
        }
    }
    private void OnCellCreate(List<object> attachData)
    {
        // attachData order comes from DanceGroupList.Start: the control is at 0 and the drag panel
        // is at 1. Row button clicks are routed to the control's object.
        m_Control = ((DanceGroupHallUI_Control)attachData[0]);
        m_DanceGroupButton.target = m_Control.gameObject;
        UIDraggablePanel dragPanel = ((UIDraggablePanel)attachData[1]);
        m_DragContent.draggablePanel = dragPanel;
    }
    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }
    private void OnCellShow(object refreshData)
    {
        
        DanceGroupInfo danceGroupInfo = (DanceGroupInfo)refreshData;
        if (danceGroupInfo != null)
        {
            // This is a reference comparison, so a new info object for the same group still causes
            // a redraw.
            if (m_DanceGroupInfo != danceGroupInfo || m_HasApply != danceGroupInfo.m_bHaveRequest)
            {
                SetDanceGroupInfo(danceGroupInfo);
            }
        }  
    }
}
