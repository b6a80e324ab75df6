/*
 * Reads a typed room number and asks the control to enter that room, closing the panel whether or
 * not a request was sent.
 */
using UnityEngine;

public class WeddingHallUI_Find : MonoBehaviour
{
    [SerializeField]
    private WeddingHallUI_Control   m_Control;
    [SerializeField]
    private UIInput m_InputRoomId;

    public void InitFind()
    {
        m_InputRoomId.text = string.Empty;
    }

    void OnClickFindBtn()
    {
        uint roomId = 0;
        // Empty, negative, non-numeric or out-of-range text fails to parse, so nothing is
        // requested.
        bool bSucScan = uint.TryParse(m_InputRoomId.text, out roomId);
        if (bSucScan)
        {
            m_Control.RequestTryEnterRoom(roomId);
        }
        gameObject.SetActive(false);
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
