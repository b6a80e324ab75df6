/*
 * A toolbar with world, lobby and mall buttons. On Start it disables the button for the screen
 * named by m_UiBelongTo. Each click forwards a message named after its button to m_MsgTarget.
 */
using UnityEngine;

/// <summary>
/// 工具条
/// </summary>
public class ShortCutBoard_Control : MonoBehaviour
{
    [SerializeField]
    private UIButton m_BtnWorld;
    [SerializeField]
    private UIButton m_BtnLobby;
    [SerializeField]
    private UIButton m_BtnMall;

    [SerializeField]
    private UIFlag m_UiBelongTo;
    // 控件挂载的UI对象
    [SerializeField]
    private GameObject m_MsgTarget;

    void Start()
    {
        // Any other flag leaves all three buttons enabled.
        switch(m_UiBelongTo)
        {
            case UIFlag.UI_World:
                {
                    m_BtnWorld.isEnabled = false;
                }
                break;
            case UIFlag.UI_Lobby:
                {
                    m_BtnLobby.isEnabled = false;
                }
                break;
            case UIFlag.UI_Mall:
                {
                    m_BtnMall.isEnabled = false;
                }
                break;
        }
    }

    private void OnClickWorldBtn()
    {
        // DontRequireReceiver lets the message go unhandled without an error.
        m_MsgTarget.SendMessage("ClickWorldBtn", SendMessageOptions.DontRequireReceiver);
    }

    private void OnClickLobbyBtn()
    {
        m_MsgTarget.SendMessage("ClickLobbyBtn", SendMessageOptions.DontRequireReceiver);
    }

    private void OnClickMallBtn()
    {
        m_MsgTarget.SendMessage("ClickMallBtn", SendMessageOptions.DontRequireReceiver);
    }
}
