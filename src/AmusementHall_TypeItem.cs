/*
 * A scene choice cell in the room type grid; it shows the scene's icon and keeps the scene ID that
 * the create panel reads when the cell is clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmusementHall_TypeItem : MonoBehaviour
{
	[SerializeField]
	UISprite m_RoomIcon;
	[SerializeField]
	UIDragPanelContents m_DragContent;
	public byte m_SceneID;
	public AmusementSceneData m_SceneInfo;

	void SetRoomType(AmusementSceneData info)
	{
		m_RoomIcon.spriteName = info.m_IconName;
		m_SceneID = (byte)info.m_SceneID;
		m_SceneInfo = info;
	}

	void OnCellCreate(List<object> attachData)
	{
		// Index 1 is the drag panel, the second item that AmusementHall_TypeList attaches.
		UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
		m_DragContent.draggablePanel = dragPanel;
	}

	void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}

	void OnCellShow(object refreshData)
	{
		AmusementSceneData info = (AmusementSceneData)refreshData;
		if (info != null)
		{
			// Re-applies only when the scene object or its ID has changed.
			if (m_SceneInfo == null || m_SceneInfo != info || m_SceneID != (byte)info.m_SceneID)
			{
				SetRoomType(info);
			}
		}
	}
}
