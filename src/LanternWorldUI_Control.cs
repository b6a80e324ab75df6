/*
 * Runs the lantern world screen. On show it docks the media player and message box, shows the line
 * name and initializes lantern info, and it opens star dust when ExData is true. Server replies to
 * zone-info and story requests then move the player into a zone building or the story window. When
 * a story request fails, it falls back to zone info or star dust.
 */
using UnityEngine;

public class LanternWorldUI_Control : UIWnd
{
	[SerializeField]
	private Transform m_MediaPlayerDock;
	
	[SerializeField]
	private Transform m_MsgBoxDock;
	
	[SerializeField]
	private UILabel m_CurrentLine;
	
	[SerializeField]
	private LanternInfoUI_Control m_LanternControl;

	public override void OnShowWnd(WndData wndData)
	{
		MediaPlayerControl.AttachMedia(m_MediaPlayerDock);
		MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
		m_CurrentLine.text = NewPlayer.MainPlayer.RoleAttr.CurLineName;
		
		m_LanternControl.InitLanternInfo();
		
		base.OnShowWnd(wndData);

		if (wndData != null && wndData.ExData != null)
		{
			// ExData must be a bool here; the story window passes true when it sends the player
			// back.
			bool openStarDust = (bool)wndData.ExData;
			if (openStarDust)
			{
				OpenStarDust();
			}
		}
	}
	
	public override void OnHideWnd()
	{
		MediaPlayerControl.DettachMedia();
		MsgBoxUI_BoxCtrl.DettachMsgBox();
		base.OnHideWnd();
	}

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail, OnGetInstanceZoneInfoFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryRes, OnGetLanternStory);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
	}

	public void OpenStarDust()
	{
		// Triggers the info control's dust button handler by message, and does nothing if it has
		// none.
		m_LanternControl.SendMessage("OnClickDustBtn", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Zone info opens the zone building at the zone's current stage with normal entry and no auto
	/// start, but only when the current scene has a LanternScene.
	/// </summary>
	private void OnGetInstanceZoneInfo(GameMsgBase msg)
	{
		if (CSceneBehaviour.Current != null)
		{
			LanternScene curScene = CSceneBehaviour.Current.gameObject.GetComponent<LanternScene>();
			if (curScene != null)
			{
				LanternZoneWndParam param = new LanternZoneWndParam();
				param.m_EnterZoneType = 0;
				param.m_CurStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
				param.m_NextStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
				param.m_AutoStart = false;
				curScene.EnterBuilding(UIFlag.UI_LanternZone, param);
			}
		}
	}

	private void OnGetInstanceZoneInfoFail(GameMsgBase msg)
	{
		GameMsg_S2C_SendInstanceZoneInfoFail respone = (GameMsg_S2C_SendInstanceZoneInfoFail)msg;
		string tips = SystemTips.GetTipsContent(respone.m_strError);
		TipsBoxControl.ShowOKTipsBox(tips);
	}

	private void OnGetLanternStory(GameMsgBase msg)
	{
		GameMsg_S2C_RequestLanternStoryRes respone = (GameMsg_S2C_RequestLanternStoryRes)msg;
		LanternStroyWndParam param = new LanternStroyWndParam();
		param.m_StroyType = respone.m_StoryType;
		param.m_ZoneID = respone.m_ZoneID;
		param.m_StageID = respone.m_StageID;
		// The story window reads this caller to decide where to return for type 1.
		param.m_UIFrom = this;
		
		// Type 2 opens the story through the scene's building entry, and type 1 shows it directly
		// over this window; other types are ignored here.
		if (respone.m_StoryType == 2)
		{
			if (CSceneBehaviour.Current != null)
			{
				LanternScene curScene = CSceneBehaviour.Current.gameObject.GetComponent<LanternScene>();
				if (curScene != null)
				{
					curScene.EnterBuilding(UIFlag.UI_LanternStory, param);
				}
			}
		}
		else if (respone.m_StoryType == 1)
		{
			UIMgr.ShowUISync(UIFlag.UI_LanternStory, param, UIID);
		}
	}

	private void OnGetLanternStoryFail(GameMsgBase msg)
	{
		GameMsg_S2C_RequestLanternStoryFail respone = (GameMsg_S2C_RequestLanternStoryFail)msg;
		Debug.Log(respone.m_strError);

		// On failure the flow continues as if the story were done: type 2 fetches zone info, and
		// type 1 clears the star dust story flag and opens star dust.
		if (respone.m_StoryType == 2)
		{
			GameMsg_C2S_RequestInstanceZoneInfo getZoneInfo = new GameMsg_C2S_RequestInstanceZoneInfo();
			getZoneInfo.m_ZoneIndex = LanternData.m_ChoosedZone;
			MainLogic.SendMsg(getZoneInfo);
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
		}
		else if (respone.m_StoryType == 1)
		{
			LanternData.m_StarDustStroy = false;
			OpenStarDust();
		}
	}

	private void OnClickBackToWorld()
	{
		BackToWorldData backWorldData = new BackToWorldData();
		MainGame.maingame.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, backWorldData));
	}
}
