/*
 * Password prompt for a locked room. Prepare stores the room id, and confirm sends an enter-room
 * message with that id, the typed password and the controller's spectator flag, then wipes both
 * and hides the dialog.
 */
using UnityEngine;

/// <summary>
/// 房间密码对话框（独立出对话框来，注入是很危险的事情，之前玩家的密码存储在物件属性中，可以被注入函数读取）
/// </summary>
public class LobbyUI_DRoomPwd : MonoBehaviour 
{
    [SerializeField]
    LobbyUI_Ctrl m_LobbyMgr;
    [SerializeField]
    UILabel m_RoomPwd;

    uint m_nRoomID = 0;

    //确认进入房间
    void OnConfirmClick(GameObject obj)
    {
        MainLogic.SendMsg(new GameMsg_C2S_EnterRoom
        {
            m_bAudience = m_LobbyMgr.IsSpectator,
            m_nRoomID = m_nRoomID,
            m_strRoomPwd = m_RoomPwd.text
        });

        m_nRoomID = 0;
        m_RoomPwd.text = string.Empty;
        gameObject.SetActive(false);
    }

    //退出
    void OnCancelClick(GameObject obj)
    {
        // Cancel clears the id but leaves the typed text in place.
        m_nRoomID = 0;
        gameObject.SetActive(false);
    }

    public void Prepare(uint nRoomID)
    {
        m_nRoomID = nRoomID;
    }
}
