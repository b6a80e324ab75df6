/*
 * Shows one selectable horn type in the type list grid. The grid calls OnCellCreate once with the
 * attached control and drag panel. It calls OnCellShow with a ChatHornInfo each time the cell
 * displays data. OnCellShow loads the item icon in a coroutine and syncs the radio checkbox with
 * the control's current type, and checking the box sends the item's type back to the control.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChatUI_HornTypeItem : MonoBehaviour {

    [SerializeField]
    private GlobUI_GoodsItem m_ItemIcon;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

    private ChatUI_HornTypeCtrl m_Control;
    /*
     * record the horn info data;
     */
    public ChatHornInfo m_HornInfo = null;

    /*
    * internal methods;
    */
    IEnumerator SetHornTypeItem(ChatHornInfo info)
    {
        // The icon loader is stepped by hand, yielding one frame per step, and m_HornInfo is
        // assigned only after loading ends; an info with no item ID (0 or less) skips the icon and
        // is recorded at once.
        IEnumerator itor = null;

        if (info.m_HornItemID > 0)
        {
            itor = m_ItemIcon.InitGlobItem(info.m_HornItemID);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        m_HornInfo = info;
    }

    /*
     * call back methods;
     */

    void OnCellCreate(List<object> attachData)
    {
        // Order matches the AttachData calls in ChatUI_HornTypeList.Awake: the control first, then
        // the drag panel.
        m_Control = (ChatUI_HornTypeCtrl)attachData[0];
        UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];

        m_DragContent.draggablePanel = dragPanel;
        m_CheckBox.radioButtonRoot = dragPanel.transform;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellShow(object refreshData)
    {
        ChatHornInfo info = (ChatHornInfo)refreshData;

        if (info != null)
        {
            // When a different info arrives, any load still running for the old one is stopped by
            // name, matching how it was started, and m_HornInfo is cleared so clicks are ignored
            // until the new load ends.
            if (m_HornInfo == null || m_HornInfo != info)
            {
                StopCoroutine("SetHornTypeItem");
                m_HornInfo = null;
                StartCoroutine("SetHornTypeItem", info);
            }

            if (info.m_HornType == m_Control.CurrentType)
            {
                m_CheckBox.CheckedInstantly = true;
            }
            else
            {
                if (m_CheckBox.isChecked)
                {
                    // The radio root is detached for the assignment so this box alone is cleared,
                    // then reattached.
                    Transform t = m_CheckBox.radioButtonRoot;
                    m_CheckBox.radioButtonRoot = null;
                    m_CheckBox.CheckedInstantly = false;
                    m_CheckBox.radioButtonRoot = t;
                }
            }
        }
    }

    void OnCheckHornType(bool isCheck)
    {
        // Only a check that actually changes the current type is forwarded.
        if (isCheck && m_Control != null && m_HornInfo != null && m_HornInfo.m_HornType != m_Control.CurrentType)
        {
            m_Control.SetCurrentType(m_HornInfo.m_HornType);
        }
    }
}
