/*
 * Runs the wedding hall window: a paged room list, the create, password and search panels, and
 * buttons that follow the player's couple state. User actions become request messages through
 * MainLogic.SendMsg, and handlers registered in Start take the replies. Room lists go to the room
 * unit that asked for them, failures show tips or open the password panel, and couple events rerun
 * SetBtn. OnShowWnd must run before any list is shown, because InitList waits on the flag it sets.
 */
using UnityEngine;
using System.Collections;

public class WeddingHallUI_Control : UIWnd
{
    [SerializeField]
    private WeddingHallUI_WeddingRoomList   m_RoomList;
    [SerializeField]
    private WeddingHallUI_Create            m_RoomCreate;
    [SerializeField]
    private WeddingHallUI_Password          m_RoomPwd;
    [SerializeField]
    private WeddingHallUI_Find              m_FindRoom;
    [SerializeField]
    private UILabel                         m_Page;
    [SerializeField]
    private UIImageButton                   m_CreateRoom;
    [SerializeField]
    private UIImageButton                   m_ReviewWedding;
    /// <summary>
    /// Set in OnShowWnd after the room list is reinitialised. InitList waits frame by frame until
    /// it is true.
    /// </summary>
    private bool                            m_ListInit = false;
    /// <summary>
    /// Passed to ReinitList on each show and reset to 2 every time.
    /// </summary>
    private int                             m_PageCount = 2;
    /// <summary>
    /// The room unit that made the last list request. List replies are dropped while it is null.
    /// </summary>
    private WeddingHallUI_WeddingRoomUnit   m_RequestRoomUnit;
    public override void OnShowWnd(WndData wndData)
    {
        m_RoomCreate.gameObject.SetActive(false);
        m_RoomPwd.gameObject.SetActive(false);
        m_FindRoom.gameObject.SetActive(false);
        SetBtn();
        m_PageCount = 2;
        m_RoomList.ReinitList(m_PageCount);
        m_ListInit = true;
        base.OnShowWnd(wndData);
    }
    #region =============Public==============================================================
    //=============================Public========================================================
    public void ResetRoomList()
    {
        m_RoomList.HasInit = false;
    }
    
