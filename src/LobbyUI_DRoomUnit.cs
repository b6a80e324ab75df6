/*
 * One page of the overlapped grid, holding m_RoomCount room entries. When the grid selects or
 * refreshes this cell, it shows the loading overlay and asks LobbyUI_Ctrl for a search. The
 * controller answers through InitRooms, which fills the entries, records the page in mCellIndex
 * and syncs the page count back to the grid. OnCellShow redisplays the last results, while
 * OnCellHide and OnDestroy cancel any pending search with the controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 房间单位
/// </summary>
[RequireComponent(typeof(UISimpleGrid))]
public class LobbyUI_DRoomUnit : UIOverlappedCell
{
    #region EDITOR

    [SerializeField]
    int m_RoomCount = 9;
    [SerializeField]
    GameObject m_RoomPrefab;
    [SerializeField]
    UISimpleGrid m_SimpleGrid;
    [SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    #endregion

    int mShowCount = 0;
    LobbyUI_DRoomItem[] mRoomArr;

    LobbyUI_Ctrl mLobbyControl;
    LobbyUI_DRoomList mRoomList;

    //当前单位的房间页索引
    public int RoomPage
    {
        get { return mCellIndex; }
    }

    void Awake()
    {
        // Clamped to at least 1, so the entry array is never empty and the page-count division in
        // InitRooms never divides by zero.
        if (m_RoomCount < 1)
        {
            m_RoomCount = 1;
        }
    }

    void OnDestroy()
    {
        if (mLobbyControl != null)
        {
            mLobbyControl.DestorySearch(this);
        }
    }

    //创建房间项
    void CreateRooms()
    {
        // Existing entries are destroyed before rebuilding; the array is allocated only on the
        // first call and reused afterwards.
        if (mRoomArr != null)
        {
            for (int i = 0; i < mRoomArr.Length; i++)
            {
                if (mRoomArr[i] != null)
                {
                    Destroy(mRoomArr[i].gameObject);
                    mRoomArr[i] = null;
                }
            }
        }

        if (null != m_RoomPrefab)
        {
            if (mRoomArr == null)
            {
                mRoomArr = new LobbyUI_DRoomItem[m_RoomCount];
            }

            for (int i = 0; i < m_RoomCount; i++)
            {
                GameObject CurRoom = GameObject.Instantiate(m_RoomPrefab, m_RoomPrefab.transform.position, m_RoomPrefab.transform.rotation) as GameObject;
                if (null != CurRoom)
                {
                    //依附到Grid上
                    CurRoom.hideFlags = HideFlags.DontSave;

                    LobbyUI_DRoomItem DRItem = CurRoom.GetComponent<LobbyUI_DRoomItem>();
                    if (null != DRItem)
                    {
                        m_SimpleGrid.AddItemToGrid(CurRoom, m_Shifting);
                        // Odd positions (1, 3, 5, …) get a mirrored background.
                        if (i % 2 != 0)
                        {
                            DRItem.SetBackgroundToRight();
                        }
                        // mLobbyControl must already be found, which is why OnCellCreate looks up
                        // both parents before calling CreateRooms.
                        DRItem.SetControl(mLobbyControl);
                        mRoomArr[i] = DRItem;
                    }
                    else
                    {
                        // Instances lacking a LobbyUI_DRoomItem are destroyed, leaving that array
                        // slot null.
                        Destroy(CurRoom);
                    }
                }
            }
        }
    }

    //请求获得房间
    void RequestInit()
    {
        if (mLobbyControl != null)
        {
            mLobbyControl.RequestSearch(this);
        }
    }

    //创建单位
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;

        mLobbyControl = NGUITools.FindInParents<LobbyUI_Ctrl>(gameObject);
        mRoomList = NGUITools.FindInParents<LobbyUI_DRoomList>(gameObject);

        CreateRooms();
    }
    //选中单位
    public override void OnCellSelect(int nCellIndex)
    {
        // Selection proceeds only when the grid's index matches the page this cell last showed;
        // any other index is just logged.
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
    //非活跃状态刷新单位
    public override void OnCellRefresh(int nCellIndex)
    {
        // All entries are cleared and hidden first, so the cell stays blank while the new search
        // is pending.
        mShowCount = 0;
        for (int i = 0; i < m_RoomCount; i++)
        {
            LobbyUI_DRoomItem curRoom = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
            if (curRoom != null)
            {
                curRoom.ClearRoom();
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
    //活跃状态刷新单位
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (mRoomList != null)
        {
            mRoomList.Loading = false;
        }

        int i = 0;
        // Only the first mShowCount entries, as counted by the last InitRooms, come back on.
        // mShowCount is 0 after a refresh or hide, so nothing shows until new results arrive.
        for (; i < mShowCount; i++)
        {
            mRoomArr[i].gameObject.SetActive(true);
            mRoomArr[i].ShowRoom();
        }

        for (; i < m_RoomCount; i++)
        {
            mRoomArr[i].gameObject.SetActive(false);
        }
    }
    //销毁单位
    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;

        if (mLobbyControl != null)
        {
            mLobbyControl.DestorySearch(this);
        }

        for (int i = 0; i < m_RoomCount; i++)
        {
            LobbyUI_DRoomItem curRoom = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
            if (curRoom != null)
            {
                curRoom.ClearRoom();
            }
            mRoomArr[i].gameObject.SetActive(false);
        }
    }

    //用搜索到的房间信息来初始化该活跃单位
    public IEnumerator InitRooms(int nCurPage, int nTotalCount, List<RoomBriefInfo> listRooms)
    {
        // The shown count is the smaller of capacity and results: 12 results with 9 slots shows 9,
        // while 4 results shows 4 and clears the other 5.
        mShowCount = m_RoomCount > listRooms.Count ? listRooms.Count : m_RoomCount;

        //结束Loading
        if (mRoomList != null)
        {
            mRoomList.Loading = false;
        }

        //初始化信息
        int nIndex = 0;
        while (nIndex < mShowCount)
        {
            mRoomArr[nIndex].gameObject.SetActive(true);
            LobbyUI_DRoomItem curRoom = mRoomArr[nIndex].GetComponent<LobbyUI_DRoomItem>();
            if (curRoom != null)
            {
                // Each entry's update, including any badge atlas loads, is pumped to completion
                // before the next entry starts.
                var itor = curRoom.UpdateRoom(listRooms[nIndex]);
                while (itor.MoveNext())
                    yield return null;
            }

            nIndex++;
        }
        while (nIndex < m_RoomCount)
        {
            LobbyUI_DRoomItem curRoom = mRoomArr[nIndex].GetComponent<LobbyUI_DRoomItem>();
            if (curRoom != null)
            {
                curRoom.ClearRoom();
            }
            mRoomArr[nIndex].gameObject.SetActive(false);

            nIndex++;
        }

        //同步到网格
        mCellIndex = nCurPage;
        // Ceiling division. 10 rooms at 9 per page gives 9 / 9 + 1 = 2 pages, and 9 rooms gives 8
        // / 9 + 1 = 1. 0 rooms gives -1 / 9 + 1 = 1, because integer division truncates toward
        // zero.
        int nTotalPage = (nTotalCount - 1) / m_RoomCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, nTotalPage);
        }
    }
}
