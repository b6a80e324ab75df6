/*
 * A cell of a draggable grid showing one studio action group's icon and a two-digit number. The
 * grid passes its attached data to OnCellCreate, which takes the first entry as the interior
 * controller. OnCellShow receives the item to display. A click reports the group's ID to that
 * controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class StudioUI_ActionItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_IconSprite;
    [SerializeField]
    private UILabel m_ActionID;

    private StudioActionItem m_StudioActionInfo;

    private StudioUI_InteriorCtrl m_StudioUIInteriorCtrl;

    /// <summary>
    /// 动作按钮事件
    /// </summary>
    private void OnActionClickEvent()
    {
        m_StudioUIInteriorCtrl.OnSelectGroup((int)m_StudioActionInfo.StudioGroupActionInfo.m_ID);
    }

    #region UIDraggableGrid的函数
    private void OnCellCreate(List<object> attachData)
    {
        // 一般都是指父控件
        m_StudioUIInteriorCtrl = attachData[0] as StudioUI_InteriorCtrl;
    }
    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }
    private void OnCellShow(object refreshData)
    {
        StudioActionItem itemInfo = refreshData as StudioActionItem;
        // Skips redrawing when the cell already shows this same item.
        if (itemInfo != null && m_StudioActionInfo != itemInfo)
        {
            InitUnit(itemInfo);
        }
    }
    #endregion

    //初始化条目
    private void InitUnit(StudioActionItem si)
    {
        m_IconSprite.spriteName = si.StudioGroupActionInfo.m_Icon;
        m_IconSprite.MakePixelPerfect();

        m_StudioActionInfo = si;

        // D2 pads to two digits: 3 becomes "03".
        m_ActionID.text = si.ID.ToString("D2");
    }
}
