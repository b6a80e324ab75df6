/*
 * One free-gift slot. SetFreeGift stores the gift index, which FestivalUI_Control reads through
 * FreeGiftType when the slot is clicked, and sets the button from the gift's state byte.
 */
using UnityEngine;

public class FestivalUI_FreeGiftType : MonoBehaviour 
{
    [SerializeField]
    private UIImageButton m_GetBtn;
    [SerializeField]
    private UILabel m_GetWord;

    private byte m_Type;

    public byte FreeGiftType
    {
        get { return m_Type; }
    }

    public void SetFreeGift(FestivalFreeGift gift)
    {
        m_Type = gift.m_Index;

        SetBtn(gift.m_State);
    }

    void SetBtn(byte state)
    {
        // State 0 means the gift can be claimed. Any other value disables the button and shows the
        // already-claimed text.
        if (state == 0)
        {
            m_GetBtn.isEnabled = true;
            m_GetWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
        }
        else
        {
            m_GetBtn.isEnabled = false;
            m_GetWord.text = SystemTips.GetTipsContent("ChargeReward_AlreadyGet");
        }
    }

}
