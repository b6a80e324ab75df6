/*
 * Fills the crystal trade grid from LanternData.m_CrystalTradeList. Awake attaches the controller
 * and then the drag panel, so each cell's OnCellCreate finds the panel at index 1. InitTypeList
 * clears, repopulates and redraws the grid, resetting the scroll position both before and after
 * filling.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanternCrystal_TradeList : MonoBehaviour {

    [SerializeField] private LanternCrystalUI_Control m_Control = null;
    [SerializeField] private UIDraggablePanel m_DragPanel = null;
    [SerializeField] private UIDraggableGrid m_TradeGrid = null;
    [SerializeField] private Vector3 m_Shifting = Vector3.zero;

    void Awake()
    {
        m_TradeGrid.InitOffset(m_Shifting);
        m_TradeGrid.AttachData(m_Control);
        m_TradeGrid.AttachData(m_DragPanel);
    }

    public void InitTypeList()
    {
        m_TradeGrid.ClearData();
        m_TradeGrid.RefreshGrid();

        m_DragPanel.ResetPosition();

        List<LanternCrystalTradeInfo> tradeList = LanternData.m_CrystalTradeList;
        for (int i = 0; i < tradeList.Count; i++)
        {
            m_TradeGrid.AddData(tradeList[i]);
        }
        m_TradeGrid.RefreshGrid();

        m_DragPanel.ResetPosition();
    }

    /// <summary>
    /// Deactivates only this list object, not the whole window.
    /// </summary>
    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
