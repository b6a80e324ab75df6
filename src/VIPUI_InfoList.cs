/*
 * Builds a horizontally paged list of VIP level pages and shows one page at a time.
 * InitVIPInfoList clones one page for each level found in VIPData, fills each page through
 * VIPUI_InfoItem's coroutine, then jumps without animation to the page for the player's level.
 * MoveByIndex hides the old page, shows the new one, updates the arrows and scrolls the grid.
 * FinishMove enables the shown page's collider after the scroll, so only that page takes input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VIP 特权介绍界面
/// </summary>
public class VIPUI_InfoList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_VIPPanel;
    [SerializeField]
    private UISimpleGrid m_VIPGrid;
    [SerializeField]
    private GameObject m_VIPItemPrefab;
    [SerializeField]
    private UIImageButton m_btnLeft;
    [SerializeField]
    private UIImageButton m_btnRight;

    private SpringPanel m_SpringPanel;
    /// <summary>
    /// Index of the shown page. -1 means no page is shown, which makes the next MoveByIndex treat
    /// any target as a change.
    /// </summary>
    private int m_nShowIndex = -1;
    /// <summary>
    /// Keyed by the loop index, which is the level minus one. A level with no data leaves a gap in
    /// the keys, while grid positions close up.
    /// </summary>
    private Dictionary<int, GameObject> m_dicVIPItem = new Dictionary<int, GameObject>();

    public IEnumerator InitVIPInfoList()
    {
        m_dicVIPItem.Clear();
        m_VIPGrid.DestoryItems();
        m_VIPPanel.ResetPosition();
        int nCount = VIPData.Instance.VIPPrivilegeData.Count;
        // Levels are queried from 1 upward, once for each entry in the privilege data.
        ushort nLevel = 1;
        bool firstItemFlag = false;
        for (int i = 0; i < nCount; i++)
        {
            CVIPPrivilegeInfo infoPrivilege = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nLevel);
            if (infoPrivilege != null)
            {
                GameObject go = (GameObject)Object.Instantiate(m_VIPItemPrefab, m_VIPItemPrefab.transform.position, m_VIPItemPrefab.transform.rotation);
                if (go != null)
                {
                    m_VIPGrid.AddItemToGrid(go);
                    m_dicVIPItem.Add(i, go);
                    go.transform.localScale = new Vector3(1f, 1f, 1f);
                    GlobalFunc.SetFont(go);
                    UIDragPanelContents dragPanelContents = go.GetComponent<UIDragPanelContents>();
                    if (dragPanelContents != null)
                    {
                        dragPanelContents.draggablePanel = m_VIPPanel;
                    }
                    VIPUI_InfoItem infoItem = go.GetComponent<VIPUI_InfoItem>();
                    if (infoItem != null)
                    {
                        IEnumerator itor = infoItem.SetVIPPrivilegeInfo(infoPrivilege);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    // Only the first page built stays active. The rest stay hidden until
                    // MoveByIndex shows them.
                    if (!firstItemFlag)
                    {
                        firstItemFlag = true;
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
            }
            nLevel++;
        }
        m_nShowIndex = -1;
        int nCurVIPLevel = VIPData.Instance.VIPInfo.m_nLevel;
        // A VIP level of 0 gives index -1, which MoveByIndex clamps to the first page.
        MoveByIndex(nCurVIPLevel - 1, false);
    }

    private void OnClick_LeftInfo()
    {
        MoveByIndex(m_nShowIndex - 1, true);
    }

    private void OnClick_RightInfo()
    {
        MoveByIndex(m_nShowIndex + 1, true);
    }

    public void MoveByIndex(int nIndex, bool spring)
    {
        if (nIndex < 0)
        {
            nIndex = 0;
        }
        // With 10 grid items, an index of 12 becomes 9.
        if (nIndex > m_VIPGrid.GridItems.Count)
        {
            nIndex = m_VIPGrid.GridItems.Count - 1;
        }
        // The old page loses its collider before it is hidden, so it takes no input while the new
        // page moves in.
        if (nIndex != m_nShowIndex)
        {
            if (m_dicVIPItem.ContainsKey(m_nShowIndex))
            {
                m_dicVIPItem[m_nShowIndex].SendMessage("EnableBoxCollider", false);
                m_dicVIPItem[m_nShowIndex].SetActive(false);
            }
            m_nShowIndex = nIndex;
        }
        if (m_dicVIPItem.ContainsKey(m_nShowIndex))
        {
            m_dicVIPItem[m_nShowIndex].SetActive(true);
        }
        // At either end, the arrow is both disabled and hidden: index 0 removes the left arrow,
        // and the last index removes the right one.
        m_btnLeft.isEnabled = 0 < m_nShowIndex;
        m_btnRight.isEnabled = m_VIPGrid.GridItems.Count - 1 > m_nShowIndex;
        m_btnLeft.gameObject.SetActive(0 < m_nShowIndex);
        m_btnRight.gameObject.SetActive(m_VIPGrid.GridItems.Count - 1 > m_nShowIndex);
        Vector3 endPos = Vector3.zero;
        if (spring)
        {
            // Scrolls so the chosen cell sits at x zero. With CellWidth 600 and index 2, the grid
            // springs to x -1200, and FinishMove runs when the spring ends.
            endPos = new Vector3(-(m_VIPGrid.CellWidth * nIndex), -68, 0f);
            m_SpringPanel = SpringPanel.Begin(m_VIPGrid.gameObject, endPos, 10f);
            m_SpringPanel.onFinished = FinishMove;
        }
        else
        {
            endPos = new Vector3(-(m_VIPGrid.CellWidth * nIndex), 0, 0f);
            // Without a spring, the panel moves at once and the collider is enabled straight away.
            m_VIPPanel.MoveRelative(endPos, true);
            FinishMove();
        }
    }

    private void FinishMove()
    {
        if (m_dicVIPItem.ContainsKey(m_nShowIndex))
        {
            m_dicVIPItem[m_nShowIndex].SendMessage("EnableBoxCollider", true);
        }
    }
}
