/*
 * At Start, sets up the shop grid with an offset and attaches the controller and then the drag
 * panel as cell data, matching the index order that MyDanceGroupUI_ShopItem.OnCellCreate casts.
 * InitGirdList clears the grid data, rebuilds the grid and scrolls the panel back.
 */
using UnityEngine;

public class MyDanceGroupUI_ShopItemList : MonoBehaviour {

    [SerializeField]
    private MyDanceGroupUI_Shop m_control;
    [SerializeField]
    private UIDraggablePanel m_dragPanel;
    [SerializeField]
    private UIDraggableGrid m_dragGrid;
    [SerializeField]
    private Vector3 m_shifting = Vector3.zero;

    void Start()
    {
        m_dragGrid.InitOffset(m_shifting);
        m_dragGrid.AttachData(m_control);
        m_dragGrid.AttachData(m_dragPanel);
    }

    public void InitGirdList()
    {
        m_dragGrid.ClearData();
        m_dragGrid.RefreshGrid();
        m_dragPanel.ResetPosition(); 
    }
}
