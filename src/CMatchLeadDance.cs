/*
 * Moves dancers between stage stand positions when the lead changes, over about mSwitchTime
 * seconds. InitLead caches the stage scene and records each room slot's current stand position. In
 * single mode, UpdateLead swaps the new lead with the old lead. In other modes, it regroups both
 * teams around the leading team. Both paths only set a target position and a velocity for each
 * slot, and OnUpdate steps players each frame until they arrive.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMatchLeadDance
{
	/// <summary>
	/// Gates UpdateLead's single-mode path and OnUpdate; set when the stage has more than two
	/// dancers, or in team mode.
	/// </summary>
	bool mValid = false;
	StageScene mStageScene;
	RoomTeamColor m_LeaderTeam;
	int m_DancerCount;
	
	int mLeadRoomPos = -1;
	/// <summary>
	/// Seconds a switch takes; each velocity is the distance to travel divided by this.
	/// </summary>
	float mSwitchTime = 0.4f;
	/// <summary>
	/// Per room slot (0-3), the stand position the slot is heading to; 0 is the lead spot and -1
	/// marks a slot with no player.
	/// </summary>
	int[] mStandPos = new int[4];
	/// <summary>
	/// Per-slot velocity; zero means the slot has no move in progress.
	/// </summary>
	Vector3[] mSwitchSpeed = new Vector3[4];
	
	public CMatchLeadDance()
	{
		
	}
	
	public void InitLead()
	{
		mStageScene = CSceneBehaviour.Current.GetComponent<StageScene>();
		m_DancerCount = RoomData.DancerCount();
		if(mStageScene != null && mStageScene.DancerCount > 2)
		{
			mValid = true;
		}
		
		if(RoomData.DanceMode == RoomDanceMode.TEAM)
		{
			InitTeamLead();
		}
		
		if(mValid)
		{
			for(int i=0; i<4; i++)
			{
				int pos = mStageScene.GetStagePos(i);
				mStandPos[i] = pos;
				mSwitchSpeed[i] = Vector3.zero;
				if(pos == 0)
				{
					// Whichever slot starts on stand position 0 is taken as the current lead.
					mLeadRoomPos = i;
				}
			}
		}
	}
	
	void InitTeamLead()
	{
		mValid = true;
		m_LeaderTeam = RoomTeamColor.RED;
	}
	
	public void UpdateLead(int leadRoomPos)
	{
		RoomDanceMode danceMode = RoomData.DanceMode;
		switch(danceMode)
		{
		case RoomDanceMode.SINGLE:
		{
			if(mValid)
			{
				NewPlayer leadRolePlayer = RoomData.GetRoomPlayerByPos(leadRoomPos);
				if(leadRolePlayer != null && mStageScene != null && mLeadRoomPos != leadRoomPos)
				{
					Vector3 pos = mStageScene.GetStandPosition(0);
					// The new lead heads to spot 0 while the old lead takes the new lead's former
					// spot, so the two swap places.
					mSwitchSpeed[leadRoomPos] = (pos - leadRolePlayer.transform.position)/mSwitchTime;
					leadRolePlayer = RoomData.GetRoomPlayerByPos(mLeadRoomPos);
					if(leadRolePlayer != null)
					{
						// This copy must come before the new lead's entry is overwritten with 0
						// below.
						mStandPos[mLeadRoomPos] = mStandPos[leadRoomPos];
						pos = mStageScene.GetStandPosition(mStandPos[leadRoomPos]);
						mSwitchSpeed[mLeadRoomPos] = (pos - leadRolePlayer.transform.position)/mSwitchTime;
					}
					else
					{
						mStandPos[mLeadRoomPos] = -1;
						mSwitchSpeed[mLeadRoomPos] = Vector3.zero;
					}
					mStandPos[leadRoomPos] = 0;
					mLeadRoomPos = leadRoomPos;
				}
			}
		}break;
		default:
		{
			RoomPlayer danceInfo = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, leadRoomPos);
			UpdateTeamLead(danceInfo.TeamColor);
		}break;
		}
	}
	
	void UpdateTeamLead(RoomTeamColor teamColor)
	{
		if(m_LeaderTeam != teamColor)
		{
			// Indexed by team color cast to int; only indices 1 and 2 get lists.
			List<RoomPlayer>[] teamPlayerInfo = new List<RoomPlayer>[3];
			Dictionary<int, RoomPlayer> playerPos = new Dictionary<int, RoomPlayer>();
			for(int i=1; i<3; i++)
			{
				if(teamPlayerInfo[i] == null)
				{
					teamPlayerInfo[i] = new List<RoomPlayer>();
				}
			}
			for(int i=0; i<4; i++)
			{
				RoomPlayer danceInfo = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
				if(danceInfo != null)
				{
					teamPlayerInfo[(int)danceInfo.TeamColor].Add(danceInfo);
					playerPos.Add(i, danceInfo);
				}
			}
			bool isLead = true;
			// Example: with 4 dancers the leading team fills spots 0 and 1 and the other team
			// fills 2 and 3; with 2 dancers they take 0 and 1.
			int skirmishDancerNum = m_DancerCount;
			if(m_DancerCount > 2)
			{
				skirmishDancerNum = 2;
			}
			else
			{
				skirmishDancerNum = 1;
			}
			for(int i=1; i<3; i++)
			{
				RoomPlayer danceInfo = null;
				isLead = i == (int)teamColor;
				for(int j=0; j<teamPlayerInfo[i].Count; j++)
				{
					int playerRoomPos = 0;
					danceInfo = teamPlayerInfo[i][j];
					// Recovers the room slot of this player by matching the reference.
					foreach(KeyValuePair<int, RoomPlayer> dic in playerPos)
					{
						if(dic.Value == danceInfo)
						{
							playerRoomPos = dic.Key;
						}
					}

					Vector3 pos = Vector3.zero;
					if(isLead)
					{
						pos = mStageScene.GetStandPosition(j);
						mStandPos[playerRoomPos] = j;
					}
					else
					{
						pos = mStageScene.GetStandPosition(j+skirmishDancerNum);
						mStandPos[playerRoomPos] = j+skirmishDancerNum;
					}
					NewPlayer leadRolePlayer = RoomData.GetRoomPlayerByPos(playerRoomPos);
					if(leadRolePlayer != null)
					{
						mSwitchSpeed[playerRoomPos] = (pos - leadRolePlayer.transform.position)/mSwitchTime;
					}
				}
			}
			m_LeaderTeam = teamColor;
		}
	}
	
	public void OnUpdate(float deltaTime)
	{
		if(mValid)
		{
			for(int i=0; i<4; i++)
			{
				if(!Mathf.Approximately(mSwitchSpeed[i].magnitude, 0))
				{
					NewPlayer player = RoomData.GetRoomPlayerByPos(i);
					if(player != null)
					{
						Vector3 pos = mStageScene.GetStandPosition(mStandPos[i]);
						Vector3 dis = pos - player.transform.position;
						Vector3 curPos = mSwitchSpeed[i]*deltaTime;
						// Snaps to the target instead of overshooting; for example, a speed of 5
						// with deltaTime 0.1 gives a step of 0.5, so a remaining distance of 0.3
						// snaps and stops.
						if(dis.magnitude > curPos.magnitude)
						{
							player.transform.position += curPos;
						}
						else
						{
							player.transform.position = pos;
							mSwitchSpeed[i] = Vector3.zero;
						}
					}
				}
			}
		}
	}
}
