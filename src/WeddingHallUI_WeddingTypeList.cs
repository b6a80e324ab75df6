/*
 * Fills the draggable grid of wedding room types. Start gives the grid its offset and attaches the
 * create panel and drag panel as data for its cells. InitRoomTypeList clears the grid, resets the
 * scroll position, adds every type from StaticData.WeddingRoomMgr and redraws.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeddingHallUI_WeddingTypeList : MonoBehaviour
{
    [SerializeField]
    private WeddingHallUI_Create m_Control;
    [SerializeField]
    private UIDraggablePanel    m_DragPanel;
    [SerializeField]
    private UIDraggableGrid     m_TypeGrid;
    [SerializeField]
    private Vector3             m_Shifting      = Vector3.zero;

    private Vector3 mScale = Vector3.zero;

    void Start()
    {
        m_TypeGrid.InitOffset(m_Shifting);
        m_TypeGrid.AttachData(m_Control);
        m_TypeGrid.AttachData(m_DragPanel);
        // Each axis of mScale is 1 where the panel's scale is not about zero and 0 where it is.
        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0.0f) ? 0.0f : 1.0f;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0.0f) ? 0.0f : 1.0f;
    }

    public void InitRoomTypeList()
    {
        m_TypeGrid.ClearData();
        // The emptied grid is redrawn before the scroll position is reset and new data added.
        m_TypeGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        List<WeddingRoomSceneInfo> listTypeInfo = StaticData.WeddingRoomMgr.GetAllWeddingRoomType();
        for (int i = 0; i < listTypeInfo.Count; i++)
        {
            m_TypeGrid.AddData(listTypeInfo[i]);
        }
        m_TypeGrid.RefreshGrid();
    }
}
