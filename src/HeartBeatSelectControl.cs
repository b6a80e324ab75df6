/*
 * Places and shows the partner-choice markers over the dancers of a heart-beat stage, and plays
 * the mutual-choice result. InitSelectItem puts one marker at each seated player's screen spot,
 * boys filling m_SelectBoy and girls m_SelectGirl in seat order. ShowSelectItem re-runs that
 * placement and shows only the markers of the sex opposite to the local player. HideSelectItem is
 * the callback the markers use once a choice is sent.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeartBeatSelectControl : MonoBehaviour
{
	[SerializeField]
	private Camera m_MainCamera;

	[SerializeField]
	private HeartBeatSelectItem[] m_SelectBoy;

	[SerializeField]
	private HeartBeatSelectItem[] m_SelectGirl;

	public void InitSelectItem()
	{
		StageScene stageScene = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
		if (stageScene != null)
		{
			int num = 0;
			// Boys index from num and girls from num2 - 2, so both start at slot 0. For seats boy,
			// girl, girl the boy takes slot 0 and the girls take slots 0 and 1. Each array needs
			// as many entries as there are seated players of that sex.
			int num2 = 2;
			for (int i = 0; i < 4; i++)
			{
				NewPlayer roomPlayerByPos = RoomData.GetRoomPlayerByPos(i);
				if ((Object)roomPlayerByPos != (Object)null)
				{
					Vector3 position = Vector3.zero;
					if (roomPlayerByPos.RoleAttr.IsBoy)
					{
						// The player's world position goes through the stage's screen conversion
						// and then back out through this UI camera. Depth is flattened and local y
						// is pinned to -100, so only x follows the player.
						position = m_MainCamera.ScreenToWorldPoint(stageScene.GetTransScreenPos(roomPlayerByPos.transform.position));
						position.z = 0f;
						m_SelectBoy[num].transform.position = position;
						Vector3 localPosition = m_SelectBoy[num].transform.localPosition;
						localPosition.y = -100f;
						m_SelectBoy[num].transform.localPosition = localPosition;
						m_SelectBoy[num].InitSelectItem(roomPlayerByPos.RoleAttr.RoleID, this);
						num++;
					}
					else
					{
						position = m_MainCamera.ScreenToWorldPoint(stageScene.GetTransScreenPos(roomPlayerByPos.transform.position));
						position.z = 0f;
						m_SelectGirl[num2 - 2].transform.position = position;
						Vector3 localPosition2 = m_SelectGirl[num2 - 2].transform.localPosition;
						localPosition2.y = -100f;
						m_SelectGirl[num2 - 2].transform.localPosition = localPosition2;
						m_SelectGirl[num2 - 2].InitSelectItem(roomPlayerByPos.RoleAttr.RoleID, this);
						num2++;
					}
				}
			}
		}
	}

	public void ShowSelectItem()
	{
		InitSelectItem();
		if (NewPlayer.MainPlayer.RoleAttr.IsBoy)
		{
			HeartBeatSelectItem[] selectGirl = m_SelectGirl;
			foreach (HeartBeatSelectItem heartBeatSelectItem in selectGirl)
			{
				heartBeatSelectItem.ShowSelectItem();
			}
		}
		else
		{
			HeartBeatSelectItem[] selectBoy = m_SelectBoy;
			foreach (HeartBeatSelectItem heartBeatSelectItem2 in selectBoy)
			{
				heartBeatSelectItem2.ShowSelectItem();
			}
		}
	}

	public void HideSelectItem()
	{
		HeartBeatSelectItem[] selectGirl = m_SelectGirl;
		foreach (HeartBeatSelectItem heartBeatSelectItem in selectGirl)
		{
			heartBeatSelectItem.gameObject.SetActive(false);
		}
		HeartBeatSelectItem[] selectBoy = m_SelectBoy;
		foreach (HeartBeatSelectItem heartBeatSelectItem2 in selectBoy)
		{
			heartBeatSelectItem2.gameObject.SetActive(false);
		}
	}

	public void ShowSelectEffect()
	{
		List<HeartBeatTeamInfo> heartBeatTeamList = RoomData.GetHeartBeatTeamList();
		int num = 0;
		byte teamNum = 0;
		foreach (HeartBeatTeamInfo item in heartBeatTeamList)
		{
			if (item.m_SelectEachOther)
			{
				// The int overload of Random.Range excludes its upper bound, so this is 0 or 1. It
				// is drawn once per pair so both members play the same animation.
				int num2 = Random.Range(0, 2);
				uint[] teamMember = item.m_TeamMember.ToArray();
				foreach (uint roleid in teamMember)
				{
					NewPlayer roomPlayerByID = RoomData.GetRoomPlayerByID(roleid);
					if ((Object)roomPlayerByID != (Object)null)
					{
						roomPlayerByID.SendMessage("RandomSelectAni", num2, SendMessageOptions.DontRequireReceiver);
					}
				}
				teamNum = item.m_HeartBeatTeam;
				num++;
			}
		}
		// The camera is aimed only when exactly one mutual pair formed; teamNum is then that
		// pair's team. With zero or several pairs the camera is left as it was.
		if (num == 1 && (Object)CSceneBehaviour.Current != (Object)null)
		{
			StageScene component = CSceneBehaviour.Current.GetComponent<StageScene>();
			if ((Object)component != (Object)null)
			{
				SetCamera(component.GetHeartBeatCameraTrans(teamNum));
			}
		}
	}

	private void SetCamera(Transform trans)
	{
		if ((Object)CSceneBehaviour.Current != (Object)null)
		{
			if ((Object)trans != (Object)null)
			{
				// A null transform clears the focus instead.
				CSceneBehaviour.Current.CameraInFocus(trans);
			}
			else
			{
				CSceneBehaviour.Current.CameraNoFocus();
			}
		}
	}
}
