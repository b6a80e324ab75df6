using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LanternStroyUI_Control : UIWnd
{
	[SerializeField]
	private UILabel m_NpcName;
	
	[SerializeField]
	private UILabel m_StroyLine;
	
	[SerializeField]
	private Camera m_ShowCamera;
	
	[SerializeField]
	private Transform m_ShowBoxTL;
	
	[SerializeField]
	private Transform m_ShowBoxBR;
	
	private LanternStroyWndParam m_Param;

	private NewPlayer curNpc;

	/// <summary>
	/// Index into LanternData.m_StroyLineList of the line on screen.
	/// </summary>
	private int m_LineIndex = 0;
	
	/// <summary>
	/// NPC models keyed by NPC id, built once per show and destroyed in DestroyNpc.
	/// </summary>
	private Dictionary<byte, NewPlayer> m_NpcDic = new Dictionary<byte, NewPlayer>();
	
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail, OnGetInstanceZoneInfoFail);
	}
	
	public override void OnShowWnd(WndData wndData)
	{
		if (wndData != null && wndData.ExData != null)
		{
			m_Param = (LanternStroyWndParam)wndData.ExData;
			StartCoroutine(PrepareNpc());
		}
	}
	
	public override void OnHideWnd()
	{
		m_NpcName.text = string.Empty;
		m_StroyLine.text = string.Empty;
		DestroyNpc();
		base.OnHideWnd();
	}

	private void OnClickSkipBtn()
	{
		// Ending the story routes by story type. Type 1 returns to the world or zone window it
		// came from with star dust opened. Type 2 clears the zone's story flag and requests zone
		// info. Type 3 clears the stage's story flag and opens the zone with the carried param,
		// and type 4 opens the zone with that param directly.
		LanternData.ClearLanternStoryData();

		if (m_Param.m_StroyType == 1)
		{
			LanternData.m_StarDustStroy = false;
			if (m_Param.m_UIFrom.UIID == UIFlag.UI_LanternWorld)
			{
				UIMgr.ShowUISync(m_Param.m_UIFrom.UIID, true, UIID);
			}
			else if (m_Param.m_UIFrom.UIID == UIFlag.UI_LanternZone)
			{
				LanternZoneWndParam wndParam = new LanternZoneWndParam();
				wndParam.m_EnterZoneType = 0;
				wndParam.m_CurStage = LanternData.m_ChoosedStage;
				wndParam.m_NextStage = LanternData.m_ChoosedStage;
				wndParam.m_AutoStart = false;
				wndParam.m_OpenDust = true;
				UIMgr.ShowUISync(m_Param.m_UIFrom.UIID, wndParam, UIID);
			}
		}
		else if (m_Param.m_StroyType == 2)
		{
			LanternInstanceZoneBriefInfo briefinfo = LanternData.GetZoneBriefInfoByIndex(LanternData.m_ChoosedZone);
			if (briefinfo != null)
			{
				briefinfo.m_HasStory = false;
			}
			GameMsg_C2S_RequestInstanceZoneInfo getZoneInfo = new GameMsg_C2S_RequestInstanceZoneInfo();
			getZoneInfo.m_ZoneIndex = LanternData.m_ChoosedZone;
			MainLogic.SendMsg(getZoneInfo);
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
		}
		else if (m_Param.m_StroyType == 3)
		{
			LanternZoneStageBriefInfo briefstageinfo = LanternData.GetStageBriefInfoByIndex(m_Param.m_StageID);
			if (briefstageinfo != null)
			{
				briefstageinfo.m_HasStory = false;
			}
			UIMgr.ShowUISync(UIFlag.UI_LanternZone, m_Param.m_Param, UIID);
		}
		else if (m_Param.m_StroyType == 4)
		{
			UIMgr.ShowUISync(UIFlag.UI_LanternZone, m_Param.m_Param, UIID);
		}
	}

	private void OnClickNext()
	{
		m_LineIndex ++;
		SetLine(m_LineIndex);
	}

	private void PrepareLine()
	{
		m_LineIndex = 0;
		SetLine(m_LineIndex);
	}

	private void SetLine(int index)
	{
		// Any index outside the list, including the first one past the end, finishes the story, so
		// an empty list ends it as soon as it is shown.
		if (index >= 0 && index < LanternData.m_StroyLineList.Count)
		{
			LanternStroyInfo stroy = LanternData.m_StroyLineList[index];
			if (stroy != null)
			{
				// All portrait cameras are torn down before the next speaker's is made, so only
				// one portrait shows.
				if (curNpc != null)
				{
					curNpc.DestroyUIHalfBodyCamera();
				}
				foreach (KeyValuePair<byte, NewPlayer> npc in m_NpcDic)
				{
					npc.Value.DestroyUIHalfBodyCamera();
				}
				string npcname = string.Empty;
				// A nonzero id uses the NPC's name and its colour scheme; an id without a built
				// model leaves the previous curNpc as the speaker.
				if (stroy.m_NpcID != 0)
				{
					LanternNpcData npcData = StaticData.LanternMgr.GetLanternNpcInfoByID(stroy.m_NpcID);
					if (npcData != null)
					{
						m_NpcName.color = new Color(95f / 255f, 245f / 255f, 1f, 1f);
						m_NpcName.effectColor = new Color(0f, 30f / 255f, 108f / 255f, 1f);
						m_StroyLine.color = new Color(95f / 255f, 245f / 255f, 1f, 1f);
						m_StroyLine.effectColor = new Color(0f, 30f / 255f, 108f / 255f, 1f);
						npcname = npcData.m_NpcName;
						
						if (m_NpcDic.ContainsKey(stroy.m_NpcID))
						{
							curNpc = m_NpcDic[stroy.m_NpcID];
						}
					}
				}
				else if (stroy.m_NpcID == 0)
				{
					m_NpcName.color = Color.white;
					m_NpcName.effectColor = Color.black;
					m_StroyLine.color = Color.white;
					m_StroyLine.effectColor = Color.black;
					npcname = NewPlayer.MainPlayer.RoleAttr.RoleName;

					curNpc = NewPlayer.MainPlayer;
				}

				m_NpcName.text = npcname;

				if (curNpc != null)
				{
					curNpc.CreateUIHalfBodyCamera(m_ShowBoxTL.position, m_ShowBoxBR.position, m_ShowCamera);
				}
				m_StroyLine.text = stroy.m_StroyLine;
			}
		}
		else
		{
			OnClickSkipBtn();
		}
	}

	private IEnumerator PrepareNpc()
	{
		IEnumerator itor = null;
		
		foreach (byte npcid in LanternData.m_StroyNpcList)
		{
			LanternNpcData npcData = StaticData.LanternMgr.GetLanternNpcInfoByID(npcid);
			if (npcData != null)
			{
				NewPlayer npc = null;
				BriefAttr attr = new BriefAttr();
				attr.m_strRoleName = npcData.m_NpcName;
				byte sex = npcData.m_NpcSex;
				attr.m_bIsBoy = sex == 1 ? true : false;
				npc = NewPlayer.CreateLogic(attr, true);
				
				itor = npc.CreatePhysics(false, PhysicsType.NPCLantern, npcid);
				while (itor.MoveNext())
				{
					yield return null;
				}
				
				Vector3 vec = npc.transform.position;
				// Each NPC is moved along x by its id times 10000 so the models sit apart; e.g. id
				// 3 goes to x = 30000.
				vec.x = npcid * 10000;
				npc.transform.position = vec;

				// Dictionary.Add throws on a duplicate id, so each id must appear only once in the
				// NPC list.
				m_NpcDic.Add(npcid, npc);
			}
		}

		PrepareLine();

		// Marks the window ready only after all models exist and the first line is set.
		ReadyShow = true;
	}
	
	private void DestroyNpc()
	{
		if (curNpc != null)
		{
			curNpc.DestroyUIHalfBodyCamera();
			curNpc = null;
		}

		foreach (KeyValuePair<byte, NewPlayer> npc in m_NpcDic)
		{
			NewPlayer player = npc.Value;
			// Destruction runs on MainGame.maingame, so it continues after this window is hidden.
			MainGame.maingame.StartCoroutine(player.DestroyPlayer());
		}
		
		m_NpcDic.Clear();
	}

	private void OnGetInstanceZoneInfo(GameMsgBase msg)
	{
		LanternZoneWndParam param = new LanternZoneWndParam();
		param.m_EnterZoneType = 0;
		param.m_CurStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
		param.m_NextStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
		param.m_AutoStart = false;
		UIMgr.ShowUISync(UIFlag.UI_LanternZone, param, UIID);
	}

	private void OnGetInstanceZoneInfoFail(GameMsgBase msg)
	{
		GameMsg_S2C_SendInstanceZoneInfoFail respone = (GameMsg_S2C_SendInstanceZoneInfoFail)msg;
		string tips = SystemTips.GetTipsContent(respone.m_strError);
		TipsBoxControl.ShowOKTipsBox(tips);
	}
}
