/*
 * One cell of the badge list. OnCellCreate wires the cell to the picker and panel from the
 * attached data. OnCellShow sets the badge sprite and checks the box only when the cell shows the
 * picker's m_NewLogoId.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_ChangeLogoItem : MonoBehaviour
{
    [SerializeField]
    UISprite m_LogoIcon;
    [SerializeField]
    UICheckboxExtern m_Checkbox;
    [SerializeField]
    UIButtonMessage m_Button;
    [SerializeField]
    UIDragPanelContents m_DragContent;
    MyDanceGroupUI_ChangeLogo m_Control;
    public ushort m_LogoId;

    /// <summary>
    /// The sprite name is the prefix plus the ID, so ID 12 gives "tuan_12".
    /// </summary>
    private void SetLogoIcon(ushort id)
    {
        m_LogoIcon.spriteName = "tuan_" + id.ToString();
        m_LogoId = id;
    }

    private void OnCellCreate(List<object> attachData)
    {
        // for radio selection
        m_Checkbox.radioButtonRoot = gameObject.transform.parent;

        m_Control = (MyDanceGroupUI_ChangeLogo)attachData[0];
        m_Button.target = m_Control.gameObject;

        UIDraggablePanel dPanel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = dPanel;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        ushort id = (ushort)refreshData;
        
        if (m_LogoId != id)
        {
            SetLogoIcon(id);
        }

        // The check box is written only when its current state differs from the wanted one.
        if (id == m_Control.m_NewLogoId)
        {
            if (!m_Checkbox.isChecked)
            {
                m_Checkbox.CheckedInstantly = true;
            }
        }
        else
        {
            if (m_Checkbox.isChecked)
            {
                m_Checkbox.CheckedInstantly = false;
            }
        }
    }
}
