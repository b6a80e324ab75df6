/*
 * Shows one day's dance group records in a draggable grid. Start registers the record screen and
 * the drag panel as attach data for the rows. InitRecordList replaces the whole list and scrolls
 * back to the top, while AddNewRecord appends a single row and keeps the existing ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_RecordList : MonoBehaviour
{

    [SerializeField]
    private MyDanceGroupUI_Record m_control = null;
    [SerializeField]
    private UIDraggableGrid m_recordGrid = null;
    [SerializeField]
    private UIDraggablePanel m_dragPanel = null;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    void Start()
    {
        this.m_recordGrid.InitOffset(this.m_Shifting);
        this.m_recordGrid.AttachData(this.m_control);
        this.m_recordGrid.AttachData(this.m_dragPanel);
    }

    #region InitRecordList

    /// <summary>
    /// 初始化舞团事件数据列表
    /// </summary>
    /// <param name="itemList">记录列表</param>
    public void InitRecordList(Dictionary<uint, DanceGroupRecordInfo> itemList)
    {
        // Clears and lays out the grid before filling, so the previous day's rows disappear and
        // the scroll position resets.
        this.m_recordGrid.ClearData();
        this.m_recordGrid.RefreshGrid();
        this.m_dragPanel.ResetPosition();
        // Null entries are skipped. Rows follow the dictionary's enumeration order, and the code
        // does not sort them by key.
        foreach (uint recordIndex in itemList.Keys)
        {
            DanceGroupRecordInfo tInfo = itemList[recordIndex];
            if (tInfo != null)
            {
                this.m_recordGrid.AddData(tInfo);
            }
        }
        this.m_recordGrid.RefreshGrid();
    }

    /// <summary>
    /// Appends without clearing or resetting the scroll position, then lays the grid out again.
    /// </summary>
    public void AddNewRecord(DanceGroupRecordInfo recordInfo)
    {
        this.m_recordGrid.AddData(recordInfo);
        this.m_recordGrid.RefreshGrid();
    }
    #endregion
}
