/*
 * Fills the room type grid with every amusement scene each time the create panel opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmusementHall_TypeList : MonoBehaviour
{
	[SerializeField]
	AmusementHall_Create m_Control;
	[SerializeField]
	UIDraggablePanel m_DragPanel;
	[SerializeField]
	UIDraggableGrid m_TypeGrid;
	[SerializeField]
	Vector3 m_Shifting = Vector3.zero;

	// Use this for initialization
	void Awake ()
	{
		m_TypeGrid.InitOffset(m_Shifting);
		// Attach order matters, because each cell reads the drag panel at index 1.
		m_TypeGrid.AttachData(m_Control);
		m_TypeGrid.AttachData(m_DragPanel);
	}

	public void InitTypeList()
	{
		m_TypeGrid.ClearData();
		// The grid is refreshed empty and the scroll reset before the scenes are added and shown.
		m_TypeGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
		List<AmusementSceneData> sceneList = StaticData.AmusementMgr.GetAllAmusementSceneList();
		for (int i = 0; i < sceneList.Count; i++)
		{
			m_TypeGrid.AddData(sceneList[i]);
		}
		m_TypeGrid.RefreshGrid();
	}
}
