/*
 * Runs the audition leaderboard window. On show it rebuilds or reshows the list, hides the
 * empty-board tip and asks the server for the player's own score. A grid cell calls RequestSearch
 * to register itself and request its page. OnSearchResponse passes the reply into the registered
 * cell and sets the paging buttons and the page label. DestorySearch clears the registered cell;
 * after that, responses and first/last clicks are ignored.
 */
using UnityEngine;

public class LiveRoomAuditionScore_Ctrl : UIWnd
{
	[SerializeField]
	private LiveRoomAuditionScoreList mAuditionScoreList;
	
	[SerializeField]
	private GameObject m_LeftBtn; // 前移按钮
	[SerializeField]
	private GameObject m_RightBtn; // 后移按钮
	[SerializeField]
	private UILabel mLabelPage; // 分页显示
    [SerializeField]
    private UILabel m_TipsNoPage; // 榜单第一页人数为0的提示
	[SerializeField]
	private UILabel m_LabelMyScore;
	
	/// <summary>
	/// Zero-based index of the last page, taken from the latest response and used by the last-page
	/// button.
	/// </summary>
	private int m_LastPage = 0;
	
	/// <summary>
	/// initiate when the page list.
	/// </summary>
	private LiveRoomAuditionScoreUnit mAuditionScoreUnit;
	
	private bool m_TimeUp = false;
	
	/// <summary>
	/// Page count handed to ReinitList when the grid is built.
	/// </summary>
	private int m_PageCount = 2;

    private bool m_bIsFirstOpen = true;   // 客户端本地第一次打开该界面，第一次为true
	
	private void Start ()
	{
        // Handlers are registered once in Start, not on every show.
        NetObserver.AddNetMsgProcessor(7714, OnSearchResponse);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetMyAuditionScoreSuc, OnGetMyScore);
	}
	
	public override void OnShowWnd(WndData wndData)
	{
		m_TimeUp = false;
		if (mAuditionScoreList != null)
		{
			if (mAuditionScoreList.HasInit)
				mAuditionScoreList.ShowList();
			else
				mAuditionScoreList.ReinitList(m_PageCount);
		}

        // Reset on every show, so the first request after opening carries true; the first response
        // sets it back to false.
        m_bIsFirstOpen =  true;

        m_TipsNoPage.gameObject.SetActive(false);
        m_TipsNoPage.text = SystemTips.GetTipsContent("LiveRoom_NoAuditionScore");

		GameMsg_C2S_GetMyAuditionScore msg = new GameMsg_C2S_GetMyAuditionScore();
		MainLogic.SendMsg(msg);
		
		base.OnShowWnd(wndData);
	}
	
	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}
	
	public void RequestSearch(LiveRoomAuditionScoreUnit unit)
	{
		mAuditionScoreUnit = unit;
		RequestAuditionScoreList(unit.ScorePage);
	}
	
	private void OnGetMyScore(GameMsgBase msg)
	{
		m_LabelMyScore.text = RoomData.MyAuditionScore.ToString();
	}

    /// <summary>
    /// total is the page count, and a zero count becomes 1 so the label reads 1/1. current is
    /// one-based. Example: m_nCurPage 0 with total 3 gives current 1, left hidden, right shown and
    /// m_LastPage 2; m_nCurPage 2 gives current 3, so only right is hidden.
    /// </summary>
    private void OnSearchResponse(GameMsgBase msg)
    {
        if (mAuditionScoreUnit != null)
        {
            m_bIsFirstOpen = false;

            GameMsg_S2C_GetLiveRoomAuditionScoreListRes rankMsg = msg as GameMsg_S2C_GetLiveRoomAuditionScoreListRes;
            int total = rankMsg.m_nTotalCount;
            if (total == 0)
                total = 1;

            mAuditionScoreUnit.InitScore(rankMsg.m_nCurPage, total, rankMsg.mLiveRoomHotList);
            int current = rankMsg.m_nCurPage + 1;
            m_LastPage = total - 1;
            bool left = true;
            bool right = true;
            if (total == 1)
            {
                left = false;
                right = false;
            }
            else if (current == 1)
            {
                left = false;
            }
            else if (current == total)
            {
                right = false;
            }
            m_LeftBtn.SetActive(left);
            m_RightBtn.SetActive(right);

            m_TipsNoPage.gameObject.SetActive(false);
            // The empty-board tip appears only when the first page comes back with no entries.
            if (current == 1 && rankMsg.mLiveRoomHotList.Count == 0)
                m_TipsNoPage.gameObject.SetActive(true);

            // The page label is built from the "Lobby_Page" tip, filled with the current page and
            // the total.
            mLabelPage.text = SystemTips.GetTipsContent("Lobby_Page", "", current.ToString(), total.ToString());
        }
    }
	
	/// <summary>
	/// Request the audition score list.
	/// </summary>
	/// <param name='nPage'>
	/// N page.
	/// </param>
	private void RequestAuditionScoreList(int nPage)
	{
		// The page is sent as a byte, together with the current first-open flag.
		MainLogic.SendMsg(new GameMsg_C2S_GetLiveRoomAuditionScoreList(){ m_nPage = (byte)nPage, m_bIsFirstOpen = m_bIsFirstOpen});
	}
	
	public void DestorySearch()
	{
		mAuditionScoreUnit = null;
	}
	
	void OnClickCloseBtn()
	{
        // Clearing HasInit makes the next OnShowWnd rebuild the grid with ReinitList instead of
        // reshowing it.
        ResetScoreList();
		UIMgr.HideUI(UIID);
	}
	
	void ResetScoreList()
	{
		if (mAuditionScoreList != null)
			mAuditionScoreList.HasInit = false;
	}
	
	/// <summary>
	/// First/last jumps work only while a cell is registered, because the response is routed to
	/// that cell.
	/// </summary>
	private void OnClickBtnFirst()
	{
		if (mAuditionScoreUnit != null)
			RequestAuditionScoreList(0);
	}
	
	private void OnClickBtnLast()
	{
		if (mAuditionScoreUnit != null)
			RequestAuditionScoreList(m_LastPage);
	}
}
