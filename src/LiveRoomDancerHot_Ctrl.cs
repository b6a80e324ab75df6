/*
 * Window controller that requests pages of the live-room hot list from the server and updates the
 * paging controls from each reply. A LiveRoomDancerHotUnit registers itself through RequestSearch,
 * which sends a request for that unit's page along with the hot type taken from the window data.
 * OnSearchResponse passes the reply to the unit, then sets the arrows, the page label and the
 * empty-list tip. Clearing the unit with DestorySearch makes later replies be dropped.
 */
using UnityEngine;

public class LiveRoomDancerHot_Ctrl : UIWnd
{
    [SerializeField]
    private LiveRoomDancerHotList mHotList;

    [SerializeField]
    private GameObject m_LeftBtn;

    [SerializeField]
    private GameObject m_RightBtn;

    [SerializeField]
    private UILabel mLabelPage;

    [SerializeField]
    private UILabel m_TipsNoPage;

    /// <summary>
    /// Page count passed to ReinitList when the list has not been built yet.
    /// </summary>
    private int m_PageCount = 2;
    /// <summary>
    /// Zero-based index of the last page, set from each reply; it is 0 until the first reply
    /// arrives.
    /// </summary>
    private int m_LastPage = 0;

    private LiveRoomDancerHotUnit mHotUnit;
    private HotType m_HotType = HotType.AllServer;

    #region system function
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_GETLIVEHOTLIST, OnSearchResponse);
    }
    #endregion

    #region Ui function
    public override void OnShowWnd(WndData wndData)
    {
        // ExData is unboxed as int before the conversion to HotType, so it must hold a boxed int
        // or the cast throws.
        m_HotType = (HotType)(int)wndData.ExData;
        if (mHotList != null)
        {
            // Once ReinitList has set HasInit, later shows only redisplay the grid; ResetHostList
            // clears the flag so the next show rebuilds it.
            if( mHotList.HasInit )
            {
                mHotList.ShowList();
            }
            else
            {
                mHotList.ReinitList( m_PageCount );
            }
        }
        m_TipsNoPage.gameObject.SetActive(false);
        m_TipsNoPage.text = SystemTips.GetTipsContent("LiveRoom_NoHotList");
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    public void RequestSearch( LiveRoomDancerHotUnit unit )
    {
        mHotUnit = unit;
        RequestHotList( unit.HotPage );
    }

    void OnSearchResponse(GameMsgBase msg)
    {
        if( mHotUnit != null )
        {
            GameMsg_S2C_GetLiveRoomHotListRes res = msg as GameMsg_S2C_GetLiveRoomHotListRes;
            int totalCount = res.m_nTotalCount;
            // A reported total of 0 is treated as one page, so the label reads page 1 of 1 and
            // both arrows are hidden.
            if (totalCount == 0)
            {
                totalCount = 1;
            }
            mHotUnit.InitDancerHot(res.m_nCurPage, totalCount, res.mLiveRoomHotList);

            // Server pages are zero-based and shown one-based. With 5 pages and reply page 4,
            // nCurPage is 5, which equals the total, so only the right arrow hides, and m_LastPage
            // becomes 4.
            int nCurPage = res.m_nCurPage + 1;
            m_LastPage = totalCount - 1;
            bool bLeft = true;
            bool bRight = true;
            if( totalCount == 1 )
            {
                bLeft = false;
                bRight = false;
            }
            else if( nCurPage == 1 )
            {
                bLeft = false;
            }
            else if( nCurPage == totalCount )
            {
                bRight = false;
            }
            m_LeftBtn.SetActive( bLeft );
            m_RightBtn.SetActive( bRight );
            m_TipsNoPage.gameObject.SetActive(false);
            // The no-list tip appears only when the first page comes back empty.
            if (nCurPage == 1 && res.mLiveRoomHotList.Count == 0)
            {
                m_TipsNoPage.gameObject.SetActive(true);
            }
            mLabelPage.text = SystemTips.GetTipsContent( "Lobby_Page", new string[] { string.Empty, nCurPage.ToString(), totalCount.ToString() });
        }
    }
    
    void RequestHotList(int nPage)
    {
        GameMsg_C2S_GetLiveRoomHotList msg = new GameMsg_C2S_GetLiveRoomHotList();
        msg.m_HotType = m_HotType;
        // The page is narrowed to ushort, so only values from 0 to 65535 are sent unchanged.
        msg.m_nPage = (ushort)nPage;
        MainLogic.SendMsg(msg);
    }

    public void DestorySearch()
    {
        mHotUnit = null;
    }

    void OnClickCloseBtn()
    {
        ResetHostList();
        UIMgr.HideUI(UIID);
    }

    public void ResetHostList()
    {
        if (mHotList != null)
        {
            mHotList.HasInit = false;
        }
    }

    void OnClickBtnFirst()
    {
        // Ignored until a unit has registered; the jump to the last page uses m_LastPage from the
        // latest reply.
        if( mHotUnit != null )
            RequestHotList( 0 );
    }
    void OnClickBtnLast()
    {
        if( mHotUnit != null )
            RequestHotList( m_LastPage );
    }
    #endregion
}