    /// <summary>
    /// Clears the pending requester, whatever unit is passed, so later list replies are ignored.
    /// </summary>
    public void DestorySearch(WeddingHallUI_WeddingRoomUnit roomUnit)
    {
        this.m_RequestRoomUnit = null;
    }
    /// <summary>
    /// Remembers the unit so the reply can be routed back to it, then requests that unit's page.
    /// </summary>
    public void RequestSearch(WeddingHallUI_WeddingRoomUnit roomUnit)
    {
        m_RequestRoomUnit = roomUnit;
        RequestServerRoom(roomUnit.RoomPage, roomUnit.RoomCount);
    }
    /// <summary>
    /// Only the page, cast to ushort, goes into the request.
    /// </summary>
    public void RequestServerRoom(int page, int count)
    {
        GameMsg_C2S_RequestWeddingRoomList msg = new GameMsg_C2S_RequestWeddingRoomList();
        msg.m_RequestPage = (ushort)page;
        MainLogic.SendMsg(msg);
    }
    /// <summary>
    /// Failures come back as MSG_S2C_RequestCreateWeddingRoomFail and are shown by OnCreateFail.
    /// </summary>
    public void RequestCreateRoom(byte type, string name, string password)
    {
        GameMsg_C2S_RequestCreateWeddingRoom msg = new GameMsg_C2S_RequestCreateWeddingRoom();
        msg.m_RoomName = name;
        msg.m_Password = password;
        msg.m_WeddingType = type;
        MainLogic.SendMsg(msg);
    }
    /// <summary>
    /// A fail reply of error type 3 opens the password panel for that room. Other fails show a tip.
    /// </summary>
    public void RequestTryEnterRoom(uint roomId)
    {
        GameMsg_C2S_TryEnterWeddingRoom msg = new GameMsg_C2S_TryEnterWeddingRoom();
        msg.m_RoomId = roomId;
        MainLogic.SendMsg(msg);
    }
    public void RequestEnterRoom(uint roomId, string pwd)
    {
        GameMsg_C2S_RequestEnterWeddingRoom msg = new GameMsg_C2S_RequestEnterWeddingRoom();
        msg.m_RoomId = roomId;
        msg.m_RoomPwd = pwd;
        MainLogic.SendMsg(msg);
    }
    //=============================Public========================================================
    #endregion
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestWeddingRoomListRes, OnSearchResponse);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCreateWeddingRoomFail, OnCreateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterWeddingRoomFail, OnTryEnterFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterWeddingRoomFail, OnEnterRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterMyOwnWeddingRoomFail,OnEnterMyRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LoginSuccess, OnRefreshCoupleState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MarriageApplicationResultNotify, OnRefreshCoupleState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasCoupleNtf, OnRefreshCoupleState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorceRes, OnRefreshCoupleState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AgreeDivorce, OnRefreshCoupleState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AgreeMarriage, OnRefreshCoupleState);
    }
    #region =================内部按钮============================================================
    //=================内部按钮============================================================
    void SetBtn()
    {
        // A married couple sees neither button, and an unmarried couple gets an enabled create
        // button. A player with no couple sees the create button disabled, and the review button
        // is hidden in all three cases.
        if (CoupleData.m_HasCouple == true)
        {
            if (CoupleData.m_MyCoupleInfo.m_HasMarried == true)
            {
                this.m_CreateRoom.gameObject.SetActive(false);
                this.m_ReviewWedding.gameObject.SetActive(false);
            }
            else
            {
                this.m_CreateRoom.gameObject.SetActive(true);
                this.m_CreateRoom.isEnabled = true;
                this.m_ReviewWedding.gameObject.SetActive(false);
            }
        }
        else
        {
            this.m_CreateRoom.gameObject.SetActive(true);
            this.m_CreateRoom.isEnabled = false;
            this.m_ReviewWedding.gameObject.SetActive(false); 
        }
    }
    void OnClickCreateBtn()
    {
        this.m_RoomCreate.gameObject.SetActive(true);
        this.m_RoomCreate.InitCreate();
    }
    void OnClickFindBtn()
    {
        this.m_FindRoom.gameObject.SetActive(true);
        this.m_FindRoom.InitFind();
    }
    void OnClickEnterMyRoom()
    {
        GameMsg_C2S_RequestEnterMyOwnWeddingRoom msg = new GameMsg_C2S_RequestEnterMyOwnWeddingRoom();
        MainLogic.SendMsg(msg);
    }
    void OnClickReviewBtn()
    {
        
    }
    void OnClickRefreshBtn()
    {
        this.m_RoomList.RefreshCurrent();
    }
    /// <summary>
    /// Leaves the building through the current scene's WorldScene, passing this window's UIID.
    /// Nothing happens if there is no current scene or it has no WorldScene.
    /// </summary>
    void OnClickBackBtn()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                scene.LeaveBuilding(UIID);
            }
        }
    }
    /// <summary>
    /// The clicked object must carry a room item, whose room id is sent as a try-enter request.
    /// </summary>
    void OnClickRoom(GameObject go)
    {
        if (go != null)
        {
            WeddingHallUI_WeddingRoomItem roomUnit = go.GetComponent<WeddingHallUI_WeddingRoomItem>();
            if (roomUnit != null)
            {
                RequestTryEnterRoom(roomUnit.m_nRoomID);
            }
        }
    }
    //================以下为消息==================================================================
    void OnSearchResponse(GameMsgBase msg)
    {
        // Replies that arrive with no pending requester are ignored. Otherwise the list is filled
        // by a coroutine, so it can wait for OnShowWnd.
        if (m_RequestRoomUnit != null)
        {
            GameMsg_S2C_RequestWeddingRoomListRes res = (GameMsg_S2C_RequestWeddingRoomListRes)msg;
            StartCoroutine(InitList(res.m_nCurPage, res.m_nTotalCount, res.m_RoomInfoList));
        }
    }
    void OnCreateFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCreateWeddingRoomFail res = (GameMsg_S2C_RequestCreateWeddingRoomFail)msg;
        string tempStr = string.Empty;
        // Error type 3 fills the tip with StaticData.SysMgr.m_MinIntiForMarry as its argument.
        if (res.m_ErrorType == 3)
        {
            tempStr = SystemTips.GetTipsContent(res.m_strError, new string[] {string.Empty, StaticData.SysMgr.m_MinIntiForMarry.ToString() });
        }
        else
        {
            tempStr = SystemTips.GetTipsContent(res.m_strError);
        }
        // Error type 5 shows a yes/no box whose yes button passes the boxed item id 31018 to
        // OnGotoMallCart. Any other error type shows an OK box.
        if (res.m_ErrorType == 5)
        {
            TipsBoxControl.ShowYesNoTipsBox(tempStr, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (ushort)31018, null, null);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(tempStr); 
        }
    }

    void OnGotoMallCart(object idObj)
    {
        // The argument must be a boxed ushort, as passed above, or the unboxing cast throws.
        ushort itemId = (ushort)idObj;
        int type = (int)CartControl.CartType.FACTION;
        System.Collections.Generic.List<ushort> idList = new System.Collections.Generic.List<ushort>();
        idList.Add(itemId);
        CartControl.CallMallCart((CartControl.CartType)type, idList);
    }

    void OnTryEnterFail(GameMsgBase msg)
    {
        GameMsg_S2C_TryEnterWeddingRoomFail res = (GameMsg_S2C_TryEnterWeddingRoomFail)msg;
        string tempStr = SystemTips.GetTipsContent(res.m_strError);
        // Error type 3 opens the password panel for the room in the reply instead of showing a
        // tip.
        if (res.m_ErrorType == 3)
        {
            m_RoomPwd.gameObject.SetActive(true);
            m_RoomPwd.InitPwd(res.m_RoomId);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(tempStr);
        }
    }
    void OnEnterRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingRoomFail res = (GameMsg_S2C_EnterWeddingRoomFail)msg;
        string tempStr = SystemTips.GetTipsContent(res.m_strError);
        TipsBoxControl.ShowOKTipsBox(tempStr);
    }
    void OnEnterMyRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail res = (GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail)msg;
        string tempStr = SystemTips.GetTipsContent(res.m_strError);
        TipsBoxControl.ShowOKTipsBox(tempStr);
    }
    /// <summary>
    /// Bound to login, marriage, couple and divorce notices, so the buttons follow the current
    /// couple state.
    /// </summary>
    void OnRefreshCoupleState(GameMsgBase msb)
    {
        SetBtn();
    }
    IEnumerator InitList(ushort page, ushort totle, System.Collections.Generic.List<WeddingRoomBriefInfo> roomList)
    {
        while (!m_ListInit)
        {
            yield return null;
        }
        m_RequestRoomUnit.InitRooms(page, totle, roomList);
        int totalCount = totle;
        int curPageCount = m_RequestRoomUnit.RoomCount;
        // Total pages are total rooms divided by the unit's RoomCount, rounded up. 7 rooms at 3
        // per page give 3 pages, 6 give 2, and 0 give 0, which is raised to 1.
        int totalPage = (totalCount % curPageCount == 0) ? (totalCount / curPageCount) : (totalCount / curPageCount + 1);
        if(totalPage == 0)
            totalPage++;
        // The reply's page is shown plus one, so page 0 displays as 1 of the total.
        m_Page.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (page+1).ToString(), totalPage.ToString() });
    }
    //================以上为消息==================================================================
    //=================内部按钮============================================================
    #endregion
}
