/*
 * Shows one page of the room grid with up to m_RoomCount entries. When the grid selects or
 * refreshes this page, it turns on the list's loading state and calls RequestSearch on the
 * control; InitRooms then fills the page from a room list, reusing pooled entries and cloning the
 * prefab only when the pool runs out, and reports the page and page count back to the grid. Hiding
 * or destroying the page calls DestorySearch on the control.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeddingHallUI_WeddingRoomUnit : UIOverlappedCell
{
    [SerializeField]
    private int                 m_RoomCount     = 6;
    [SerializeField]
    private UISimpleGrid        m_SimpleGrid;
    [SerializeField]
    private Vector3             m_Shifting      = Vector3.zero;
    [SerializeField]
    private GameObject          m_RoomPrefab;

    /// <summary>
    /// Pool of created entries; the first m_OccupyCount are in use on this page, the rest are
    /// cleared and hidden.
    /// </summary>
    private List<WeddingHallUI_WeddingRoomItem> m_Rooms = new List<WeddingHallUI_WeddingRoomItem>();
    private int                 m_ShowCount;
    private int                 m_OccupyCount;
    private WeddingHallUI_Control       m_Control;
    private WeddingHallUI_WeddingRoomList   m_RoomList;

    public int RoomPage { get { return mCellIndex; } }
    public int RoomCount { get { return m_RoomCount; } }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 whatever nCellIndex is; the parent lookups run once here and any
        // that fail leave null, which every later use checks.
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<WeddingHallUI_Control>(gameObject);
        m_RoomList = NGUITools.FindInParents<WeddingHallUI_WeddingRoomList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Acts only when the grid names this cell's own index; otherwise it logs an error and does
        // nothing.
        if (mCellIndex == nCellIndex)
        {
            if (null != m_RoomList)
            {
                m_RoomList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        // Reset before the index check, so even a mismatched refresh clears the shown count.
        m_ShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (null != m_RoomList)
            {
                m_RoomList.Loading = true;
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
        if (null != m_RoomList)
        {
            m_RoomList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_ShowCount = 0;
        if (null != m_Control)
        {
            m_Control.DestorySearch(this);
        }
        RecycleOccupy();
        HideAllRoom();
    }

    public void InitRooms(int nCurPage, int nTotalCount, List<WeddingRoomBriefInfo> roomList)
    {
        if (null != m_RoomList)
        {
            m_RoomList.Loading = false;
        }
        // Zeroing the in-use count makes HideAllRoom clear and hide every pooled entry before the
        // page is refilled.
        RecycleOccupy();
        HideAllRoom();
        // Shows the smaller of page size and list size: with 6 per page, 4 rooms show 4 entries
        // and 9 rooms show 6.
        m_ShowCount = m_RoomCount > roomList.Count ? roomList.Count : m_RoomCount;
        for (int i = 0; i < m_ShowCount; i++)
        {
            WeddingHallUI_WeddingRoomItem roomItem = OccupyRoom();
            if (null != roomItem)
            {
                roomItem.UpdateRoom(roomList[i]);
                // Entries at odd positions 1, 3 and 5 get a mirrored background, so neighbours
                // alternate sides.
                if ((i % 2) != 0)
                {
                    roomItem.SetBackgroundToRight();
                }
            }
        }
        mCellIndex = nCurPage;
        // Rounds up: 13 rooms at 6 per page give 13/6 = 2 with remainder 1, so 3 pages; 12 give 2;
        // 0 give 0.
        int totalPageCount = 0 == (nTotalCount % m_RoomCount) ? (nTotalCount / m_RoomCount) : (nTotalCount / m_RoomCount + 1);
        if (null != mParentGrid)
        {
            mParentGrid.SyncCell(nCurPage, totalPageCount);
        }
    }

    void Awake()
    {
        // Keeps the division and modulo in InitRooms from dividing by zero.
        if (m_RoomCount <= 0)
        {
            m_RoomCount = 1;
        }       
    }

    void OnDestroy()
    {
        if (null != m_Control)
        {
            m_Control.DestorySearch(this);
        }
    }

    void RequestInit()
    {
        if (null != m_Control)
        {
            m_Control.RequestSearch(this);
        }
    }

    void HideAllRoom()
    {
        // Starts at m_OccupyCount so only entries not in use are cleared and hidden.
        for (int i = m_OccupyCount; i < m_Rooms.Count; i++)
        {
            m_Rooms[i].ClearRoom();
            m_Rooms[i].gameObject.SetActive(false);
        }
    }

    void RecycleOccupy()
    {
        m_OccupyCount = 0;
    }

    WeddingHallUI_WeddingRoomItem OccupyRoom()
    {
        WeddingHallUI_WeddingRoomItem roomItem = null;
        if (m_OccupyCount < m_Rooms.Count)
        {
            roomItem = m_Rooms[m_OccupyCount];
            roomItem.gameObject.SetActive(true);
            ++m_OccupyCount;
        }
        else
        {
            // The clone takes the prefab's position and rotation and is then placed by the grid
            // with m_Shifting; a clone without the item component is destroyed and null returned,
            // which InitRooms skips.
            GameObject newRoom = Instantiate(m_RoomPrefab, m_RoomPrefab.transform.position, m_RoomPrefab.transform.rotation) as GameObject;
            if (null != newRoom)
            {
                newRoom.hideFlags = HideFlags.DontSave;
                roomItem = newRoom.GetComponent<WeddingHallUI_WeddingRoomItem>();
                if (null != roomItem)
                {
                    m_SimpleGrid.AddItemToGrid(newRoom, m_Shifting);
                    // The button target is set only once, when an entry is created; reused entries
                    // keep it.
                    roomItem.SetButtonTarget(m_Control);
                    m_Rooms.Add(roomItem);
                    ++m_OccupyCount;
                }
                else
                {
                    Destroy(newRoom);
                }
            }
        }
        return roomItem;
    }
}
