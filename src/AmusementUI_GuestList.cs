/*
 * Loads the guests from AmusementData into the draggable guest grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmusementUI_GuestList : MonoBehaviour
{
    //-----------------------------------------------------------------
    [SerializeField]
    private AmusementUI_Control m_Control;

    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_GuestGrid;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    //-----------------------------------------------------------------
    void Start()
    {
        // The control and drag panel are attached in this order because each guest cell reads them
        // back by index.
        m_GuestGrid.InitOffset(m_Shifting);
        m_GuestGrid.AttachData(m_Control);
        m_GuestGrid.AttachData(m_DragPanel);
    }
    //-----------------------------------------------------------------
    public void InitGuestList()
    {
        // Before refilling, the grid is emptied and redrawn and the panel is scrolled back, so a
        // shorter new list leaves no old rows behind. A second refresh then draws the guests.
        m_GuestGrid.ClearData();
        m_GuestGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        List<AmusementPlayer> GameList = AmusementData.m_GuestList;
        for (int i = 0; i < GameList.Count; i++)
        {
            m_GuestGrid.AddData(GameList[i]);
        }

        m_GuestGrid.RefreshGrid();
    }
}
