/*
 * Builds the scrolling list of daily newcomer rewards from AllActivityData, reusing pooled
 * FresherRewardItem objects. InitItemList is a coroutine that fills one item per reward in order
 * and appends the all-sign reward when there is one. It then either scrolls the panel so the
 * current day lines up with m_Dock or resets the scroll. The pool uses an occupy counter:
 * recycling zeroes it, HideItem hides from it onward, and OccupyActItem reuses or instantiates.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public class FresherRewardItemList : MonoBehaviour
{
    #region 实例变量
    [SerializeField]
    private UIFresherRewardCtrl m_Control = null;
    [SerializeField]
    private UIDraggablePanel m_DragPanel = null;
    [SerializeField]
    private UISimpleGrid m_Grid = null;
    [SerializeField]
    private GameObject m_Preb = null;
    [SerializeField]
    private Transform m_Dock = null;

    List<FresherRewardItem> m_ItemList = new List<FresherRewardItem>();
    /// <summary>
    /// Items handed out since the last recycle; every item from this index on is hidden.
    /// </summary>
    int mOccupyCount = 0;
    #endregion
    #region 实例方法
    /// <summary>
    /// 初始化活动信息显示
    /// </summary>
    /// <param name="reposition"></param>
    /// <param name="needJump"></param>
    public IEnumerator InitItemList(bool reposition, bool needJump)
    {
        RecycleOccupyItem();
        HideItem();
        Vector3 temp = Vector3.zero;
        for (int i = 0; i < AllActivityData.m_FresherRewardDataInfo.GetFresherReward().Count; i++)
        {
            FresherRewardItem item = OccupyActItem();
            if (item != null)
            {
                
                IEnumerator itor = item.SetItem(AllActivityData.m_FresherRewardDataInfo.GetFresherReward()[i]);
                while (itor.MoveNext() == true)
                {
                    yield return null;
                }
                // The current day's world position is kept for the jump; if no reward matches,
                // temp stays at the world origin.
                if (AllActivityData.m_FresherRewardDataInfo.GetFresherReward()[i].m_nID == AllActivityData.m_FresherRewardDataInfo.m_CurrentDay)
                {
                    temp = item.transform.position; 
                }
            }
        }

        // 补签
        var info = AllActivityData.m_FresherRewardDataInfo.GetAllSignReward();
        if (info != null)
        {
            FresherRewardItem allSignItem = OccupyActItem();
            if (allSignItem != null)
            {
                IEnumerator itor = allSignItem.SetItem(info);
                while (itor.MoveNext() == true)
                {
                    yield return null;
                }

            }
        } 
        
        
        // Both points are converted into panel-local space and only the vertical gap is applied.
        // For example, an item at y −300 and a dock at y −100 give an offset of +200. needJump
        // takes priority over reposition when both are true.
        if (needJump)
        {
            Vector3 srcPos = m_DragPanel.transform.InverseTransformPoint(temp);
            Vector3 desPos = m_DragPanel.transform.InverseTransformPoint(m_Dock.position);
            Vector3 offset = new Vector3(0, desPos.y - srcPos.y, 0);

             m_DragPanel.DisableSpring();
             m_DragPanel.MoveRelative(offset, true);
             m_DragPanel.RestrictWithinBounds(true);
        }
        else if (reposition)
        {
            m_DragPanel.ResetPosition();
        }
    }

    public void RefreshActivityItemList()
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            // Each item gets its own coroutine on this component, so the items load side by side
            // instead of one after another as in InitItemList.
            StartCoroutine(m_ItemList[i].SetItem(AllActivityData.m_FresherRewardDataInfo.mFresherRewardInfo[i]));
        }
    }

    private void HideItem()
    {
        for (int i = mOccupyCount; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].gameObject.SetActive(false);
        }
    }

    private void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }

    private FresherRewardItem OccupyActItem()
    {
        FresherRewardItem item = null;
        if (mOccupyCount < m_ItemList.Count)
        {
            item = m_ItemList[mOccupyCount];
            item.gameObject.SetActive(true);
            ++mOccupyCount;
        }
        else
        { //创建一个空的奖励项
            // New instances copy the prefab transform, are kept out of scene saving and join the
            // grid. One lacking the component is destroyed and null is returned.
            GameObject itemObj = Instantiate(
                 m_Preb,
                 m_Preb.transform.position,
                 m_Preb.transform.rotation) as GameObject;
            if (itemObj != null)
            {
                itemObj.hideFlags = HideFlags.DontSave;
                item = itemObj.GetComponent<FresherRewardItem>();
                if (item != null)
                {
                    m_Grid.AddItemToGrid(itemObj);
                    m_ItemList.Add(item);
                    ++mOccupyCount;
                    GlobalFunc.SetFont(item.gameObject);

                }
                else
                {
                    Destroy(itemObj);
                }
            }
        }

        return item;
    }
    #endregion
}
