/*
 * Window controller for the live-room score list; it works like the hot-list controller but sends
 * no hot type. A LiveRoomUI_DScoreUnit registers through RequestSearch, which sends a request for
 * that unit's page. OnSearchResponse hands the reply to the unit through InitScores and sets the
 * arrows, the page label and the no-score tip. DestorySearch clears the unit so later replies are
 * ignored.
 */
using UnityEngine;

public class LiveRoomScoreUI_Ctrl : UIWnd 
{
    [SerializeField]
    private LiveRoomUI_DScoreList mScoreList;

    [SerializeField]
    private GameObject m_LeftBtn;

    [SerializeField]
    private GameObject m_RightBtn;

    [SerializeField]
    private UILabel mLabelPage;

    [SerializeField]
    private UILabel m_TipsNoPage;

    private int m_PageCount = 2;
    private int m_LastPage = 0;

    private LiveRoomUI_DScoreUnit mScoreUnit;

    #region system function
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_GETLIVESCORELIST, OnSearchResponse);
    }
    #endregion

    #region Ui function
    public override void OnShowWnd(WndData wndData)
    {
        if (mScoreList != null)
        {
            // Only the first show, or a show after ResetRoomList, rebuilds the grid with
            // m_PageCount pages; every other show just redisplays it.
            if( mScoreList.HasInit)
            {
                mScoreList.ShowList();
            }
            else
            {
                mScoreList.ReinitList( m_PageCount );
            }
        }
        m_TipsNoPage.gameObject.SetActive(false);
        m_TipsNoPage.text = SystemTips.GetTipsContent("LiveRoom_NoScore");
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    public void DestorySearch()
    {
        mScoreUnit = null;
    }

    public void RequestSearch( LiveRoomUI_DScoreUnit unit )
    {
        mScoreUnit = unit;
        RequestServerScore( unit.ScorePage );
    }

    void RequestServerScore(int nPage)
    {
        GameMsg_C2S_GetLiveRoomScoreList msg = new GameMsg_C2S_GetLiveRoomScoreList();
        // The cast to byte keeps only the low 8 bits, so page 256 would be sent as page 0.
        msg.m_nPage = (byte)nPage;
        MainLogic.SendMsg(msg);
    }

    void OnSearchResponse(GameMsgBase msg)
    {
        if( mScoreUnit != null )
        {
            // The direct cast throws if the message is of another type.
            GameMsg_S2C_GetLiveRoomScoreListRes res = (GameMsg_S2C_GetLiveRoomScoreListRes)msg;
            int totalCount = res.m_nTotalCount;
            // A total of 0 is raised to 1, so the label reads 1 of 1 and both arrows are hidden.
            if( totalCount == 0 )
            {
                totalCount = 1;
            }
            mScoreUnit.InitScores( res.m_nCurPage, totalCount, res.mLiveRoomScoreList );
            
            // Converts the zero-based reply page to one-based. With 3 pages and reply page 0,
            // nCurPage is 1, so the left arrow hides and the right one shows, and m_LastPage
            // becomes 2.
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
            mLabelPage.text = SystemTips.GetTipsContent( "Lobby_Page", new string[] { string.Empty, nCurPage.ToString(), totalCount.ToString() });
            m_TipsNoPage.gameObject.SetActive(false);
            // The no-score tip shows only when the first page comes back empty.
            if (nCurPage == 1 && res.mLiveRoomScoreList.Count == 0)
            {
                m_TipsNoPage.gameObject.SetActive(true);
            }
        }
    }

    void OnClickCloseBtn()
    {
        ResetRoomList();
        UIMgr.HideUI(UIID);
    }

    public void ResetRoomList()
    {
        if (mScoreList != null)
        {
            mScoreList.HasInit = false;
        }
    }

    void OnClickBtnFirst()
    {
        // The first-page and last-page jumps send nothing until a unit is registered; the
        // last-page jump uses m_LastPage from the latest reply.
        if( mScoreUnit != null )
            RequestServerScore( 0 );
    }
    void OnClickBtnLast()
    {
        if( mScoreUnit != null )
            RequestServerScore( m_LastPage );
    }
    #endregion
}
