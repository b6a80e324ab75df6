/*
 * Time egg window. On show it fills the egg and extra reward lists from TimeEggData, or requests
 * the data and fills them when MSG_S2C_QueryTimeEggReward arrives. It then shows the room panel or
 * the world panel, chosen by the location passed in wndData.ExData. The room panel gets the egg
 * for the current amusement scene id, and the world panel gets the full egg list. The buttons
 * close the window, show the rules, or close it and enter the amusement hall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeEggState_Ctrl : UIWnd
{
	[SerializeField]
	private RewardUI_RewardList m_EggRewardList;

	[SerializeField]
	private RewardUI_RewardList m_ExtraRewardList;

	[SerializeField]
	private PuzzleUI_Help m_PuzzleHelp;

	[SerializeField]
	private TimeEggUI_EggList m_EggList;

	[SerializeField]
	private TimeEggStateRoom_Ctrl m_RoomPanel;

	[SerializeField]
	private TimeEggStateWorld_Ctrl m_WorldPanel;

	public override void OnShowWnd(WndData wndData)
	{
		if (TimeEggData.IsRewardLoaded)
		{
			this.InitReward();
		}
		else
		{
			TimeEggData.Request();
		}
		// ExData must be a boxed int; the unboxing cast throws otherwise.
		TimeEggData.TimeEggLocation _type = (TimeEggData.TimeEggLocation)((int)wndData.ExData);
		this.Init(_type);
		base.OnShowWnd(wndData);
	}

	private void Init(TimeEggData.TimeEggLocation uiType)
	{
		if (uiType == TimeEggData.TimeEggLocation.Room)
		{
			this.m_RoomPanel.gameObject.SetActive(true);
			this.m_WorldPanel.gameObject.SetActive(false);
			if (this.m_RoomPanel != null)
			{
				// The egg is looked up by the current amusement scene id; a null result makes the
				// room panel show its empty state.
				TimeEggInfo timeEggByID = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
				this.m_RoomPanel.Init(timeEggByID);
			}
		}
		else
		{
			this.m_RoomPanel.gameObject.SetActive(false);
			this.m_WorldPanel.gameObject.SetActive(true);
			if (this.m_WorldPanel != null)
			{
				this.m_WorldPanel.Init(TimeEggData.GetTimeEggList());
			}
		}
	}

	private void Start()
	{
		// Registered once in Start, so a reply to TimeEggData.Request fills the reward lists.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QueryTimeEggReward, new NetMsgProcessor(this.OnQueryTimeEggReward));
	}

	private void OnClickBtnClose()
	{
		UIMgr.HideUI(this.UIID);
	}

	private void OnClickBtnRule()
	{
		this.m_PuzzleHelp.gameObject.SetActive(true);
		this.m_PuzzleHelp.SetHelp(TimeEggData.EggTitle, TimeEggData.EggContent);
	}

	private void OnQueryTimeEggReward(GameMsgBase msg)
	{
		this.InitReward();
	}

	private void InitReward()
	{
		// Each list is filled by its own coroutine, so both progress in parallel, one step per
		// frame.
		base.StartCoroutine(this.InitEggRewardItemList(TimeEggData.GetRewardList(), TimeEggData.Money));
		base.StartCoroutine(this.InitExtraRewardItemList(TimeEggData.GetExtraRewardList(), TimeEggData.ExtraMoney));
	}

	/// <summary>
	/// Steps the list's enumerator once per frame, running it under this window's coroutine.
	/// </summary>
	private IEnumerator InitEggRewardItemList(List<RewardItemElem> rewardList, int money)
	{
		IEnumerator listInit = this.m_EggRewardList.InitItemList(rewardList, money);
		while (listInit.MoveNext())
		{
			yield return null;
		}
	}

	private IEnumerator InitExtraRewardItemList(List<RewardItemElem> rewardList, int money)
	{
		IEnumerator listInit = this.m_ExtraRewardList.InitItemList(rewardList, money);
		while (listInit.MoveNext())
		{
			yield return null;
		}
	}

	private void OnClickGoAmusementHall()
	{
		UIMgr.HideUI(this.UIID);
		if (CSceneBehaviour.Current != null)
		{
			// Enters the hall only if the current scene object carries a WorldScene component.
			WorldScene component = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if (component != null)
			{
				component.EnterBuilding(UIFlag.UI_AmusementHall);
			}
		}
	}
}
