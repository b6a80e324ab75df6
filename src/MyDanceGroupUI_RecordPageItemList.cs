/*
 * Keeps a reusable pool of day page buttons for the record screen. InitList hides the whole pool
 * and then occupies one item for each page type, naming each one. OccupyItem reuses pooled items
 * in list order and instantiates the prefab when the pool runs out. mOccupyCount is the number of
 * items handed out since the last HideAllItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_RecordPageItemList : MonoBehaviour
{

    [SerializeField]
    private MyDanceGroupUI_Record m_Control = null;
    /// <summary>
    /// 记录页码拖动面板
    /// </summary>
    [SerializeField]
    private UIDraggablePanel m_DragPanel = null;
    /// <summary>
    /// 记录页码拖动面板的UI simple Grid
    /// </summary>
    [SerializeField]
    private UISimpleGrid m_DragGrid = null;
    /// <summary>
    /// 记录页码预制件
    /// </summary>
    [SerializeField]
    private GameObject m_Prefab = null;

    /// <summary>
    /// Pool of created items. Entries stay in it while hidden and are reused by index.
    /// </summary>
    private List<MyDanceGroupUI_RecordPageItem> m_itemList = new List<MyDanceGroupUI_RecordPageItem>();
    /// <summary>
    /// Items handed out since the last HideAllItem, and also the index of the next pooled item to
    /// reuse.
    /// </summary>
    private int mOccupyCount = 0;
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitList()
    {
        this.HideAllItem();
        // Takes one item for every enum value from RecordPageType_Tod up to, but not including,
        // the numeric value 4.
        for (RecordPageType temp = RecordPageType.RecordPageType_Tod; (int)temp < 4; temp++)
        {
            MyDanceGroupUI_RecordPageItem iItem = this.OccupyItem();
            if (iItem != null)
            {
                iItem.SetName(temp);
            }
        }
        this.m_DragPanel.ResetPosition();
    }

    #region Grid常用逻辑

    /// <summary>
    /// 隐藏所有UI
    /// </summary>
    private void HideAllItem()
    {
        // Hides items instead of destroying them and resets the count, so the next InitList reuses
        // them.
        for (int i = 0; i < this.m_itemList.Count; i++)
        {
            this.m_itemList[i].gameObject.SetActive(false);
        }
        this.mOccupyCount = 0;
    }

    /// <summary>
    /// 占用一个项
    /// </summary>
    /// <returns>占用到的项UI</returns>
    private MyDanceGroupUI_RecordPageItem OccupyItem()
    {
        MyDanceGroupUI_RecordPageItem iItem = null;
        // Reuses the next pooled slot when one exists past the occupied count.
        if (this.m_itemList.Count > this.mOccupyCount)
        {
            iItem = this.m_itemList[this.mOccupyCount];
            if (iItem != null)
            {
                iItem.gameObject.SetActive(true);
                ++this.mOccupyCount;
            }
            else
            {
                // A pooled entry that has become null, such as a destroyed object, is dropped from
                // the list, and a fresh instance is created below.
                this.m_itemList.RemoveAt(this.mOccupyCount);
                Debug.LogWarning("Occupy MyDanceGroupUI_RecordPageItem failed." +
                    "MyDanceGroupUI_RecordPageItem can not be null.");
            }
        }

        if (iItem == null)
        {
            GameObject tItem = (GameObject)Instantiate(this.m_Prefab);
            if (tItem != null)
            {
                // DontSave keeps the spawned item from being saved with the scene.
                tItem.hideFlags = HideFlags.DontSave;
                iItem = tItem.GetComponent<MyDanceGroupUI_RecordPageItem>();
                if (iItem != null)
                {
                    // Wires a new item once, when it is created: it goes into the grid, scrolls
                    // with the panel, sends clicks to the record screen and gets the shared font.
                    this.m_DragGrid.AddItemToGrid(tItem);
                    iItem.SetDragPanel(this.m_DragPanel);
                    iItem.SetButtonMessage(this.m_Control);
                    GlobalFunc.SetFont(iItem.gameObject);
                    this.m_itemList.Add(iItem);
                    ++this.mOccupyCount;
                }
                else
                {
                    // A prefab instance without the page item component is destroyed, and
                    // OccupyItem returns null, which InitList skips.
                    Destroy(tItem);
                }
            }
        }

        return iItem;
    }

    #endregion
}
