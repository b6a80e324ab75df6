/*
 * Looks up a live-room player by a role ID typed into the input. OnClickFind parses the input and
 * searches RoomData. It then shows either a result panel with the name and localised role type, or
 * a not-found panel. Text that will not parse shows a tip instead. The input is cleared after
 * every attempt, and closing resets both panels.
 */
using UnityEngine;

public class LiveRoomUI_SearchCtrl : MonoBehaviour 
{
	[SerializeField]
	private UIInput m_InputRoleID;
	[SerializeField]
	private GameObject m_CannotFind;
	[SerializeField]
	private GameObject m_FindRes;
	[SerializeField]
	private UILabel m_LabelRoleName;
	[SerializeField]
	private UILabel m_LabelRoleType;
	
	void Start ()
	{
		_Init();
	}

	void OnClickFind()
	{
		uint roleID = 0;
		if (CheckInput(ref roleID))
		{
            RoomPlayer readyPlayer = RoomData.SearchLiveRoomPlayer(roleID);
			if(readyPlayer != null)
			{
				m_FindRes.SetActive(true);
				m_CannotFind.SetActive(false);
                SetRoleInfo(readyPlayer.RoleName, readyPlayer.RoleType);
			}
			else
			{
				m_FindRes.SetActive(false);
				m_CannotFind.SetActive(true);
			}
		}
		else
		{
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("LiveMode_InputTip_Personal"), null);
		}

		ClearInput();
	}

	void SetRoleInfo(string roleName, RoleRoomType type)
	{
		m_LabelRoleName.text = roleName;
		// The role type's enum name is used as the tips key for its display text.
		m_LabelRoleType.text = SystemTips.GetTipsContent(type.ToString());
	}

	bool CheckInput(ref uint roleID)
	{
		string input = m_InputRoleID.text;
		int nInputId = 0;
		// The text is parsed as an int and then cast, so a negative entry such as -1 becomes
		// 4294967295.
		if (!int.TryParse(input, out nInputId))
			return false;
		roleID = (uint)nInputId;
		return true;
	}

	void OnClickClose()
	{
		_Init();
		gameObject.SetActive(false);
	}

	void ClearInput()
	{
		m_InputRoleID.text = string.Empty;
	}
	
	void _Init()
	{
		ClearInput();
		m_FindRes.SetActive(false);
		m_CannotFind.SetActive(false);
	}
}
