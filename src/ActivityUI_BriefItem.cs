/*
 * One cell of the brief announcement list. It takes ActivityControl from its attached data, points
 * its button at it, and shows an announcement title.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ActivityUI_BriefItem : MonoBehaviour {
    [SerializeField] private UILabel m_Brief;
    [SerializeField] private UIButtonMessage m_Button;

    private ActivityControl m_Control;
    public CAnnounceInfo m_Info;

    private void SetBrief(CAnnounceInfo info) {
        m_Brief.text = info.m_strAnnounceTitle;
        m_Info = info;
    }

    private void OnCellCreate(List<object> attachData) {
        // Relies on ActivityUI_BriefList attaching the control before the drag panel, so that
        // index 0 holds the control.
        m_Control = (ActivityControl)attachData[0];
        m_Button.target = m_Control.gameObject;
    }

    private void OnCellAdd() {
        GlobalFunc.SetFont(this.gameObject);
    }

    private void OnCellShow(object refreshData) {
        CAnnounceInfo newInfo = (CAnnounceInfo)refreshData;
        // The cell is redrawn only when the title changes; a new announcement with the same title
        // keeps the earlier m_Info.
        if (!m_Brief.text.Equals(newInfo.m_strAnnounceTitle)) {
            SetBrief(newInfo);
        }
    }    
}
