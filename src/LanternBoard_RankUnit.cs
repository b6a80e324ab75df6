/*
 * One page of the overlapped rank grid, holding up to m_RankCount rank rows. When the grid selects
 * or refreshes this cell, it shows loading and asks LanternBoardUI_Control for its page. The
 * control later calls InitRanks with the server result, which fills pooled rows, records the page
 * and tells the parent grid the page count. Rows live in m_Ranks and are reused through
 * OccupyRank, m_OccupyCount marks how many are in use, and HideAllRank hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanternBoard_RankUnit : UIOverlappedCell {

    /// <summary>
    /// Rows per page. Awake raises any value below 1 to 1, which keeps the page-count divisions
    /// here and in the control from dividing by zero.
    /// </summary>
    [SerializeField] private int m_RankCount = 6;
    [SerializeField] private UISimpleGrid m_SimpleGrid = null;
    [SerializeField] private Vector3 m_Shifting = Vector3.zero;
    [SerializeField] private GameObject m_RankPrefab = null;

    /// <summary>
    /// m_Ranks[0..m_OccupyCount) are the rows in use; the entries from m_OccupyCount onward are
    /// hidden spares.
    /// </summary>
    private List<LanternBoard_RankItem> m_Ranks = new List<LanternBoard_RankItem>();
    private int m_ShowCount = 0;
    private int m_OccupyCount = 0;
    private LanternBoardUI_Control m_Control = null;
    private LanternBoard_RankList m_RankList = null;

    /// <summary>
    /// The page this cell currently stands for, taken from the base cell index.
    /// </summary>
    public int RankPage
    {
        get { return mCellIndex; }
    }
    public int RankCount
    {
        get { return m_RankCount; }
    }

    /// <summary>
    /// Finds the window control and the rank list among the parents. If either is missing, the
    /// loading toggles and requests that use it are skipped.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<LanternBoardUI_Control>(this.gameObject);
        m_RankList = NGUITools.FindInParents<LanternBoard_RankList>(this.gameObject);
    }

    /// <summary>
    /// Requests data only when the selected index matches the stored one; otherwise it logs an
    /// error and does nothing else.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_RankList != null)
            {
                m_RankList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    /// <summary>
    /// Resets the shown count before requesting the same page again.
    /// </summary>
    public override void OnCellRefresh(int nCellIndex)
    {
        m_ShowCount = 0;

        if (mCellIndex == nCellIndex)
        {
            if (m_RankList != null)
            {
                m_RankList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_RankList != null)
        {
            m_RankList.Loading = false;
        }
    }

    /// <summary>
    /// Resetting the index and releasing the control's pending request keeps a late server reply
    /// off a hidden cell. All rows then return to the pool and are hidden.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_ShowCount = 0;

        if (m_Control != null)
        {
            m_Control.DestorySearch(this);
        }
        RecycleOccupy();
        HideAllRank();
    }

    /// <summary>
    /// Recycling before hiding sets m_OccupyCount to 0, so HideAllRank clears every row. Rows are
    /// then taken back one per entry, capped at m_RankCount, so 10 entries with m_RankCount 6 show
    /// 6 rows. Total pages use ceiling division: 13 entries at 6 per page gives 3.
    /// </summary>
    public void InitRanks(int nCurPage, int nTotalCount, List<LanternFriendRank> rankList)
    {
        if (m_RankList != null)
        {
            m_RankList.Loading = false;
        }

        RecycleOccupy();
        HideAllRank();

        m_ShowCount = m_RankCount > rankList.Count ? rankList.Count : m_RankCount;
        for (int i = 0; i < m_ShowCount; i++)
        {
            LanternBoard_RankItem item = OccupyRank();
            if (item != null)
            {
                item.UpdateRank(rankList[i]);
            }
        }
        // Stored index equals nCurPage, and SyncCell receives nCurPage as it came.
        mCellIndex = nCurPage;
        int totalPage = nTotalCount % m_RankCount == 0 ? nTotalCount / m_RankCount : nTotalCount / m_RankCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, totalPage);
        }
    }

    void Awake()
    {
        if (m_RankCount < 1)
        {
            m_RankCount = 1;
        }
    }

    void OnDestory()
    {
        if (m_Control != null)
        {
            m_Control.DestorySearch(this);
        }
    }

    void RequestInit() 
    {
        if (m_Control != null)
        {
            m_Control.RequestSearch(this);
        }
    }

    void HideAllRank()
    {
        for (int i = m_OccupyCount; i < m_Ranks.Count; i++)
        {
            m_Ranks[i].ClearRank();
            m_Ranks[i].gameObject.SetActive(false);
        }
    }

    void RecycleOccupy()
    {
        m_OccupyCount = 0;
    }

    /// <summary>
    /// Reuses the next spare row when one exists. Otherwise it instantiates the prefab and adds the
    /// new row to the simple grid and the pool. An instance without LanternBoard_RankItem is
    /// destroyed and null is returned, leaving m_OccupyCount unchanged.
    /// </summary>
    LanternBoard_RankItem OccupyRank()
    {
        LanternBoard_RankItem rankItem = null;

        if (m_OccupyCount < m_Ranks.Count)
        {
            rankItem = m_Ranks[m_OccupyCount];
            rankItem.gameObject.SetActive(true);
            m_OccupyCount++;
        }
        else
        {
            GameObject go = (GameObject)GameObject.Instantiate(m_RankPrefab, m_RankPrefab.transform.position, m_RankPrefab.transform.rotation);
            if (go != null)
            {
                // DontSave keeps this runtime-created row from being saved with the scene.
                go.hideFlags = HideFlags.DontSave;

                rankItem = go.GetComponent<LanternBoard_RankItem>();
                if (rankItem != null)
                {
                    m_SimpleGrid.AddItemToGrid(go, m_Shifting);
                    m_Ranks.Add(rankItem);

                    m_OccupyCount++;
                }
                else
                {
                    GameObject.Destroy(go);
                }
            }
        }
        return rankItem;
    }
}
