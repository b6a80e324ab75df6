/*
 * Builds the friend chooser from friends online on the player's current line, reusing row objects
 * from a pool. InitFriendList resets the pool count, hides every pooled row, then takes one row
 * per matching friend with OccupyFriendItem, which reactivates a pooled row or instantiates a new
 * one once the pool is exhausted. Rows added to m_FriendItemList are never destroyed here, so the
 * pool only grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanternProp_FriendList : MonoBehaviour
{
    [SerializeField]
    private LanternPropUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private GameObject m_Prefab;
    [SerializeField]
    private UISimpleGrid m_FriendGrid;

    /// <summary>
    /// Rows in use; the rows below this index in m_FriendItemList are the active ones.
    /// </summary>
    private int m_OccupyCount = 0;

    private List<LanternProp_FriendItem> m_FriendItemList = new List<LanternProp_FriendItem>();

    public void InitFriendList()
    {
        // The count is reset first so HideAllFriendItems starts at 0 and hides every pooled row.
        RecycleOccupyItems();
        HideAllFriendItems();

        List<FriendInfo> curLineFriendList = new List<FriendInfo>();
        foreach (FriendInfo info in FriendData.m_FriendList)
        {
            // Friends on another line, or offline, are not offered.
            if (info.IsOnLine && info.Line == NewPlayer.MainPlayer.RoleAttr.CurLineID)
            {
                curLineFriendList.Add(info);
            }
        }

        for (int i = 0; i < curLineFriendList.Count; i++)
        {
            FriendInfo info = curLineFriendList[i];
            if (info != null)
            {
                LanternProp_FriendItem friendItem = OccupyFriendItem();
                if (friendItem != null)
                {
                    friendItem.SetFriendInfo(info, m_Control);
                }
            }
        }
        // Returns the scroll panel to its starting position after the rebuild.
        m_ParentPanel.ResetPosition();
    }

    private LanternProp_FriendItem OccupyFriendItem()
    {
        LanternProp_FriendItem item = null;

        // E.g. with 3 pooled rows and 5 friends, the first 3 are reused and 2 new rows are
        // created.
        if (m_OccupyCount < m_FriendItemList.Count)
        {
            item = m_FriendItemList[m_OccupyCount];
            item.gameObject.SetActive(true);
            m_OccupyCount++;
        }
        else
        {
            GameObject itemObj = (GameObject)Instantiate(m_Prefab, m_Prefab.transform.position, m_Prefab.transform.rotation);
            if (itemObj != null)
            {
                itemObj.hideFlags = HideFlags.DontSave;

                item = itemObj.GetComponent<LanternProp_FriendItem>();
                if (item != null)
                {
                    m_FriendGrid.AddItemToGrid(itemObj);
                    m_FriendItemList.Add(item);
                    m_OccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    Destroy(itemObj);
                }
            }
        }

        // Null when instantiation or the component lookup fails; that friend is then skipped.
        return item;
    }

    private void RecycleOccupyItems()
    {
        m_OccupyCount = 0;
    }

    private void HideAllFriendItems()
    {
        for (int i = m_OccupyCount; i < m_FriendItemList.Count; i++)
        {
            m_FriendItemList[i].gameObject.SetActive(false);
        }
    }
}
