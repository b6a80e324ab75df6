/*
 * Edits the room password: PrepareReset fills the input with the stored password, and confirm
 * sends a change request only when the text differs from it, then hides the panel.
 */
using UnityEngine;

public class WeddingRoomUI_ChangePwd : MonoBehaviour
{
    [SerializeField]
    private WeddingRoomUI_Control   m_Control;
    [SerializeField]
    private UIInput     m_RoomPwd;

    void OnConfirmClick()
    {
        if (!m_RoomPwd.text.Equals(MyWeddingRoomData.m_WeddingRoomPwd))
        {
            m_Control.RequestChangePwd(m_RoomPwd.text);
        }
        gameObject.SetActive(false);
    }

    void OnCancelClick()
    {
        gameObject.SetActive(false);
    }

    public void PrepareReset()
    {
        m_RoomPwd.text = MyWeddingRoomData.m_WeddingRoomPwd;
    }
}
