/*
 * One cell of the position list. The grid calls OnCellCreate to point the cell's button at the
 * change-position dialog and its drag content at the shared panel. It calls OnCellAdd to apply the
 * font, and OnCellShow with a position number to show that position's title.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyDanceGroupUI_ChangePosItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_PosTitle = null;
	[SerializeField]
	private UIButtonMessage m_Button = null;
	[SerializeField]
	private UIDragPanelContents m_DragContent = null;
	private MyDanceGroupUI_ChangePos m_Control = null;
	public byte m_Position = 0;
	public string m_Title = string.Empty;
	
	private void SetPositionTitle(byte pos, string title)
	{
		m_PosTitle.text = title;
		m_Position = pos;
		m_Title = title;
	}
	
	private void OnCellCreate(System.Collections.Generic.List<object> attachData)
	{
		// Indices follow the AttachData order in the list: 0 is the dialog, 1 the drag panel.
		m_Control = (MyDanceGroupUI_ChangePos)attachData[0];
		m_Button.target = m_Control.gameObject;
		
		UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
		m_DragContent.draggablePanel = dragPanel;
	}
	
	private void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}
	
	private void OnCellShow(object refreshData)
	{
		// The list adds boxed ints, so the value must be unboxed as int before it is narrowed to
		// byte.
		int pos = (int)refreshData;
		string title = MyDanceGroupData.GetPositionTitle((byte)pos);
		// Labels are rewritten only when the position or its title differs from what the cell
		// already shows.
		if (m_Position != pos || m_Title.CompareTo(title) != 0)
		{
			SetPositionTitle((byte)pos, title);
		}
	}
}
