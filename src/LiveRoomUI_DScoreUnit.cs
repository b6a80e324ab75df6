/*
 * Fills one page cell of the overlapped score grid with up to ScoreCount score rows. It spawns the
 * rows once and then turns them on or off for each page. On creation the cell finds its parent
 * LiveRoomScoreUI_Ctrl and LiveRoomUI_DScoreList. Select or refresh then shows the loading overlay
 * and asks the controller to request the page in mCellIndex. The reply arrives through InitScores,
 * which fills rows, ends loading, stores the page and syncs the grid. mShowCount links InitScores
 * to OnCellShow, and hide or refresh reset it to zero.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UISimpleGrid))]
public class LiveRoomUI_DScoreUnit : UIOverlappedCell
{
    [SerializeField] private GameObject m_RoomPrefab;
    [SerializeField] private UISimpleGrid m_SimpleGrid;
    /// <summary>
    /// Rows per page; Awake raises values below 1 to 1, and CreateScores sizes mScoreArr from it.
    /// </summary>
    [SerializeField]private int ScoreCount = 4;
    [SerializeField]private Vector3 m_Shifting = Vector3.zero;

    /// <summary>
    /// Number of rows filled by the last InitScores; OnCellShow activates only these.
    /// </summary>
    private int mShowCount = 0;
    private LiveRoomUI_DScoreItem[] mScoreArr;

    private LiveRoomScoreUI_Ctrl mLiveRoomScoreControl = null;
    private LiveRoomUI_DScoreList mRoomList = null;

    /// <summary>
    /// Zero-based page sent by the controller's RequestSearch, read from mCellIndex at the moment
    /// of the call.
    /// </summary>
    public int ScorePage { get { return mCellIndex; } }

    void Awake()
    {
        if( ScoreCount < 1 )
            ScoreCount = 1;
    }

    void OnDestory()
    {
        if( mLiveRoomScoreControl != null )
        {
            mLiveRoomScoreControl.DestorySearch();
        }
    }

    void CreateScores()
    {
        // Existing rows are destroyed and their slots set to null, but the array itself is kept,
        // so its length stays as first allocated.
        if( mScoreArr != null )
        {
            for( int index = 0; index < mScoreArr.Length; ++index )
            {
                if( mScoreArr[index] != null )
                {
                    GameObject.Destroy( mScoreArr[index].gameObject );
                    mScoreArr[index] = null;
                }
            }
        }
        if( m_RoomPrefab != null )
        {
            if( mScoreArr == null )
            {
                mScoreArr = new LiveRoomUI_DScoreItem[ScoreCount];
            }
            for( int index = 0; index < ScoreCount; ++index )
            {
                // Each spawned row is placed in the simple grid offset by m_Shifting; a spawned
                // object without a LiveRoomUI_DScoreItem is destroyed and its slot stays null.
                GameObject instObj = GameObject.Instantiate( m_RoomPrefab, m_RoomPrefab.transform.position, m_RoomPrefab.transform.rotation ) as GameObject;
                if( instObj != null )
                {
                    instObj.hideFlags = HideFlags.HideInHierarchy;
                    LiveRoomUI_DScoreItem item = instObj.GetComponent<LiveRoomUI_DScoreItem>();
                    if( item != null )
                    {
                        m_SimpleGrid.AddItemToGrid( instObj, m_Shifting );
                        mScoreArr[index] = item;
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
        if( mLiveRoomScoreControl != null )
        {
            mLiveRoomScoreControl.RequestSearch( this );
        }
    }

    #region UIOverlappedCell
    public override void OnCellCreate( UIOverlappedGrid parent, int nCellIndex )
    {
        mParentGrid = parent;
        // The page stays 0 until OnCellShow or InitScores sets it; the passed index is not used.
        mCellIndex = 0;

        mLiveRoomScoreControl = NGUITools.FindInParents<LiveRoomScoreUI_Ctrl>( gameObject );
        mRoomList = NGUITools.FindInParents<LiveRoomUI_DScoreList>( gameObject );

        CreateScores();
    }

    public override void OnCellSelect( int nCellIndex )
    {
        // A request goes out only when the index matches; otherwise the error is logged and no
        // loading state is set.
        if( mCellIndex == nCellIndex )
        {
            if( mRoomList != null )
            {
                mRoomList.Loading = true;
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
        // Rows are blanked and hidden before the new request, so the old page never shows while
        // loading.
        mShowCount = 0;
        for( int index = 0; index < ScoreCount; ++index )
        {
            LiveRoomUI_DScoreItem item = mScoreArr[index].GetComponent<LiveRoomUI_DScoreItem>();
            if( item != null )
            {
                item.ClearScore();
            }
            mScoreArr[index].gameObject.SetActive( false );
        }

        if( mCellIndex == nCellIndex )
        {
            if( mRoomList != null )
            {
                mRoomList.Loading = true;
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
        // Shows the first mShowCount rows and hides the rest; after a hide or refresh that count
        // is 0, so nothing shows until data arrives.
        mCellIndex = nCellIndex;
        if( mRoomList != null )
        {
            mRoomList.Loading = false;
        }

        for( int index = 0; index < mShowCount; ++index )
        {
            mScoreArr[index].gameObject.SetActive( true );
        }
        for( int index = mShowCount; index < ScoreCount; ++index )
        {
            mScoreArr[index].gameObject.SetActive( false );
        }
    }

    public override void OnCellHide()
    {
        // Releasing the controller's unit reference means any reply still in flight is ignored.
        mCellIndex = 0;
        mShowCount = 0;
        if( mLiveRoomScoreControl != null )
        {
            mLiveRoomScoreControl.DestorySearch();
        }

        for( int index = 0; index < ScoreCount; ++index )
        {
            LiveRoomUI_DScoreItem item = mScoreArr[index].GetComponent<LiveRoomUI_DScoreItem>();
            if( item != null )
            {
                item.ClearScore();
            }
            mScoreArr[index].gameObject.SetActive( false );
        }
    }
    #endregion

    public void InitScores( int nCurPage, int nTotalCount, List<LiveRoomScoreInfo> listRooms )
    {
        // Filled rows are the smaller of ScoreCount and the entry count: with 4 rows and 2
        // entries, rows 0 and 1 are filled and rows 2 and 3 are blanked and hidden.
        mShowCount = (ScoreCount > listRooms.Count) ? listRooms.Count : ScoreCount;

        if( mRoomList != null )
        {
            mRoomList.Loading = false;
        }

        int index = 0;
        for ( ; index < mShowCount; ++index )
        {
            mScoreArr[index].gameObject.SetActive(true);
            LiveRoomUI_DScoreItem item = mScoreArr[index].GetComponent<LiveRoomUI_DScoreItem>();
            if( item != null )
            {
                item.UpdateScore( listRooms[index] );
            }
        }

        for (; index < ScoreCount; ++index)
        {
            LiveRoomUI_DScoreItem item = mScoreArr[index].GetComponent<LiveRoomUI_DScoreItem>();
            if ( item != null )
            {
                item.ClearScore();
            }
            mScoreArr[index].gameObject.SetActive(false);
        }

        // Stores the server's page as the cell index before syncing the grid, so the next refresh
        // requests the same page.
        mCellIndex = nCurPage;
        if( mParentGrid != null )
        {
            mParentGrid.SyncCell( nCurPage, nTotalCount );
        }
    }
}
