/*
 * Shows the lantern stage result screen and routes the player onward. OnShowWnd fills stars, the
 * win or lose state, player scores and target progress from LanternData. The buttons then do one
 * of three things: rebuild the lantern zone through ReturnToCurZone with a freshly built m_Param,
 * retry the stage, or spend an item to skip it. Server replies arrive through the handlers
 * registered in Start. Only the room host sees these buttons; other players leave through the
 * close handler.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class LanternStageScoreUI_Control : UIWnd
{
	[SerializeField]
	private PlayMakerFSM m_ResFsm;

	[SerializeField]
	private UIImageButton m_BtnReplay;

	[SerializeField]
	private UIImageButton m_BtnNext;
	
	[SerializeField]
	private UIImageButton m_BtnSkip;
	
	[SerializeField]
	private GameObject m_FriendInfo;

	[SerializeField]
	private UILabel m_MyName;

	[SerializeField]
	private UILabel m_MyScore;

	[SerializeField]
	private UILabel m_MyExp;
	
	[SerializeField]
	private UILabel m_FriendName;
	
	[SerializeField]
	private UILabel m_FriendScore;

	[SerializeField]
	private UILabel m_StageTarget;

	/// <summary>
	/// Zone window settings built by the click and skip-success handlers and read by
	/// ReturnToCurZone, so they must be set before that coroutine starts.
	/// </summary>
	private LanternZoneWndParam m_Param;

	public override void OnShowWnd (WndData wndData)
	{
		InitStageEndInfo();

		base.OnShowWnd (wndData);
	}
	
	public override void OnHideWnd ()
	{
		base.OnHideWnd ();
	}

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RepeatLanternStageSuc, OnSkipStageSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RepeatLanternStageFail, OnSkipStageFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStageFail, OnEnterStageFail);
	}

	private void InitStageEndInfo()
	{
		if (m_ResFsm != null)
		{
			// The result animation's FSM reads the star count, so it is written before the Win or
			// Lose event is sent.
			FsmInt starCount = m_ResFsm.FsmVariables.GetFsmInt("StarCount");
			starCount.Value = LanternData.m_Star;
			if (LanternData.m_IsSuc)
			{
				m_ResFsm.SendEvent("Win");
				m_BtnReplay.gameObject.SetActive(true);
				m_BtnNext.gameObject.SetActive(true);
				m_BtnSkip.gameObject.SetActive(false);
			}
			else
			{
				m_ResFsm.SendEvent("Lose");
				m_BtnReplay.gameObject.SetActive(true);
				m_BtnNext.gameObject.SetActive(false);
				m_BtnSkip.gameObject.SetActive(true);
			}
		}

		// Non-hosts lose every button, overriding the win or lose choice above.
		if (!RoomData.IsHost)
		{
			m_BtnReplay.gameObject.SetActive(false);
			m_BtnNext.gameObject.SetActive(false);
			m_BtnSkip.gameObject.SetActive(false);
		}
		
		m_FriendInfo.SetActive(false);
		// An entry with m_Pos 0 fills the player's own row and m_Pos 1 fills the friend row, which
		// stays hidden unless such an entry exists; other positions are ignored.
		foreach(LanternStageEndInfo playerInfo in LanternData.m_PlayerScore)
		{	
			if (playerInfo.m_Pos == 0)
			{
				m_MyName.text = playerInfo.m_Name;
				m_MyScore.text = playerInfo.m_Score.ToString();
				m_MyExp.text = LanternData.m_Exp.ToString();
			}
			else if (playerInfo.m_Pos == 1)
			{
				m_FriendInfo.SetActive(true);
				m_FriendName.text = playerInfo.m_Name;
				m_FriendScore.text = playerInfo.m_Score.ToString();
			}
		}
		
		// Builds one line per target: description, separator, achieved score in one colour tag if
		// achieved and another if not, then the requested score, e.g. "desc   -   1200/1000".
		StringBuilder tempInfo = new StringBuilder();
		foreach(LanternTargetInfo targetInfo in LanternData.m_TargetInfo)
		{
			tempInfo.Append(targetInfo.m_TargetDes);
			tempInfo.Append("   -   ");
			if (targetInfo.m_IsAchieve)
			{
				tempInfo.Append("[35FF78]");
			}
			else
			{
				tempInfo.Append("[FF5F15]");
			}
			tempInfo.Append(targetInfo.m_ScoreAchieve);
			tempInfo.Append("[-][FFD61D]/");
			tempInfo.Append(targetInfo.m_ScoreRequest);
			tempInfo.Append("[-]\n");
		}
		m_StageTarget.text = tempInfo.ToString();
	}

	private void FinishShowStar()
	{
		if (LanternData.m_RewardList.Count > 0 || LanternData.m_Money > 0)
		{
			RewardWndParam param = new RewardWndParam();
			param.m_type = RewardWndType.RoomEndReward;
			param.m_money = LanternData.m_Money;
			param.m_rewards = LanternData.m_RewardList;

			UIMgr.ShowUISync(UIFlag.UI_Reward, param);
		}
	}

	private void OnClickCloseBtn()
	{
		// The host rebuilds the zone with enter type 1 after a win and 2 after a loss. The next
		// stage is the newly activated one only on a win where that index passes
		// CheckLanternStageByIndex; otherwise the current stage is kept.
		if (RoomData.IsHost)
		{
			m_Param = new LanternZoneWndParam();
			if (LanternData.m_IsSuc)
			{
				m_Param.m_EnterZoneType = 1;
			}
			else
			{
				m_Param.m_EnterZoneType = 2;
			}
			m_Param.m_StarCount = LanternData.m_Star;
			m_Param.m_CurStage = LanternData.m_ChoosedStage;
			if (LanternData.m_IsSuc && LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
			{
				m_Param.m_NextStage = LanternData.m_NewActivedStage;
			}
			else
			{
				m_Param.m_NextStage = LanternData.m_ChoosedStage;
			}
			m_Param.m_AutoStart = false;
			// Runs on MainGame.maingame, not on this window, because ReturnToCurZone calls
			// UIMgr.DestoryAllUI midway.
			MainGame.maingame.StartCoroutine(ReturnToCurZone(LanternData.m_IsSuc));
		}
		else
		{
			// Non-hosts clear stage data and leave the room. With lantern open they go straight to
			// the lantern world if base info is synced, or else request it and wait. With lantern
			// closed they return to the main world.
			if (StaticData.SysMgr.m_OpenLantern)
			{
				LanternData.ClearLanternData();
				RoomData.DestroyRoom();
				if (LanternData.m_HasSync)
				{
					MainGame.maingame.StartCoroutine(MainLogic.SwitchToLanternWorld());
				}
				else
				{
					GameMsg_C2S_RequestLanternBaseInfo getBaseInfo = new GameMsg_C2S_RequestLanternBaseInfo();
					getBaseInfo.m_nPhoneOS = (byte)GlobalFunc.GetPhoneOS();
					MainLogic.SendMsg(getBaseInfo);
					MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetLanternBaseInfoResult);
				}
			}
			else
			{
				BackToWorldData backWorldData = new BackToWorldData();
				RoomData.DestroyRoom();
				MainGame.maingame.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, backWorldData));
			}
		}
	}

	private void OnClickNextBtn()
	{
		m_Param = new LanternZoneWndParam();
		m_Param.m_EnterZoneType = 1;
		m_Param.m_StarCount = LanternData.m_Star;
		m_Param.m_CurStage = LanternData.m_ChoosedStage;
		// Auto start is set only when the newly activated stage is valid; otherwise the zone
		// reopens on the current stage without starting.
		if (LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
		{
			m_Param.m_NextStage = LanternData.m_NewActivedStage;
			m_Param.m_AutoStart = true;
		}
		else
		{
			m_Param.m_NextStage = LanternData.m_ChoosedStage;
			m_Param.m_AutoStart = false;
		}
		MainGame.maingame.StartCoroutine(ReturnToCurZone(true));
	}

	private void OnClickReplayBtn()
	{
		// A retry needs the stage's crystal cost in hand; when short, a yes/no box offers the
		// crystal trade window through BuyCrystal.
		if (LanternData.m_CurCrystalCount >= LanternData.m_CurStageInfo.m_CrystalNeed)
		{
			// Boss stages, or stages with help props, go through the help-prop window first.
			// Otherwise the room is destroyed and an enter request for the same stage is sent,
			// waiting for success or failure.
			if (LanternData.m_CurStageInfo.m_IsBossStage || LanternData.m_StageHelpPropList.Count > 0)
			{
				UIMgr.ShowUISync(UIFlag.UI_LanternHelpProp, null);
			}
			else
			{
				RoomData.DestroyRoom();
				GameMsg_C2S_RequestEnterStage enterStage = new GameMsg_C2S_RequestEnterStage();
				enterStage.m_StageIndex = LanternData.m_ChoosedStage;
				MainLogic.SendMsg(enterStage);
				MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_EnterStageSuc, GameMsgType.MSG_S2C_EnterStageFail);
			}
		}
		else
		{
			string needStr = LanternData.m_CurStageInfo.m_CrystalNeed.ToString();
			string tips = SystemTips.GetTipsContent("LanternCrystal_NotEnough", string.Empty, needStr);
			TipsBoxControl.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_Buy"), BuyCrystal, null, null, null);
		}
	}

	private void OnClickSkipBtn()
	{
		string itemname = string.Empty;
		CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(LanternData.m_CurStageInfo.m_SkipItemID);
		if (itemInfo != null)
		{
			itemname = itemInfo.m_strName;
		}
		string skipStr = LanternData.m_CurStageInfo.m_SkipItemNeed.ToString();
		string temTips = SystemTips.GetTipsContent("LanternStage_SkipStage", string.Empty, skipStr, itemname);
		TipsBoxControl.ShowYesNoTipsBox(temTips, BuyStage, null);
	}

	private void BuyStage()
	{
		// Sends the skip request when the player holds the skip item; otherwise offers to buy it,
		// passing the item id on to OnGotoMallCart.
		if (ItemExistChecking(LanternData.m_CurStageInfo.m_SkipItemID))
		{
			GameMsg_C2S_RequestSkipStage skip = new GameMsg_C2S_RequestSkipStage();
			skip.m_StageIndex = LanternData.m_CurStageInfo.m_StageIndex;
			MainLogic.SendMsg(skip);
		}
		else
		{
			string itemname = string.Empty;
			CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(LanternData.m_CurStageInfo.m_SkipItemID);
			if (itemInfo != null)
			{
				itemname = itemInfo.m_strName;
			}
			string buySkipStr = SystemTips.GetTipsContent("LanternStage_BuySkipStage", string.Empty, itemname);
			TipsBoxControl.ShowYesNoTipsBox(buySkipStr,
				SystemTips.GetTipsContent("All_Buy"),
				OnGotoMallCart,
				LanternData.m_CurStageInfo.m_SkipItemID);
		}
	}

	private bool ItemExistChecking(ushort id)
	{
		bool exist = false;
		PlayerItem PlayerInfo = NewPlayer.MainPlayer.RoleItem;
		if (PlayerInfo != null)
		{
			CItemBase Item = PlayerInfo.GetItemByType(id);
			if (Item != null)
			{
				exist = true;	
			}
		}
		return exist;
	}

	private void OnGotoMallCart(object idObj)
	{
		ushort id = (ushort)idObj;
		int cartId = (int)CartControl.CartType.CartType_Lantern;
		List<ushort> buyItem = new List<ushort>();
		buyItem.Add(id);

		CartControl.CallMallCart((CartControl.CartType)cartId, buyItem);
	}

	private void BuyCrystal(object ob)
	{
		UIMgr.ShowUISync(UIFlag.UI_LanternCrystalTrade, null);
	}

	/// <summary>
	/// A successful skip is routed like a win: enter type 1 and the end story may be shown, but the
	/// next stage never auto-starts.
	/// </summary>
	private void OnSkipStageSuc(GameMsgBase msg)
	{
		m_Param = new LanternZoneWndParam();
		m_Param.m_EnterZoneType = 1;
		m_Param.m_StarCount = LanternData.m_Star;
		m_Param.m_CurStage = LanternData.m_ChoosedStage;
		if (LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
		{
			m_Param.m_NextStage = LanternData.m_NewActivedStage;
		}
		else
		{
			m_Param.m_NextStage = LanternData.m_ChoosedStage;
		}
		m_Param.m_AutoStart = false;
		MainGame.maingame.StartCoroutine(ReturnToCurZone(true));
	}

	private void OnSkipStageFail(GameMsgBase msg)
	{
		GameMsg_S2C_SkipStageFail respone = (GameMsg_S2C_SkipStageFail)msg;
		string tips = SystemTips.GetTipsContent(respone.m_strError);
		TipsBoxControl.ShowOKTipsBox(tips);
	}

	private void OnEnterStageFail(GameMsgBase msg)
	{
		GameMsg_S2C_EnterStageFail respone = (GameMsg_S2C_EnterStageFail)msg;
		// Error type 11 gets no tip box; every other failure shows the server's error text.
		if (respone.m_ErrorType != 11)
		{
			string tips = SystemTips.GetTipsContent(respone.m_strError);
			TipsBoxControl.ShowOKTipsBox(tips);
		}
	}

	/// <summary>
	/// Leaves the stage for the lantern zone. It destroys the room, shows the switching screen,
	/// clears all UI, loads the lantern map, then attaches a LanternScene and announces the player.
	/// If an end story exists and showstory is set, the story is requested and m_Param is parked in
	/// LanternData.m_TempParam; otherwise the zone window opens at once with m_Param. Either way,
	/// stage-end data is cleared and the switching screen hidden.
	/// </summary>
	private IEnumerator ReturnToCurZone(bool showstory)
	{
		RoomData.DestroyRoom();
		
		IEnumerator itor = SwitchingControl.ShowSwitching();
		while (itor.MoveNext())
		{
			yield return null;
		}
		
		UIMgr.DestoryAllUI();
		AnimationLoader.ClearStageSceneAnimation();
		itor = SceneLoader.LoadStageScene("map_of_Lantern");
		while (itor.MoveNext())
		{
			yield return null;
		}
		
		LanternScene curScene = null;
		if (CSceneBehaviour.Current != null)
		{
			curScene = CSceneBehaviour.Current.gameObject.AddComponent<LanternScene>();
			curScene.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);
		}

		if (LanternData.m_HasEndStroy && showstory)
		{
			LanternData.m_TempParam = m_Param;
			GameMsg_C2S_RequestLanternStory getStory = new GameMsg_C2S_RequestLanternStory();
			getStory.m_StoryType = 4;
			getStory.m_ZoneID = LanternData.m_CurZoneInfo.m_ZoneIndex;
			getStory.m_StageID = LanternData.m_ChoosedStage;
			MainLogic.SendMsg(getStory);
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail);
		}
		else
		{
			itor = curScene.InBuilding(UIFlag.UI_LanternZone, m_Param);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		LanternData.ClearLanternStageEndData();

		SwitchingControl.HideSwitching();
	}
}
