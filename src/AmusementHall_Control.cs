/*
 * Drives the amusement hall lobby window: it toggles the create, find and password panels, sends
 * room list, create and enter requests, and turns server replies into list updates, a password
 * prompt or error tips. A room list cell calls RequestSearch, which remembers that cell and asks
 * for its page, and the reply goes back to that same cell through the InitList coroutine. Entering
 * a room starts with a try-enter request; if the server asks for a password, the password panel
 * opens and sends the full enter request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AmusementHall_Control : UIWnd
{
	[SerializeField]
	AmusementHall_RoomList m_RoomList;
	[SerializeField]
	AmusementHall_Create m_RoomCreate;
	[SerializeField]
	AmusementHall_Password m_RoomPwd;
	[SerializeField]
	AmusementHall_Find m_FindRoom;
	[SerializeField]
	UILabel m_Page;
	/// <summary>
	/// Number of pages handed to the room grid; it is set back to 2 on every show.
	/// </summary>
	int m_PageCount = 2;
	/// <summary>
	/// Set once the grid has been built on show; InitList waits on it before touching the cell.
	/// </summary>
	bool m_ListInit = false;
	/// <summary>
	/// The cell whose list request is pending; list replies that arrive while this is null are
	/// ignored.
	/// </summary>
	AmusementHall_RoomUnit m_RequestRoomUnit = null;

	public override void OnShowWnd(WndData wndData)
	{
		m_RoomCreate.gameObject.SetActive(false);
		m_RoomPwd.gameObject.SetActive(false);
		m_FindRoom.gameObject.SetActive(false);
		m_PageCount = 2;
		m_RoomList.ReinitList(m_PageCount);
		m_ListInit = true;
		base.OnShowWnd(wndData);
	}

	public void ResetRoomList()
	{
		m_RoomList.HasInit = false;
	}

	public void DestorySearch(AmusementHall_RoomUnit roomUnit)
	{
		// Clears the pending cell whichever unit calls, so a reply that arrives later is dropped.
		m_RequestRoomUnit = null;
	}

	public void RequestSearch(AmusementHall_RoomUnit roomUnit)
	{
		m_RequestRoomUnit = roomUnit;
		RequestServerRoom(roomUnit.RoomPage, roomUnit.RoomCount);
	}

	public void RequestServerRoom(int page, int count)
	{
		GameMsg_C2S_RequestAmusementRoomList msg = new GameMsg_C2S_RequestAmusementRoomList();
		// Only the page index goes into the message, and values above 65535 wrap in the ushort
		// cast.
		msg.m_RequestPage = (ushort)page;
		MainLogic.SendMsg(msg);
	}

	public void RequestCreateRoom(byte scene, byte title, string name, string password)
	{
		GameMsg_C2S_RequestCreateAmusementRoom msg = new GameMsg_C2S_RequestCreateAmusementRoom();
		msg.m_SceneID = scene;
		msg.m_TitleID = title;
		msg.m_RoomName = name;
		msg.m_Password = password;
		MainLogic.SendMsg(msg);
	}

	public void RequestTryEnterRoom(uint roomId)
	{
		GameMsg_C2S_TryEnterAmusementRoom msg = new GameMsg_C2S_TryEnterAmusementRoom();
		msg.m_RoomId = roomId;
		MainLogic.SendMsg(msg);
	}

	public void RequestEnterRoom(uint roomId, string pwd)
	{
		GameMsg_C2S_RequestEnterAmusementRoom msg = new GameMsg_C2S_RequestEnterAmusementRoom();
		msg.m_RoomId = roomId;
		msg.m_RoomPwd = pwd;
		MainLogic.SendMsg(msg);
	}

	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_RequestAmusementRoomListRes, OnSearchResponse);
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_RequestCreateAmusementRoomFail, OnCreateFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_RequestAmusementRoomPwd, OnRequestPwd);
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_EnterAmusementRoomFail, OnEnterRoomFail);
	}

	void OnClickCreateBtn()
	{
		m_RoomCreate.gameObject.SetActive(true);
		m_RoomCreate.InitCreate();
	}

	void OnClickFindBtn()
	{
		m_FindRoom.gameObject.SetActive(true);
		m_FindRoom.InitFind();
	}

	void OnClickRefreshBtn()
	{
		m_RoomList.RefreshCurrent();
	}

	void OnClickHelpBtn()
	{

	}

	void OnClickBackBtn()
	{
		// Leaves the building through the current WorldScene; with no current scene or no
		// WorldScene component the click does nothing.
		if (CSceneBehaviour.Current != null)
		{
			WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if (worldScene != null)
			{
				worldScene.LeaveBuilding(UIID);
			}
		}
	}

	void OnClickRoom(GameObject go)
	{
		if (go != null)
		{
			AmusementHall_RoomItem roomItem = go.GetComponent<AmusementHall_RoomItem>();
			if (roomItem != null)
			{
				// This only asks to enter; the server may reply with a password request or an
				// enter failure.
				RequestTryEnterRoom(roomItem.m_nRoomID);
			}
		}
	}

	void OnSearchResponse(GameMsgBase msg)
	{
		if (m_RequestRoomUnit != null)
		{
			GameMsg_S2C_RequestAmusementRoomListRes res = (GameMsg_S2C_RequestAmusementRoomListRes)msg;
			StartCoroutine(InitList(res.m_nCurPage, res.m_nTotalCount, res.m_RoomInfoList));
		}
	}

	void OnCreateFail(GameMsgBase msg)
	{
		GameMsg_S2C_RequestCreateAmusementRoomFail res = (GameMsg_S2C_RequestCreateAmusementRoomFail)msg;
		string content = SystemTips.GetTipsContent(res.m_strError);
		TipsBoxControl.ShowOKTipsBox(content, null);
	}

	void OnRequestPwd(GameMsgBase msg)
	{
		GameMsg_S2C_RequestAmusementRoomPwd res = (GameMsg_S2C_RequestAmusementRoomPwd)msg;
		m_RoomPwd.gameObject.SetActive(true);
		m_RoomPwd.InitPwd(res.m_RoomId);
	}

	void OnEnterRoomFail(GameMsgBase msg)
	{
		GameMsg_S2C_EnterAmusementRoomFail res = (GameMsg_S2C_EnterAmusementRoomFail)msg;
		string content = SystemTips.GetTipsContent(res.m_strError);
		TipsBoxControl.ShowOKTipsBox(content, null);
	}

	/// <summary>
	/// Waits frame by frame until the list is initialised, fills the pending cell, then writes the
	/// page label.
	/// </summary>
	IEnumerator InitList(ushort page, ushort totle, List<AmusementRoomBrief> roomList)
	{
		while (!m_ListInit) yield return null;
		m_RequestRoomUnit.InitRooms(page, totle, roomList);
		int totalCount = (int)totle;
		int curPageCount = m_RequestRoomUnit.RoomCount;
		// Rounds up: 13 rooms with 6 per page gives 13/6 + 1 = 3 pages, while 12 rooms gives
		// exactly 2.
		int totalPage = totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;
		// An empty hall still counts as one page, so the label reads 1/1 rather than 1/0.
		if (totalPage == 0) totalPage++;
		// The label shows page + 1, so reply page 0 reads as page 1.
		m_Page.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (page + 1).ToString(), totalPage.ToString() });
	}
}
