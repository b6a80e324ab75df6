/*
 * Shows one invitable player as a row with name, sex icon and VIP name colour, plus level and room
 * state for room lists, and wires its checkbox to the list that owns it. AmusementUI_InviteList
 * calls SetInviteItem each time it reuses the row, and DisChecked when it hides it.
 */
using UnityEngine;

public class AmusementUI_InviteItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_RoleLev;
    [SerializeField]
    private UILabel m_RoleName;
    [SerializeField]
    private UILabel m_RoleState;
    [SerializeField]
    private UISprite m_BoyIcon;
    [SerializeField]
    private UISprite m_GirlIcon;
    [SerializeField]
    private UIMultiCheckbox m_CheckBox;

    /// <summary>
    /// The list reads this ID back when the row's checkbox is checked or unchecked.
    /// </summary>
    public uint m_RoleID;
    //-------------------------------------------------
    public void SetInviteItem(FriendInfo info, Transform trans,int multiCount, bool showState)
    {
        m_RoleID = info.m_nRoleID;
        m_RoleName.text = info.m_strRoleName;
        bool isBoy = info.m_nSex == 1 ? true : false;
        m_BoyIcon.gameObject.SetActive(isBoy);
        m_GirlIcon.gameObject.SetActive(!isBoy);
        SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);
        if (showState)
        {
            m_RoleLev.text = "Lv " + info.m_nLev.ToString();
            SetState(info.m_State);
        }
        else
        {
            m_RoleLev.text = string.Empty;
            m_RoleState.gameObject.SetActive(false);
        }
        // The checkbox reports to the list's object, which holds the OnInviteChoose,
        // OnInviteUnchoose and OnInviteForbidden handlers. The count passed in is 3 for room lists
        // and 1 for device lists.
        m_CheckBox.eventReceiver = trans.gameObject;
        m_CheckBox.radioButtonRoot = trans;
        m_CheckBox.radioMultiCount = multiCount;
        // A reused row may still be checked from its previous player, so it is unchecked here.
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.CheckedInstantly = false;
        }
    }
    //-------------------------------------------------
    public void DisChecked()
    {
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.CheckedInstantly = false;
        }
    }
    //-------------------------------------------------
    private void SetState(byte roleState)
    {
        string stateName = string.Empty;
        // A state outside the four listed cases leaves the label shown but empty. The dancing
        // state uses the All_Gaming text.
        switch ((FriendRoomState)roleState)
        {
            case FriendRoomState.FriendRoomState_Free:
                stateName = SystemTips.GetTipsContent("All_Free");
                break;
            case FriendRoomState.FriendRoomState_Waiting:
                stateName = SystemTips.GetTipsContent("All_Waiting");
                break;
            case FriendRoomState.FriendRoomState_Watching:
                stateName = SystemTips.GetTipsContent("All_Watching");
                break;
            case FriendRoomState.FriendRoomState_Dancing:
                stateName = SystemTips.GetTipsContent("All_Gaming");
                break;
        }
        m_RoleState.gameObject.SetActive(true);
        m_RoleState.text = stateName;
    }
    //-------------------------------------------------
    private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        // Non-VIPs and VIPs at level 0 are both passed as level 0.
        ushort VIPLevel = 0;
        if (bIsVIP && nVIPLevel > 0)
        {
            VIPLevel = nVIPLevel;
        }
        m_RoleName.color = VIPData.GetVIPNameColor(VIPLevel, new Color(0f, 0f, 0f, 1f));
    }
}
