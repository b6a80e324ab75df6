/*
 * Auto-scrolling list of hot announcement titles. Every three seconds it springs the panel down
 * one cell, and it wraps to the first cell by rebuilding the list. Clicking a brief stops the
 * movement through StopMoveBrief.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityUI_BriefList : MonoBehaviour {
    [SerializeField] private ActivityControl m_Control;
    [SerializeField] private UIDraggablePanel m_DragPanel;
    [SerializeField] private UIDraggableGrid m_BriGrid;
    [SerializeField] private Vector3 m_Shifting = Vector3.zero;
    private int m_index;
    private float m_ChangeTime;
    private bool m_StopMove;
    private List<CAnnounceInfo> m_HotBriefList = new List<CAnnounceInfo>();

    private void Start() {
        m_BriGrid.InitOffset(m_Shifting);
        m_BriGrid.AttachData(m_Control);
        m_BriGrid.AttachData(m_DragPanel);
    }

    private void Update() {
        if (m_HotBriefList.Count > 1 && !m_StopMove) {
            m_ChangeTime += Time.deltaTime;
            // The int cast is 3 once the timer reaches 3.0 and stays so below 4, so each step
            // comes about three seconds after the last reset.
            if (m_ChangeTime != 0 && (int)m_ChangeTime == 3) {
                m_ChangeTime = 0;
                if (m_index < m_HotBriefList.Count - 1) {
                    m_index += 1;
                } else {
                    m_index = 0;
                }
                MoveBrief();
            }
        }
    }

    private void MoveBrief() {
        // Wrapping to index 0 rebuilds the list and resets the panel instead of springing back.
        if (m_index == 0) {
            InitBriefList();
        } else {
            // For example, with cells 40 high, index 2 springs the panel to y 80.
            Vector3 target = new Vector3(0, m_BriGrid.CellHeight * m_index, 0);
            SpringPanel.Begin(m_DragPanel.gameObject, target, 10);
        }
    }

    public void InitBriefList() {
        // The grid is emptied and redrawn before refilling, so no old cells remain.
        m_BriGrid.ClearData();
        m_BriGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        m_HotBriefList = AnnouncementData.ListHotAnnounce;
        foreach (CAnnounceInfo info in m_HotBriefList) {
            m_BriGrid.AddData(info);
        }
        m_BriGrid.RefreshGrid();
    }

    public void StartMoveBrief() {
        m_StopMove = false;
    }

    public void StopMoveBrief() {
        m_StopMove = true;
        // Clearing the timer makes a later StartMoveBrief wait a full three seconds before the
        // next step.
        m_ChangeTime = 0;
    }
}
