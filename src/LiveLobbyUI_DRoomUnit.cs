/*
 * Shows one page of live lobby rooms as a cell of an overlapped grid, using a fixed set of room
 * item slots cloned from a prefab into the attached UISimpleGrid. OnCellCreate finds the lobby
 * controller and room list among the parents and builds the slots. Selecting or refreshing the
 * cell marks the list as loading and asks the controller to search for this cell. InitRooms fills
 * the slots from a room list, records the page in the inherited cell index and reports the page
 * count to the parent grid. OnCellShow redisplays the filled slots, and OnCellHide clears them all
 * and ends the search.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class LiveLobbyUI_DRoomUnit : UIOverlappedCell
{
    [SerializeField]
    private GameObject m_RoomPrefab;
    [SerializeField]
    private int m_RoomCount = 6;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private int mShowCount = 0;
    private LiveLobbyUI_DRoomItem[] mRoomArr;

    private LiveLobbyUI_Ctrl mLobbyControl = null;

    private LiveLobbyUI_DRoomList mRoomList = null;

    public int RoomPage { get { return mCellIndex; } }

    void Awake()
    {
        // Keeps at least one slot per page, which also keeps the page count division in InitRooms
        // from dividing by zero.
        if (m_RoomCount < 1)
        {
            m_RoomCount = 1;
        }
    }

    void OnDestroy()
    {
        if (mLobbyControl != null)
        {
            mLobbyControl.DestorySearch();
        }
    }

    private void CreateRooms()
    {
        // Destroys earlier clones first so a second call does not stack extra items in the grid.
        if (mRoomArr != null)
        {
            for (int i = 0; i < mRoomArr.Length; i++ )
            {
                if (mRoomArr[i] != null)
                {
                    UnityEngine.Object.Destroy(mRoomArr[i].gameObject);
                    mRoomArr[i] = null;
                }
            }
        }

        if (m_RoomPrefab != null)
        {
            // The array is sized only once, so later calls reuse the length set at first creation.
            if (mRoomArr == null)
            {
                mRoomArr = new LiveLobbyUI_DRoomItem[m_RoomCount];
            }

            for (int i = 0; i < m_RoomCount; i++)
            {
                GameObject objClone = GameObject.Instantiate(m_RoomPrefab, m_RoomPrefab.transform.position, m_RoomPrefab.transform.rotation) as GameObject;
                if (objClone != null)
                {
                    objClone.hideFlags = HideFlags.DontSave;
                    LiveLobbyUI_DRoomItem item = objClone.GetComponent<LiveLobbyUI_DRoomItem>();
                    // Clones without a room item component are destroyed, and their slot stays
                    // null.
                    if (item != null)
                    {
                        m_SimpleGrid.AddItemToGrid(objClone, m_Shifting);
                        item.SetControl(mLobbyControl);
                        mRoomArr[i] = item;
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(objClone);
                    }
                }
            }        
        }
    }

    private void RequestInit()
    {
        if (mLobbyControl != null)
        {
            mLobbyControl.RequestSearch(this);
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The page index starts at 0 whatever nCellIndex is; InitRooms and OnCellShow set the real
        // page.
        mCellIndex = 0;
        mLobbyControl = NGUITools.FindInParents<LiveLobbyUI_Ctrl>(gameObject);
        mRoomList = NGUITools.FindInParents<LiveLobbyUI_DRoomList>(gameObject);
        // The controller lookup must come before CreateRooms, which hands the controller to each
        // created item.
        CreateRooms();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (mRoomList != null)
            {
                mRoomList.Loading = true;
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
        // Clears and hides every slot before the new search, so rooms from the old page are not
        // shown while loading.
        mShowCount = 0;

        for(int i = 0; i < m_RoomCount; i++)
        {
            LiveLobbyUI_DRoomItem item = mRoomArr[i].GetComponent<LiveLobbyUI_DRoomItem>();
            if (item != null)
            {
                item.ClearRoom();
            }
            mRoomArr[i].gameObject.SetActive(false);
        }

        if (mCellIndex == nCellIndex)
        {
            if (mRoomList != null)
            {
                mRoomList.Loading = true;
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
        if (mRoomList != null)
        {
            mRoomList.Loading = false;
        }

        for (int i = 0; i < mShowCount; i++)
        {
            mRoomArr[i].gameObject.SetActive(true);
            mRoomArr[i].ShowRoom();
        }

        for (int i = mShowCount; i < m_RoomCount; i++)
        {
            mRoomArr[i].gameObject.SetActive(false);
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;
        if (mLobbyControl != null)
        {
            mLobbyControl.DestorySearch();
        }

        for (int i = 0; i < m_RoomCount; i++)
        {
            LiveLobbyUI_DRoomItem item = mRoomArr[i].GetComponent<LiveLobbyUI_DRoomItem>();
            if (item != null)
            {
                item.ClearRoom();
            }
            mRoomArr[i].gameObject.SetActive(false);
        }
    }

    public void InitRooms(int nCurPage, int nTotalCount, List<LiveRoomBriefInfo> listRooms)
    {
        // Shows the smaller of the slot count and the room count: with 6 slots and 4 rooms, 4 are
        // filled and 2 are cleared and hidden; rooms past the slot count are ignored.
        mShowCount = (m_RoomCount > listRooms.Count) ? listRooms.Count : m_RoomCount;
        if (mRoomList != null)
        {
            mRoomList.Loading = false;
        }

        int index = 0;
        for (; index < mShowCount; index++)
        {
            mRoomArr[index].gameObject.SetActive(true);
            LiveLobbyUI_DRoomItem item = mRoomArr[index].GetComponent<LiveLobbyUI_DRoomItem>();
            if (item != null)
            {
                item.UpdateRoom(listRooms[index]);
            }
        }

        for (; index < m_RoomCount;index++)
        {
            LiveLobbyUI_DRoomItem item = mRoomArr[index].GetComponent<LiveLobbyUI_DRoomItem>();
            if (item != null)
            {
                item.ClearRoom();
            }
            mRoomArr[index].gameObject.SetActive(false);
        }

        mCellIndex = nCurPage;
        // Rounds the page count up: 13 rooms at 6 per page give (12 / 6) + 1 = 3, 12 rooms give 2,
        // and 0 rooms give 1 because -1 / 6 truncates to 0.
        int total = ((nTotalCount - 1) / m_RoomCount) + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, total);
        }
    }
}
