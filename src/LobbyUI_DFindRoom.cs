/*
 * Find-room panel that either applies a mode filter to the lobby's room list or tries to enter a
 * room by its number. The chosen mode is held by the shared match-apply dialog, which
 * PrepareCreate resets to all modes. Each exit path closes this panel and disables the mode-list
 * panel.
 */
using UnityEngine;

public class LobbyUI_DFindRoom : MonoBehaviour {
	[SerializeField] private LobbyUI_Ctrl       lobbyUI_Ctrl		= null;
	[SerializeField] private LobbyUI_DMatchApply lobbyUI_DMatchApply = null;
    [SerializeField] private UILabel            roomNumLabel        = null;
    [SerializeField] private LobbyUI_DMatchModeList m_ModelList		= null;

	void OnModeFindClickEvent()
	{
		if (lobbyUI_Ctrl == null || lobbyUI_DMatchApply == null)
		{
			Debug.LogError("lobbyUI_Ctrl or lobbyUI_DMatchApply can not be null!");
			return;
		}
		
		switch (lobbyUI_DMatchApply.Mode)
		{
		case SongMode.Taiko:
			lobbyUI_Ctrl.OnTaikoModeChecked(true);
			break;
		case SongMode.Tradition:
			lobbyUI_Ctrl.OnTraditionModeChecked(true);
			break;
		case SongMode.Osu:
			lobbyUI_Ctrl.OnOsuMideChecked(true);
			break;
		case SongMode.Rhythm:
			lobbyUI_Ctrl.OnRhythmModeChecked(true);
			break;
		case SongMode.HeartBeat:
			lobbyUI_Ctrl.OnHeartBeatModeChecked(true);
			break;
		case SongMode.None:
			lobbyUI_Ctrl.OnAllRoomChecked(true);
			break;
		// Modes without a lobby handler change nothing, but the panel still closes.
		default:
			break;
		}

		gameObject.SetActive(false);
        m_ModelList.SetPanelState(false);
	}

	void OnIdFindClickEvent()
	{
		uint ID;
		// Empty, non-numeric, negative or too-large text fails to parse, so no request is sent,
		// yet the panel still closes.
		bool success = uint.TryParse(roomNumLabel.text, out ID);
		if (success)
		{
			lobbyUI_Ctrl.OnFindRoomById(ID);
		}

		gameObject.SetActive(false);
        m_ModelList.SetPanelState(false);
	}
	
	void OnCloseClickEvent()
	{
		gameObject.SetActive(false);
        m_ModelList.SetPanelState(false);
	}
	
	public void PrepareCreate()
	{
		lobbyUI_DMatchApply.PrepareMatchApply();
	}
}
