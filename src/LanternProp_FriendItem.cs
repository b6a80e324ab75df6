/*
 * One row in the friend chooser: SetFriendInfo fills the sex icon, name in VIP colour, level and
 * room state from a FriendInfo and joins the checkbox to a radio group under the prop window, and
 * OnChooseFriend forwards checkbox changes to LanternPropUI_Control.
 */
using UnityEngine;

public class LanternProp_FriendItem : MonoBehaviour
{
    [SerializeField]
    private UICheckbox m_CheckBox;
    [SerializeField]
    private UISprite m_BoyIcon;
    [SerializeField]
    private UISprite m_GirlIcon;
    [SerializeField]
    private UILabel m_FriendLev;
    [SerializeField]
    private UILabel m_FriendName;
    [SerializeField]
    private UILabel m_FriendState;

    private uint m_FriendID;
    private LanternPropUI_Control m_Control;

    public void SetFriendInfo(FriendInfo info, LanternPropUI_Control control)
    {
        m_Control = control;

        // check box
        m_CheckBox.radioButtonRoot = null;
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.isChecked = false;
        }
        m_CheckBox.radioButtonRoot = control.transform;

        // Any value other than male shows the girl icon.
        bool isBoy = (info.m_nSex == (byte)Sex_Type.Male) ? true : false;
        m_BoyIcon.gameObject.SetActive(isBoy);
        m_GirlIcon.gameObject.SetActive(!isBoy);

        m_FriendID = info.m_nRoleID;
        m_FriendName.text = info.m_strRoleName;
        SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);

        m_FriendLev.text = "Lv " + info.m_nLev.ToString();

        SetState(info.m_State);
    }

    void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        ushort vipLev = 0;
        if (bIsVIP && nVIPLevel > 0)
        {
            vipLev = nVIPLevel;
        }
        // Non-VIP names fall back to opaque black.
        m_FriendName.color = VIPData.GetVIPNameColor(vipLev, new Color(0 / 255f, 0 / 255f, 0 / 255f, 1));
    }

    void SetState(byte roleState)
    {
        string stateStr = string.Empty;
        FriendRoomState state = (FriendRoomState)roleState;
        switch (state)
        {
            case FriendRoomState.FriendRoomState_Free:
                stateStr = SystemTips.GetTipsContent("All_Free");
                break;
            case FriendRoomState.FriendRoomState_Waiting:
                stateStr = SystemTips.GetTipsContent("All_Waiting");
                break;
            case FriendRoomState.FriendRoomState_Watching:
                stateStr = SystemTips.GetTipsContent("All_Watching");
                break;
            case FriendRoomState.FriendRoomState_Dancing:
                stateStr = SystemTips.GetTipsContent("All_Gaming");
                break;
            // Unknown states leave the state label empty.
            default:
                break;
        }

        m_FriendState.text = stateStr;
    }

    /// <summary>
    /// Receives the checkbox state; choosing replaces any earlier choice held by the control.
    /// </summary>
    void OnChooseFriend(bool choosed)
    {
        if (choosed)
        {
            m_Control.ChooseFriend(m_FriendID);
        }
        else
        {
            m_Control.UnChooseFriend(m_FriendID);
        }
    }
}
