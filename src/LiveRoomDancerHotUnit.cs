/*
 * Fills one page cell of an overlapped grid with up to m_HotCount hot-list entries. It spawns the
 * item objects once and then turns them on or off for each page. When the grid creates the cell,
 * it finds the parent LiveRoomDancerHot_Ctrl and LiveRoomDancerHotList. Select or refresh then
 * turns on the list's loading state and asks the controller to request the page held in
 * mCellIndex. The reply comes back through InitDancerHot, which fills the visible slots, ends
 * loading and syncs the grid's page and total. mShowCount carries the number of filled slots from
 * InitDancerHot to OnCellShow, and hide or refresh reset it to zero.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UISimpleGrid))]
public class LiveRoomDancerHotUnit : UIOverlappedCell
{
    [SerializeField] private GameObject m_ItemPrefab;
    [SerializeField] private UISimpleGrid m_SimpleGrid;
    /// <summary>
    /// Number of item slots per page; Awake raises anything below 1 to 1, and CreateScores sizes
    /// the item array from it.
    /// </summary>
    [SerializeField] private int m_HotCount = 6;
    [SerializeField] private Vector3 m_Shifting = Vector3.zero;

    /// <summary>
    /// Number of slots filled by the last InitDancerHot; OnCellShow activates exactly this many and
    /// hides the rest.
    /// </summary>
    private int mShowCount = 0;
    private LiveRoomDancerHotItem[] mHotArr;

    private LiveRoomDancerHot_Ctrl mLiveRoomDancerHotCtrl = null;
    private LiveRoomDancerHotList mDancerHostList = null;

    /// <summary>
    /// Zero-based page that the controller requests in RequestSearch; it is whatever mCellIndex
    /// holds at the moment of the call.
    /// </summary>
    public int HotPage { get { return mCellIndex; } }

    void Awake()
    {
        if( m_HotCount < 1 )
            m_HotCount = 1;
    }

    void OnDestory()
    {
        if( mLiveRoomDancerHotCtrl != null )
        {
            mLiveRoomDancerHotCtrl.DestorySearch();
        }
        m_ItemPrefab = null;
    }

    void CreateScores()
    {
        // Old items are destroyed and their slots set to null, but an existing array is reused, so
        // a rebuild keeps the array's first length.
        if( mHotArr != null )
        {
            for( int index = 0; index < mHotArr.Length; ++index )
            {
                if( mHotArr[index] != null )
                {
                    GameObject.Destroy( mHotArr[index].gameObject );
                    mHotArr[index] = null;
                }
            }
        }
        if( m_ItemPrefab != null )
        {
            if( mHotArr == null )
            {
                mHotArr = new LiveRoomDancerHotItem[m_HotCount];
            }
            for( int index = 0; index < m_HotCount; ++index )
            {
                // Each spawned item is added to the simple grid, offset by m_Shifting; an instance
                // without a LiveRoomDancerHotItem is destroyed and its slot stays null.
                GameObject instObj = GameObject.Instantiate( m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation ) as GameObject;
                if( instObj != null )
                {
                    // HideInHierarchy keeps the spawned items out of the editor's hierarchy view.
                    instObj.hideFlags = HideFlags.HideInHierarchy;
                    LiveRoomDancerHotItem item = instObj.GetComponent<LiveRoomDancerHotItem>();
                    if( item != null )
                    {
                        m_SimpleGrid.AddItemToGrid( instObj, m_Shifting );
                        mHotArr[index] = item;
                    }
                    else
                    {
                        GameObject.Destroy( instObj );
                    }
                }
            }
        }
    }

    private void RequestInit()
    {
        if( mLiveRoomDancerHotCtrl != null )
        {
            mLiveRoomDancerHotCtrl.RequestSearch( this );
        }
    }

    #region UIOverlappedCell
    public override void OnCellCreate( UIOverlappedGrid parent, int nCellIndex )
    {
        mParentGrid = parent;
        // The page starts at 0 until OnCellShow or InitDancerHot sets it; the nCellIndex argument
        // is not used here.
        mCellIndex = 0;

        mLiveRoomDancerHotCtrl = NGUITools.FindInParents<LiveRoomDancerHot_Ctrl>( gameObject );
        mDancerHostList = NGUITools.FindInParents<LiveRoomDancerHotList>(gameObject);

        CreateScores();
    }

    public override void OnCellSelect( int nCellIndex )
    {
        // Only a matching index sends a request; on a mismatch the error is logged, nothing is
        // sent and loading stays as it was.
        if( mCellIndex == nCellIndex )
        {
            if( mDancerHostList != null )
            {
                mDancerHostList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError( "Overlapped cell select error!" );
        }
    }

    public override void OnCellRefresh( int nCellIndex )
    {
        // Every slot is cleared and hidden first, so old entries never show while the new page
        // loads; slots reappear only through InitDancerHot.
        mShowCount = 0;
        for( int index = 0; index < m_HotCount; ++index )
        {
            LiveRoomDancerHotItem item = mHotArr[index].GetComponent<LiveRoomDancerHotItem>();
            if( item != null )
            {
                item.ClearData();
            }
            mHotArr[index].gameObject.SetActive( false );
        }

        if( mCellIndex == nCellIndex )
        {
            if( mDancerHostList != null )
            {
                mDancerHostList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError( "Overlapped cell refresh error!" );
        }
    }

    public override void OnCellShow( int nCellIndex )
    {
        // mShowCount from the last InitDancerHot decides which slots show; after a hide or refresh
        // it is 0, so every slot stays hidden.
        mCellIndex = nCellIndex;
        if( mDancerHostList != null )
        {
            mDancerHostList.Loading = false;
        }

        for( int index = 0; index < mShowCount; ++index )
        {
            mHotArr[index].gameObject.SetActive( true );
        }
        for( int index = mShowCount; index < m_HotCount; ++index )
        {
            mHotArr[index].gameObject.SetActive( false );
        }
    }

    public override void OnCellHide()
    {
        // Dropping the controller's unit reference makes the controller ignore any late reply
        // meant for this cell.
        mCellIndex = 0;
        mShowCount = 0;
        if( mLiveRoomDancerHotCtrl != null )
        {
            mLiveRoomDancerHotCtrl.DestorySearch();
        }

        for( int index = 0; index < m_HotCount; ++index )
        {
            LiveRoomDancerHotItem item = mHotArr[index].GetComponent<LiveRoomDancerHotItem>();
            if( item != null )
            {
                item.ClearData();
            }
            mHotArr[index].gameObject.SetActive( false );
        }
    }
    #endregion

    public void InitDancerHot( int nCurPage, int nTotalCount, List<LiveRoomHotInfo> listHotInfo )
    {
        // The visible count is the smaller of the slot count and the entry count: with 6 slots and
        // 4 entries, slots 0 to 3 are filled and slots 4 and 5 are cleared and hidden; with 9
        // entries only the first 6 show.
        mShowCount = (m_HotCount > listHotInfo.Count) ? listHotInfo.Count : m_HotCount;

        if( mDancerHostList != null )
        {
            mDancerHostList.Loading = false;
        }

        int index = 0;
        for ( ; index < mShowCount; ++index )
        {
            mHotArr[index].gameObject.SetActive(true);
            LiveRoomDancerHotItem item = mHotArr[index].GetComponent<LiveRoomDancerHotItem>();
            if( item != null )
            {
                item.UpdateData( listHotInfo[index] );
            }
        }

        for ( ; index < m_HotCount; ++index)
        {
            LiveRoomDancerHotItem item = mHotArr[index].GetComponent<LiveRoomDancerHotItem>();
            if (item != null)
            {
                item.ClearData();
            }
            mHotArr[index].gameObject.SetActive(false);
        }

        // The page reported by the server becomes the cell index, so later refreshes and HotPage
        // request that page.
        mCellIndex = nCurPage;
        if( mParentGrid != null )
        {
            mParentGrid.SyncCell( nCurPage, nTotalCount );
        }
    }
}
