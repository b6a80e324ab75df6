/*
 * Keeps a pool of line rows. InitLineList resets the count of rows in use, hides the pooled rows,
 * then takes one row per server entry, reusing pooled rows in order or creating new ones from the
 * prefab, and finally resets the scroll panel. Rows are never destroyed, so the pool grows to the
 * largest list it has shown.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 切换分线界面,分线列表
/// </summary>
public class SwitchLineUI_LineList : MonoBehaviour
{
    //所属控制界面
    [SerializeField]
    private SwitchLineUI_Controle m_Control;

    //拖拽面板
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    //网格
    [SerializeField]
    private UISimpleGrid m_LineGrid;

    //预制
    [SerializeField]
    private GameObject m_Preb;

    //列表项
    private List<SwitchLineUI_LineItem> m_LineList = new List<SwitchLineUI_LineItem>();

    //已占用数量
    private int mOccupyCount;

    //初始化列表
    public void InitLineList()
    {
        RecycleOccupyLine();
        // The count was just set to 0, so this hides every pooled row, and the rows that are
        // needed are turned on again by OccupyLineItem.
        HideAllLineItem();
        for (int i = 0; i < SwitchLineData.GetGameServerList().Count; ++i)
        {
            SwitchLineUI_LineItem item = OccupyLineItem();
            if (item != null)
            {
                item.SetLineInfo(SwitchLineData.GetGameServerList()[i]);
            }
        }

        // Returns the scroll view to its start after the content changes.
        m_ParentPanel.ResetPosition();
    }

    /// <summary>
    /// 回收占用的行
    /// </summary>
    private void RecycleOccupyLine()
    {
        mOccupyCount = 0;
    }

    /// <summary>
    /// 隐藏未占用的
    /// </summary>
    private void HideAllLineItem()
    {
        for (int i = mOccupyCount; i < m_LineList.Count; i++)
        {
            m_LineList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 占用一个项目
    /// </summary>
    private SwitchLineUI_LineItem OccupyLineItem()
    {
        SwitchLineUI_LineItem item = null;
        // Pooled rows are reused in index order before any new row is created.
        if (mOccupyCount < m_LineList.Count)
        {
            item = m_LineList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            // A new row is added to the grid, wired to the control, pooled and given the font. If
            // the prefab has no row component, the object is destroyed and null is returned, so
            // that server entry gets no row.
            GameObject obj = (GameObject)Object.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation);
            if (obj != null)
            {
                obj.hideFlags = HideFlags.DontSaveInEditor;
                item = obj.GetComponent<SwitchLineUI_LineItem>();
                if (item != null)
                {
                    m_LineGrid.AddItemToGrid(obj);
                    item.m_EventReciv = m_Control;
                    m_LineList.Add(item);
                    mOccupyCount++;

                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    Object.Destroy(obj);
                }
            }
        }
        return item;
    }
}
