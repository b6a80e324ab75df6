/*
 * Fills the cloth-group grid from ClothGroupData.m_listClothGroup. Start attaches the controller
 * and then the drag panel, the order in which item cells read them in OnCellCreate.
 * InitClothGroupList clears and rebuilds the data and resets the scroll, while
 * RefreshClothGroupList only redraws the existing cells.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemBag_ClothGroupList : MonoBehaviour {

    [SerializeField] private ItemBag_ClothGroup m_Control = null;
    [SerializeField] private UIDraggablePanel m_DragPanel = null;
    [SerializeField] private UIDraggableGrid m_DragGrid = null;
    [SerializeField] private Vector3 m_Shifting = Vector3.zero;

    void Start()
    {
        m_DragGrid.InitOffset(m_Shifting);
        m_DragGrid.AttachData(m_Control);
        m_DragGrid.AttachData(m_DragPanel);
    }

    public void InitClothGroupList() 
    {
        // Clearing and then refreshing empties the visible cells before the panel resets its
        // position and the new data is added.
        m_DragGrid.ClearData();
        m_DragGrid.RefreshGrid();

        m_DragPanel.ResetPosition();

        List<ClothGroupInfo> clothGroup = ClothGroupData.m_listClothGroup;
        for (int i = 0; i < clothGroup.Count; i++) 
        {
            m_DragGrid.AddData(clothGroup[i]);
        }
        m_DragGrid.RefreshGrid();
    }

    public void RefreshClothGroupList() 
    {
        m_DragGrid.RefreshGrid();
    }
}
