/*
 * Runs the in-room encounter window. It keeps a static instance, reachable through Singlation,
 * from OnAwake until OnDestroyEx, and registers network handlers in Start. OnShowPhoto(true) shows
 * the photo button, takes an automatic capture that is only stored in EncounterData, and advances
 * the photo index. Pressing the button checks for the photo card, captures again, stores the image
 * under the current index and sends that index to the server. A network failure or relogin hands
 * cleanup to EncounterData.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_EncounterStart_Ctrl : UIWnd
{
	[SerializeField] private GameObject m_AllUI = null;
	[SerializeField] private GameObject m_PhotoBtn = null;
	private int m_PhotoIndex = 0;

	private static UI_EncounterStart_Ctrl m_Instance = null;

	public GameObject AllUI
	{
		get { return m_AllUI; }
	}

	public static UI_EncounterStart_Ctrl Singlation
	{
		get { return m_Instance; }
	}

	public override void OnAwake()
	{
		base.OnAwake();
		m_Instance = this;
	}

	public override void OnDestroyEx()
	{
		base.OnDestroyEx();
		m_Instance = null;
	}

	public override void OnShowWnd(WndData wndData)
	{
		OnShowPhoto(false);
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SEND_ENCOUNTER_TAKE_PHOTO_SUC, new NetMsgProcessor(OnTakePhotoSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SEND_ENCOUNTER_TAKE_PHOTO_FAIL, new NetMsgProcessor(OnTakePhotoFail));

		NetObserver.AddNetMsgProcessor(GameMsgType.NETWORK_FAIL, new NetMsgProcessor(OnDisconnect));
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_RELOGIN, new NetMsgProcessor(OnDisconnect));
	}

	private void OnDisconnect(GameMsgBase msg)
	{
		EncounterData.OnDisconnect();
	}

	private void OnClickPhotoBtn()
	{
		ushort itemID = StaticData.SysMgr.m_EncounterPhotoCard;
		CItemInfo tempInfo = StaticData.ItemDataMgr.GetByID(itemID);
		// Without a config entry for the card, the photo is taken with no item check. With none in
		// the bag, a box offers to buy the card and passes the id boxed as its argument.
		if (tempInfo != null)
		{
			uint totalCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(itemID);
			if (totalCount > 0)
			{
				OnSendTakePhoto();
			}
			else
			{
				TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Encounter_ItemNoEnough", string.Empty, tempInfo.m_strName), SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, itemID);
			}
		}
		else
		{
			OnSendTakePhoto();
		}
	}

	private void OnTakePhotoSuc(GameMsgBase msg)
	{
		OnShowPhoto(false);
	}

	private void OnTakePhotoFail(GameMsgBase msg)
	{
		GameMsg_S2C_SendEncounterTakePhotoFail tempMsg = (GameMsg_S2C_SendEncounterTakePhotoFail)msg;
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(tempMsg.m_strError), null);
	}

	private void OnSendTakePhoto()
	{
		CaptureData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallbackSave);
	}

	private void OnGotoMallCart(object idObj)
	{
		// Unboxes the id passed by OnClickPhotoBtn, so the argument must be a boxed ushort.
		ushort id = (ushort)idObj;
		List<ushort> idList = new List<ushort>();
		idList.Add(id);
        CartControl.CallMallCart(CartControl.CartType.CART_TYPE_PROPS, idList);
	}

	private void OnStartPhotoCallback(CaptureDataBase data)
	{
		m_AllUI.SetActive(false);
	}

	private void OnEndPhotoCallback(CaptureDataBase data)
	{
		m_AllUI.SetActive(true);
		CaptureData tempData = new CaptureData();
		// The capture is encoded to PNG bytes before DestroyImage frees it. OnEndPhotoCallbackSave
		// does the same and then reports the photo index to the server.
		tempData.m_Bytes = data.m_Texture.EncodeToPNG();
		tempData.m_FileName = data.m_FileName;
		tempData.m_AbsoluteParentPath = data.m_AbsoluteParentPath;
		EncounterData.AddPhotoData(m_PhotoIndex, tempData);

		data.DestroyImage();
	}

	private void OnEndPhotoCallbackSave(CaptureDataBase data)
	{
		m_AllUI.SetActive(true);
		CaptureData tempData = new CaptureData();
		tempData.m_Bytes = data.m_Texture.EncodeToPNG();
		tempData.m_FileName = data.m_FileName;
		tempData.m_AbsoluteParentPath = data.m_AbsoluteParentPath;
		EncounterData.AddPhotoData(m_PhotoIndex, tempData);

		data.DestroyImage();

		GameMsg_C2S_SendEncounterTakePhoto msg = new GameMsg_C2S_SendEncounterTakePhoto();
		msg.m_PhotoIndex = m_PhotoIndex;
		MainLogic.SendMsg(msg);
	}

	private void OnClickBackBtn()
	{
		GameMsg_C2S_LeaveEncounterRoom msg = new GameMsg_C2S_LeaveEncounterRoom();
		MainLogic.SendMsg(msg);
		MainGame.maingame.StartCoroutine(EncounterData.QuitRoom());
	}

	public void OnShowPhoto(bool isShow)
	{
		m_PhotoBtn.SetActive(isShow);
		if (isShow)
		{
			// The end callbacks read m_PhotoIndex when they run, not when the capture starts.
			CaptureData.CaptureImage(OnStartPhotoCallback, OnEndPhotoCallback);
			m_PhotoIndex++;
		}
	}

	public void OnEncounterEnd()
	{
		GameMsg_C2S_EndEncounter msg = new GameMsg_C2S_EndEncounter();
		MainLogic.SendMsg(msg);
		// Tells the server the encounter is over, then hides this window.
		UIMgr.HideUI(UIID);
	}
}
