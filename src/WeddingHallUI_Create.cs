/*
 * Collects the settings for a new wedding room: InitCreate clears the password, picks type 1 and
 * rebuilds the type list. Clicking a type item stores its type and shows its room name, and
 * confirming passes type, name and password to the control.
 */
using UnityEngine;

public class WeddingHallUI_Create : MonoBehaviour
{
    [SerializeField]
    private WeddingHallUI_Control   m_Control;
    [SerializeField]
    private WeddingHallUI_WeddingTypeList m_TypeList;
    [SerializeField]
    private UILabel m_RoomName;
    [SerializeField]
    private UIInput m_InputPwd;

    public byte m_ChoosedType;

    public void InitCreate()
    {
        m_InputPwd.text = string.Empty;
        // Type 1 stays chosen until a type item is clicked, though the name label is not reset
        // here.
        m_ChoosedType = 1;
        m_TypeList.InitRoomTypeList();
    }

    void OnClickRoomType(GameObject go)
    {
        if (null != go)
        {
            WeddingHallUI_WeddingTypeItem typeItem = go.GetComponent<WeddingHallUI_WeddingTypeItem>();
            if (null != typeItem)
            {
                m_ChoosedType = typeItem.m_RoomType;
                m_RoomName.text = typeItem.m_RoomInfo.m_strRoomName;
            }
        }
    }

    void OnClickConfirmBtn()
    {
        m_Control.RequestCreateRoom(m_ChoosedType, m_RoomName.text, m_InputPwd.text);
    }

    void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }
}
