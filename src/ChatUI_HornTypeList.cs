/*
 * Fills the horn type grid with every configured horn type each time the list is opened. Awake
 * sets the grid offset and attaches the control and drag panel that each cell receives when it is
 * created.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatUI_HornTypeList : MonoBehaviour {

    [SerializeField]
    private ChatUI_HornTypeCtrl m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_TypeGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    void Awake()
    {
        m_TypeGrid.InitOffset(m_Shifting);
        m_TypeGrid.AttachData(m_Control);
        m_TypeGrid.AttachData(m_DragPanel);
    }

    /*
    * internal methods;
    */
    public void InitTypeList()
    {
        // Clears and refreshes the grid and resets the scroll position before adding data, so no
        // stale cells remain.
        m_TypeGrid.ClearData();
        m_TypeGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        List<ChatHornInfo> list = StaticData.EffectInfoMgr.GetAllChatHornInfo();

        for (int i = 0; i < list.Count; ++i)
        {
            m_TypeGrid.AddData(list[i]);
        }

        m_TypeGrid.RefreshGrid();
    }
}
