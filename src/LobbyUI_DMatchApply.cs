/*
 * Match-apply dialog holding the chosen song mode and its display name. PrepareMatchApply resets
 * them to all modes, and mode-list items call ChooseMode to replace them and close the list.
 * Applying passes the mode to the lobby's RequestApplyMatch, which also reads ModeName for the
 * wait panel.
 */
using UnityEngine;

public class LobbyUI_DMatchApply : MonoBehaviour {
	[SerializeField] private LobbyUI_Ctrl	    m_LobbyMgr			= null;
	[SerializeField] private LobbyUI_DMatchModeList	m_ModeList		= null;
	[SerializeField] private UILabel	    m_ModeLabel			= null;
    [SerializeField] PlayMakerFSM playerMakerFSM;
	private SongMode mMode;
	private string   mModeName				= string.Empty;

	public string ModeName
	{
		get { return mModeName; }
	}

	public SongMode Mode
	{
		get { return mMode; }
	}
	
	/// <summary>
	/// Opens the mode list scrolled to the current mode.
	/// </summary>
	void OnChangeClickEvent()
	{
		m_ModeList.OpenModeList(mMode);
	}
	
	void OnApplyClickEvent()
	{
		m_LobbyMgr.RequestApplyMatch(mMode);
		
		gameObject.SetActive(false);
        m_ModeList.SetPanelState(false);
	}
	
	void OnCancelClickEvent()
	{
		gameObject.SetActive(false);
        m_ModeList.SetPanelState(false);
	}
	
	public void ChooseMode(SongMode mode, string modeName)
	{
		mMode = mode;
		mModeName = modeName;
		m_ModeLabel.text = mModeName;
		
		CloseModeList ();
	}
	
	public void PrepareMatchApply()
	{
		mMode = SongMode.None;
		mModeName = SystemTips.GetTipsContent("All_AllMode");
		
		m_ModeLabel.text = mModeName;
	}

    // 设置FSM动画状态
    private void CloseModeList()
    {
        playerMakerFSM.Fsm.Event("OnClick");
    }
}
