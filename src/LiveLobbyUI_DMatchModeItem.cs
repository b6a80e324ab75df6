/*
 * One entry in the mode popup: it holds the mode given to SetMode and, on click, hands it to the
 * lobby controller's ChooseMode, doing nothing if no controller was set.
 */
using UnityEngine;

public class LiveLobbyUI_DMatchModeItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ModeLabel;

    private LiveLobbyUI_Ctrl m_LiveLobbyCtrl;
    private CreateRoomType m_CurMode = CreateRoomType.Personal;
    public CreateRoomType Mode { get { return m_CurMode; } }

	void Start()
	{
        GlobalFunc.SetFont( this.gameObject);
	}
    public void SetMode(byte mode, string modeName)
    {
        m_CurMode = (CreateRoomType)mode;
        m_ModeLabel.text = modeName;
    }

    public void SetMatchApply(LiveLobbyUI_Ctrl lobbyCtrl)
    {
        m_LiveLobbyCtrl = lobbyCtrl;
    }

    void OnChangeClickEvent()
    {
        if (m_LiveLobbyCtrl != null)
        {
            m_LiveLobbyCtrl.ChooseMode(m_CurMode);
        }
    }
}
