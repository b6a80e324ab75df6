/*
 * One mode button. InitMode copies the mode ID, cast to SongMode, and the name from a CModelInfo,
 * and sets the icon sprite; MusicChooseUI_Control reads Mode and ModeName when the item is
 * clicked.
 */
using UnityEngine;

public class MusicChooseUI_ModeItem : MonoBehaviour {
	[SerializeField] private UISprite m_ModeIcon;
	private SongMode mMode;
	private string mModeName = string.Empty;

	public SongMode Mode
	{
		get { return mMode; }
	}

	public string ModeName
	{
		get { return mModeName; }
	}

	public void InitMode(CModelInfo modeInfo)
	{
		mMode = (SongMode)modeInfo.m_nModelID;
		mModeName = modeInfo.m_strModelName;

		m_ModeIcon.spriteName = modeInfo.m_strChooseMusicIcon;
	}
}
