/********************************************************
    FileName: MyDanceGroupUI_RecordItem.cs
    Description: 舞团消息记录Item
********************************************************/
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the record list, showing the record's m_strContent text.
/// </summary>
public class MyDanceGroupUI_RecordItem : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Record m_control = null;

    [SerializeField]
    private UIDragPanelContents m_DragContent = null;

    [SerializeField]
    private UILabel m_des = null;

    #region Cell

    void OnCellCreate(List<object> attachData)
    {
        // Index 0 is the record screen and index 1 the drag panel, matching the attach order in
        // MyDanceGroupUI_RecordList.Start.
        this.m_control = (MyDanceGroupUI_Record)attachData[0];
        UIDraggablePanel tDragPanel = (UIDraggablePanel)attachData[1];
        this.m_DragContent.draggablePanel = tDragPanel;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnCellShow(object refreshData)
    {
        DanceGroupRecordInfo recordInfo = (DanceGroupRecordInfo)refreshData;
        // A null entry keeps whatever text the row showed before.
        if (recordInfo == null)
        {
            return;
        }

        this.SetInfo(recordInfo);
    }
    #endregion

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="info">事件记录信息</param>
    public void SetInfo(DanceGroupRecordInfo info)
    {
        this.m_des.text = info.m_strContent;
    }
}
