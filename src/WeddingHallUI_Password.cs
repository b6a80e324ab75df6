/*
 * Keeps the room number given by InitPwd, which must run first, and sends it with the typed
 * password to the control on confirm; cancel only hides the panel.
 */
using UnityEngine;

public class WeddingHallUI_Password : MonoBehaviour
{
    [SerializeField]
    private WeddingHallUI_Control   m_Control;
    [SerializeField]
    private UIInput m_InputPwd;
    private uint    m_RoomId;

    public void InitPwd(uint roomId)
    {
        m_RoomId = roomId;
        m_InputPwd.text = string.Empty;
    }

    void OnClickConfirmBtn()
    {
        m_Control.RequestEnterRoom(m_RoomId, m_InputPwd.text);
        gameObject.SetActive(false);
    }

    void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }
}
