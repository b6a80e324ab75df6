/*
 * One entry in the draggable list of wedding room types. On creation it takes the drag panel from
 * the grid's attached data, and on show it takes the icon, type and info of the
 * WeddingRoomSceneInfo it is given, which the create panel later reads on click.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeddingHallUI_WeddingTypeItem : MonoBehaviour
{
    [SerializeField]
    private UISprite    m_RoomIcon;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

    public byte     m_RoomType;
    public WeddingRoomSceneInfo     m_RoomInfo;

    private void SetRoomType(WeddingRoomSceneInfo info)
    {
        m_RoomIcon.spriteName = info.m_strWeddingIcon;
        m_RoomType = info.m_nWeddingType;
        m_RoomInfo = info;
    }

    void OnCellCreate(List<object> attachData)
    {
        // Reads index 1 as the drag panel; WeddingHallUI_WeddingTypeList attaches the create panel
        // first and the drag panel second.
        UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = panel;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnCellShow(object refreshData)
    {
        WeddingRoomSceneInfo data = (WeddingRoomSceneInfo)refreshData;
        if (null != data)
        {
            // Reassigns only when a different info object, or the same one with a changed type, is
            // shown.
            if (null == m_RoomInfo || m_RoomInfo != data || m_RoomType != data.m_nWeddingType)
            {
                SetRoomType(data);
            }
        }
    }
}
