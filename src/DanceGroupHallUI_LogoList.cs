/*
 * Sets up the logo picker grid. Awake attaches the create form and then the drag panel, the order
 * each logo cell reads them in. InitLogoList clears the grid, resets the scroll and adds the logo
 * ids 1 through 5 as ushort data.
 */
using UnityEngine;

public class DanceGroupHallUI_LogoList : MonoBehaviour {
    [SerializeField]private DanceGroupHallUI_Create m_Control;
    [SerializeField]private UIDraggablePanel m_DragPanel;
    [SerializeField]private UIDraggableGrid m_LogoGrid;
    [SerializeField]private Vector3 m_Shifting = Vector3.zero;
    private Vector3 mScale = Vector3.zero;
    void Awake()
    {
        m_LogoGrid.InitOffset(m_Shifting);
        m_LogoGrid.AttachData(m_Control);
        m_LogoGrid.AttachData(m_DragPanel);

        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0f) ? 0f : 1f;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0f) ? 0f : 1f;
    }
    public void InitLogoList()
    {
        m_LogoGrid.ClearData();
        m_LogoGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        // Ids start at 1, which matches the create form's default m_LogoId and the "tuan_" sprite
        // names.
        ushort length = 5;
        for (ushort i = 1; i <= length; ++i)
        {
            m_LogoGrid.AddData(i);
        }
        m_LogoGrid.RefreshGrid();
    }
}
