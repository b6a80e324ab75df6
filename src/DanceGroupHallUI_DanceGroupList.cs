/*
 * Fills a draggable grid with the group records held in DanceGroupHallData. Start attaches the
 * control and then the drag panel, the order that each row cell reads them in. InitDanceGroupList
 * does a full rebuild and scrolls back to the top. AddDanceGroupList only replaces the grid data,
 * without refreshing or moving the panel, so that RefreshDanceGroupList can later redraw in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class DanceGroupHallUI_DanceGroupList : MonoBehaviour
{
    [SerializeField]
    private DanceGroupHallUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_DanceGroupGrid;
    [SerializeField]
    private Transform m_Dock;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    private Vector3 mScale = Vector3.zero;
    public bool mHasInit = false;
    void Start()
    {
        m_DanceGroupGrid.InitOffset(m_Shifting);
        m_DanceGroupGrid.AttachData(m_Control);
        m_DanceGroupGrid.AttachData(m_DragPanel);

        // Each axis gets 1 if the panel's scale on it is non-zero, or 0 otherwise.
        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0f) ? 0f : 1f;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0f) ? 0f : 1f;
    }
    public void InitDanceGroupList()
    {
        mHasInit = true;
        m_DanceGroupGrid.ClearData();
        // The refresh after clearing empties the visible cells before the scroll position is
        // reset.
        m_DanceGroupGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        List<DanceGroupInfo> infoList =  DanceGroupHallData.GetDanceGroupList();
        foreach (DanceGroupInfo info in infoList)
        {
            m_DanceGroupGrid.AddData(info);
        }
        m_DanceGroupGrid.RefreshGrid();
    }
    public void AddDanceGroupList()
    {
        m_DanceGroupGrid.ClearData();
        List<DanceGroupInfo> infoList =  DanceGroupHallData.GetDanceGroupList();
        foreach (DanceGroupInfo info in infoList)
        {
            m_DanceGroupGrid.AddData(info);
        }
    }
    public void RefreshDanceGroupList()
     {
         m_DanceGroupGrid.RefreshGrid();
     }
    public void CancelAllApply()
    {
        // Only the row components currently under this object are changed. Each one has its icon
        // hidden and the request flag cleared on its info.
        DanceGroupHallUI_DanceGroupItem[] danceGroupList =  gameObject.GetComponentsInChildren<DanceGroupHallUI_DanceGroupItem>();

        foreach (DanceGroupHallUI_DanceGroupItem item in danceGroupList)
        {
            item.SetApplyIcon(false);
            item.m_DanceGroupInfo.m_bHaveRequest = false;
        }
    }
}
