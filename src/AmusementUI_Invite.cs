/*
 * Builds the list of players that can be invited and sends the chosen role IDs through
 * AmusementUI_Control. Each Init method sets the invite type, clears earlier choices and hands a
 * FriendInfo list to AmusementUI_InviteList. The rows' checkbox events come back as ChooseInvite
 * and UnChooseInvite, which keep the selection in m_RoleIDList. Confirming sends the whole
 * selection for a room invite, or only its first ID for a device invite.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmusementUI_Invite : MonoBehaviour
{
    #region 邀请类型
    /// <summary>
    /// The type picks which request OnClickConfimInvite sends. None sends nothing but still closes
    /// the panel.
    /// </summary>
    private enum InviteType
    {
        None = 0,   //显示错误
        Room,       //多人邀请(room)
        Device      //单人邀请(device)
    }
    #endregion
    #region 对象
    [SerializeField]
    private AmusementUI_Control m_Control;
    [SerializeField]
    private AmusementUI_InviteList m_InviteList;
    [SerializeField]
    private UILabel m_Level;
    [SerializeField]
    private UILabel m_State;
    #endregion
    #region 变量
    private InviteType m_InviteType;
    /// <summary>
    /// Holds the selected role IDs without duplicates, in the order they were checked. Each Init
    /// method clears it, so choices never carry over to another list.
    /// </summary>
    private List<uint> m_RoleIDList = new List<uint>();
    #endregion
    //-------------------------------------------------
    public void InitRoomInviteList()
    {
        m_InviteType = InviteType.Room;
        m_State.gameObject.SetActive(true);
        m_Level.gameObject.SetActive(true);
        m_RoleIDList.Clear();
        List<FriendInfo> friendList = new List<FriendInfo>();
        foreach (FriendInfo friend in FriendData.m_FriendList)
        {
            // Only online friends on the player's own line who aren't already guests are offered.
            // Room lists pass 3 to the row checkboxes and show level and state.
            if ((AmusementData.GetAmusementGuestById(friend.m_nRoleID) == null) && (friend.IsOnLine) && (friend.Line == NewPlayer.MainPlayer.RoleAttr.CurLineID))
            {
                friendList.Add(friend);
            }
        }
        m_InviteList.SetInviteList(friendList, 3, true);
    }
    //-------------------------------------------------
    public void InitDeviceInviteAllList()
    {
        m_InviteType = InviteType.Device;
        m_State.gameObject.SetActive(false);
        m_Level.gameObject.SetActive(false);
        m_RoleIDList.Clear();
        List<FriendInfo> roleList = new List<FriendInfo>();
        // Device lists draw from the players in the scene, leaving out the local player, and copy
        // each one's attributes into a FriendInfo. Sex is stored as 1 for boys and 2 for girls,
        // which AmusementUI_InviteItem reads back to pick the icon. These lists pass 1 to the
        // checkboxes and keep level and state hidden.
        foreach (NewPlayer role in AmusementData.m_PlayerList)
        {
            if (!role.IsMainRole)
            {
                FriendInfo info = new FriendInfo();
                info.m_nRoleID = role.RoleAttr.RoleID;
                info.m_strRoleName = role.RoleAttr.RoleName;
                info.m_nLev = role.RoleAttr.Level;
                info.m_nSex = role.RoleAttr.IsBoy ? (byte)1 : (byte)2;
                info.m_bIsVIP = role.RoleAttr.IsVIP;
                info.m_nVIPLevel = role.RoleAttr.VIPLevel;
                roleList.Add(info);
            }
        }
        m_InviteList.SetInviteList(roleList, 1, false);
    }
    //-------------------------------------------------
    public void InitDeviceInviteDiffSexList()
    {
        m_InviteType = InviteType.Device;
        m_State.gameObject.SetActive(false);
        m_Level.gameObject.SetActive(false);
        m_RoleIDList.Clear();
        List<FriendInfo> roleList = new List<FriendInfo>();
        foreach (NewPlayer role in AmusementData.m_PlayerList)
        {
            // Only players of the other sex from the main player are listed.
            if (!role.IsMainRole && (role.RoleAttr.IsBoy != NewPlayer.MainPlayer.RoleAttr.IsBoy))
            {
                FriendInfo info = new FriendInfo();
                info.m_nRoleID = role.RoleAttr.RoleID;
                info.m_strRoleName = role.RoleAttr.RoleName;
                info.m_nLev = role.RoleAttr.Level;
                info.m_nSex = role.RoleAttr.IsBoy ? (byte)1 : (byte)2;
                info.m_bIsVIP = role.RoleAttr.IsVIP;
                info.m_nVIPLevel = role.RoleAttr.VIPLevel;
                roleList.Add(info);
            }
        }
        m_InviteList.SetInviteList(roleList, 1, false);
    }
    //-------------------------------------------------
    public void InitDeviceInviteSameSexList()
    {
        m_InviteType = InviteType.Device;
        m_State.gameObject.SetActive(false);
        m_Level.gameObject.SetActive(false);
        m_RoleIDList.Clear();
        List<FriendInfo> roleList = new List<FriendInfo>();
        foreach (NewPlayer role in AmusementData.m_PlayerList)
        {
            // Only players of the main player's sex are listed.
            if (!role.IsMainRole && (role.RoleAttr.IsBoy == NewPlayer.MainPlayer.RoleAttr.IsBoy))
            {
                FriendInfo info = new FriendInfo();
                info.m_nRoleID = role.RoleAttr.RoleID;
                info.m_strRoleName = role.RoleAttr.RoleName;
                info.m_nLev = role.RoleAttr.Level;
                info.m_nSex = role.RoleAttr.IsBoy ? (byte)1 : (byte)2;
                info.m_bIsVIP = role.RoleAttr.IsVIP;
                info.m_nVIPLevel = role.RoleAttr.VIPLevel;
                roleList.Add(info);
            }
        }
        m_InviteList.SetInviteList(roleList, 1, false);
    }
    //-------------------------------------------------
    public void InitDeviceInviteTimeEggList()
    {
        m_InviteType = InviteType.Device;
        m_State.gameObject.SetActive(false);
        m_Level.gameObject.SetActive(false);
        m_RoleIDList.Clear();
        List<FriendInfo> roleList = new List<FriendInfo>();
        foreach (NewPlayer role in AmusementData.m_PlayerList)
        {
            if (!role.IsMainRole)
            {
                // For a time egg, only scene players who are also on the friend list are offered.
                // The new FriendInfo still takes its data from the scene player, not from the
                // friend entry.
                FriendInfo friendInfo = FriendData.GetFriend(role.RoleAttr.RoleID);
                if (friendInfo != null)
                {
                    FriendInfo info = new FriendInfo();
                    info.m_nRoleID = role.RoleAttr.RoleID;
                    info.m_strRoleName = role.RoleAttr.RoleName;
                    info.m_nLev = role.RoleAttr.Level;
                    info.m_nSex = role.RoleAttr.IsBoy ? (byte)1 : (byte)2;
                    info.m_bIsVIP = role.RoleAttr.IsVIP;
                    info.m_nVIPLevel = role.RoleAttr.VIPLevel;
                    roleList.Add(info);
                }
                
            }
        }
        m_InviteList.SetInviteList(roleList, 1, false);
    }
    //-------------------------------------------------
    //选中
    public void ChooseInvite(uint roleID)
    {
        // Checking an already selected role does nothing, so each ID appears only once.
        if (!m_RoleIDList.Contains(roleID))
        {
            m_RoleIDList.Add(roleID);
        }
    }
    //-------------------------------------------------
    //取消选中
    public void UnChooseInvite(uint roleID)
    {
        if (m_RoleIDList.Contains(roleID))
        {
            m_RoleIDList.Remove(roleID);
        }
    }
    //-------------------------------------------------
    private void OnClickConfimInvite()
    {
        // With nothing selected, a tip is shown and the panel stays open.
        if (m_RoleIDList.Count > 0)
        {
            // A room invite sends every selected ID at once; a device invite sends only the first
            // one checked.
            if (m_InviteType == InviteType.Room)
            {
                m_Control.RequestInvitePlayer(m_RoleIDList);
            }
            else if (m_InviteType == InviteType.Device)
            {
                m_Control.RequestInviteDevice(m_RoleIDList[0]);
            }
            // The panel closes after any non-empty confirm, even when the type is None.
            gameObject.SetActive(false);
        }
        else
        {
            //显示提示框
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteNone"), null);
        }
    }
    //-------------------------------------------------
    private void OnClickCloseInvite()
    {
        gameObject.SetActive(false);
    }
}
