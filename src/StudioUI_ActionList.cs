/*
 * Fills a draggable grid with the studio action groups for a theme. Start sets the grid offset and
 * attaches the interior controller and then the panel as grid data, the controller first as the
 * action cells expect. InitActionList clears the grid, resets the scroll position and adds one
 * item per group.
 */
using UnityEngine;

public class StudioUI_ActionList : MonoBehaviour
{
    [SerializeField]
    private StudioUI_InteriorCtrl m_StudioUIInteriorCtrl;

    // 动作的网格组
    [SerializeField]
    private UIDraggableGrid m_ItemGrid;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;


    //------------------------------ 代理函数 -------------------------------

    private void Start()
    {
        m_ItemGrid.InitOffset(m_Shifting);
        m_ItemGrid.AttachData(m_StudioUIInteriorCtrl);
        m_ItemGrid.AttachData(m_DraggablePanel);
    }

    /// <summary>
    /// 初始化动作列表
    /// </summary>
    public void InitActionList(StudioType type)
    {
        System.Collections.Generic.List<CStudioGroupActionInfo> curGroupList = null;

        curGroupList = StaticData.StudioInfoMgr.GetThemeGroupActionList(type);

        // Clearing and refreshing before adding keeps items from a previous theme out of the list.
        m_ItemGrid.ClearData();
        m_ItemGrid.RefreshGrid();
        m_DraggablePanel.ResetPosition();

        for (int i = 0; i < curGroupList.Count; i++)
        {
            StudioActionItem hi = new StudioActionItem();
            // Numbers start at 1, so the first group is shown as "01".
            hi.ID = i + 1;
            hi.StudioGroupActionInfo = curGroupList[i];
            m_ItemGrid.AddData(hi);
        }
    }
}

/// <summary>
/// 工作室动作条目
/// </summary>
public class StudioActionItem
{
    public int ID;
    public CStudioGroupActionInfo StudioGroupActionInfo;
}
