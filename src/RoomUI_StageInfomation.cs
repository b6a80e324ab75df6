/*
 * Shows the chosen song's name, mode and difficulty in the room, turning the mode and level enums
 * into display text. The settings button is shown only to the host.
 */
using UnityEngine;

public class RoomUI_StageInfomation : MonoBehaviour
{
	[SerializeField]
	private RoomUI_Control m_Control;

	[SerializeField]
	private UILabel m_SongName;

	[SerializeField]
	private UILabel m_ModeName;

	[SerializeField]
	private UILabel m_LevName;

	[SerializeField]
	private UIImageButton m_SetBtn;

	[SerializeField]
	private GameObject m_LabelGroup;

	/// <summary>
	/// None means any mode. An unknown mode ID leaves the mode label empty.
	/// </summary>
	public void UpdateStageInfo(string name, SongMode mode, SongLevel level)
	{
		this.m_SongName.text = name;
		string text = string.Empty;
		if (mode == SongMode.None)
		{
			text = SystemTips.GetTipsContent("Room_ModeAll");
		}
		else
		{
			// The mode enum value is looked up as a byte model ID.
			CModelInfo modelByID = StaticData.ModelDataMgr.GetModelByID((byte)mode);
			if (modelByID != null)
			{
				text = modelByID.m_strModelName;
			}
		}
		this.m_ModeName.text = text;
		string text2 = string.Empty;
		// Any level other than Easy or Normal shows the hard label.
		if (level == SongLevel.Easy)
		{
			text2 = SystemTips.GetTipsContent("Room_LevelEasy");
		}
		else if (level == SongLevel.Normal)
		{
			text2 = SystemTips.GetTipsContent("Room_LevelNormal");
		}
		else
		{
			text2 = SystemTips.GetTipsContent("Room_LevelHard");
		}
		this.m_LevName.text = text2;
	}

	public void SetAuthority(bool ishost)
	{
		this.m_SetBtn.gameObject.SetActive(ishost);
	}
}
