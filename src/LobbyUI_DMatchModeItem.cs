/*
 * One entry of the mode list: SetMode stores a mode and its label, and a click passes both to the
 * match-apply dialog set through SetMatchApply.
 */
using UnityEngine;

public class LobbyUI_DMatchModeItem : MonoBehaviour {
	[SerializeField] private UILabel m_ModeLabel		= null;
	private LobbyUI_DMatchApply m_MatchApply			= null;
	private SongMode m_CurMode							= SongMode.None;
	private string m_CurModeName						= string.Empty;
	public SongMode Mode
	{
		get { return m_CurMode; }
	}

	public string ModeName
	{
		get { return m_CurModeName; }
	}
	
	void Start()
	{
		GlobalFunc.SetFont(this.gameObject);
	}
	
	public void SetMode(byte mode, string modeName)
	{
		m_CurMode = (SongMode)mode;
		m_CurModeName = modeName;
		
		m_ModeLabel.text = modeName;
	}

	public void SetMatchApply(LobbyUI_DMatchApply apply)
	{
		m_MatchApply = apply;
	}

	void OnChangeClickEvent(GameObject obj)
	{
		// Clicks made before SetMatchApply has been called are ignored.
		if ( m_MatchApply != null )
		{
			m_MatchApply.ChooseMode(m_CurMode, m_CurModeName);
		}
	}
}
