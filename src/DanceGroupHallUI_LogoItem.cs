/*
 * One cell in the logo picker grid. OnCellCreate makes the cell's parent the checkbox's radio
 * root, and routes button clicks to the create form's object, where OnChooseLogo reads m_LogoId
 * from this component. OnCellShow sets the sprite when the id changes, and checks the box only
 * when its id equals the form's current selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class DanceGroupHallUI_LogoItem : MonoBehaviour {
    [SerializeField]private UISprite m_LogoIcon;
    [SerializeField]private UICheckboxExtern  m_LogoCheckbox;
    [SerializeField]private UIButtonMessage m_LogoButton;
    [SerializeField]private UIDragPanelContents m_DragContent;
    private DanceGroupHallUI_Create m_Control;
    public  ushort m_LogoId;
    void SetLogoIcon(ushort id)
    {
        m_LogoIcon.spriteName = "tuan_" + id.ToString();
        m_LogoId = id;
    }
    private void OnCellCreate(List<object> attachData)
    {
        m_LogoCheckbox.radioButtonRoot = gameObject.transform.parent;
        // attachData holds the create form at index 0 and the drag panel at index 1, the order
        // LogoList.Awake attaches them in.
        m_Control = ((DanceGroupHallUI_Create)attachData[0]);
        m_LogoButton.target = m_Control.gameObject;
        UIDraggablePanel dragPanel = ((UIDraggablePanel)attachData[1]);
        m_DragContent.draggablePanel = dragPanel;
    }
    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }
    private void OnCellShow(object refreshData)
    {
        // The refresh data is a boxed ushort from the logo list, and an id of 0 leaves the cell
        // untouched.
        ushort logoid = (ushort)refreshData ;
        if (logoid != 0)
        {
            if ( logoid != m_LogoId)
            {
                SetLogoIcon(logoid);
            }
            if(logoid == m_Control.m_LogoId)
            {
                // The check state is written only when it differs from the wanted one.
                if (!m_LogoCheckbox.isChecked)
                {
                    m_LogoCheckbox.CheckedInstantly = true;
                }
            }
            else
            {
                if (m_LogoCheckbox.isChecked)
                {
                    m_LogoCheckbox.CheckedInstantly = false;
                }
            }
        }
    }
}
