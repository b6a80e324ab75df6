/*
 * Lantern leaderboard window. It shows the player's best zone-stage, rank and star count, and
 * pages through friend ranks. A rank unit asks for a page through RequestSearch, which remembers
 * that unit and sends the page number to the server. The FriendLanternRank response is handed to
 * that unit through InitList, which also writes the page label. A PlayerLanternRank message only
 * redraws the player's own info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LanternBoardUI_Control : UIWnd {

    [SerializeField] private LanternBoard_RankList m_RankList = null;
    [SerializeField] private UILabel m_Page = null;
    [SerializeField] private UILabel m_MyPos = null;
    [SerializeField] private UILabel m_MyRank = null;
    [SerializeField] private UILabel m_MyStar = null;

    /// <summary>
    /// Set in OnShowWnd after the rank list is reinitialised. InitList waits on it so that a
    /// response is not applied before the list exists.
    /// </summary>
    private bool m_ListInit = false;
    private LanternBoard_RankUnit m_RequestRankUnit = null;
    /// <summary>
    /// Passed to ReinitList as the page argument for the overlapped grid.
    /// </summary>
    private int m_PageCount = 2;

    public override void OnShowWnd(WndData wndData)
    {
        InitMyRankInfo();
        m_PageCount = 2;
        m_RankList.ReinitList(m_PageCount);

        m_ListInit = true;

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.PlayerLanternRank, OnRefreshMyLanternRank);
        NetObserver.AddNetMsgProcessor(GameMsgType.FriendLanternRank, OnSearchResponse);
    }

    private void InitMyRankInfo() 
    {
        m_MyPos.text = LanternData.m_MyBestZone.ToString() + "-" + LanternData.m_MyBestStage.ToString();
        m_MyRank.text = LanternData.m_MyRank.ToString();
        m_MyStar.text = LanternData.m_StarCount.ToString();
    }

    void OnClickCloseBtn() 
    {
        if (CSceneBehaviour.Current != null)
        {
            LanternScene ls = CSceneBehaviour.Current.gameObject.GetComponent<LanternScene>();
            if (ls != null)
            {
                ls.LeaveBuilding(this.UIID);
            }
        }
    }

    /// <summary>
    /// Clears the pending requester, so a response that arrives afterwards reaches no unit and only
    /// refreshes the player's own info.
    /// </summary>
    public void DestorySearch(LanternBoard_RankUnit rankUnit) 
    {
        m_RequestRankUnit = null; 
    }

    public void RequestSearch(LanternBoard_RankUnit rankUnit)
    {
        m_RequestRankUnit = rankUnit; 
        RequestServerRank(rankUnit.RankPage, rankUnit.RankCount); 
    }

    /// <summary>
    /// The page is cast to ushort, so values above 65535 wrap.
    /// </summary>
    public void RequestServerRank(int page, int count) 
    {
        MainLogic.SendMsg(new GameMsg_C2S_RequestLanternRankList()
        { 
            m_RequestPage = (ushort)page, 
        });
    }

    void OnRefreshMyLanternRank(GameMsgBase msg) 
    {
        InitMyRankInfo();
    }

    /// <summary>
    /// The rank list is passed on only while a unit is waiting for it; the player's own info is
    /// refreshed either way.
    /// </summary>
    void OnSearchResponse(GameMsgBase msg)
    {
        if (m_RequestRankUnit != null)
        {
            GameMsg_S2C_RequestLanternRankListRes fr = (GameMsg_S2C_RequestLanternRankListRes)msg;

            StartCoroutine(InitList(fr.m_nCurPage, fr.m_nTotalCount, fr.m_FriendRankList));
        }
        InitMyRankInfo();
    }

    /// <summary>
    /// Waits frame by frame until m_ListInit is true, then fills the requesting unit. The page
    /// count is a ceiling division with a minimum of one: 13 entries at 6 per page gives 3 pages,
    /// and 0 entries still shows 1. The label shows page + 1, so page 0 reads as 1.
    /// </summary>
    IEnumerator InitList(ushort page, ushort totle, List<LanternFriendRank> rankList) 
    {
        while (!m_ListInit)
        {
            yield return null;
        }

        m_RequestRankUnit.InitRanks(page, totle, rankList);

        //Page
        int totalCount = totle;
        int curPageCount = m_RequestRankUnit.RankCount;
        int totalPage = totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;
        if (totalPage == 0)
        {
            totalPage++;
        }
        m_Page.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (page + 1).ToString(), totalPage.ToString() });
    }
}
