/*
 * Member tab of the dance group screen. InitMemberList rebuilds the member grid and hides the
 * option popup. Rows send clicks here through UIButtonMessage (MyDanceGroupUI_MemberItem sets this
 * GameObject as its target), and OnClickMemberItem then opens the friend option list next to the
 * clicked row.
 */
using UnityEngine;

public class MyDanceGroupUI_Member : MonoBehaviour {

    [SerializeField]
    private MyDanceGroupUI_MemberList m_MemberList = null;
    [SerializeField]
    private FriendUI_OptionList m_OptionList = null;

    public void InitMemberList() 
    {
        this.m_MemberList.InitMemberList();
        this.m_OptionList.HideObject();
    }

    private void OnClickMemberItem(GameObject go)
    {
        if (go != null)
        {
            MyDanceGroupUI_MemberItem tMemberItem = go.GetComponent<MyDanceGroupUI_MemberItem>();
            if (tMemberItem != null)
            {
                // Clicking your own row opens nothing.
                if (tMemberItem.m_MemberInfo.m_nRoleId != NewPlayer.MainPlayer.RoleAttr.RoleID)
                {
                    // Builds a FriendInfo from the member's fields and stores it as the current
                    // selection before Show, so the chosen option acts on this member.
                    FriendInfo iFriend = new FriendInfo();
                    iFriend.m_nRoleID = tMemberItem.m_MemberInfo.m_nRoleId;
                    iFriend.m_strRoleName = tMemberItem.m_MemberInfo.m_strRoleName;
                    iFriend.m_nSex = tMemberItem.m_MemberInfo.m_nSex;
                    iFriend.m_bIsVIP = tMemberItem.m_MemberInfo.m_bIsVIP;
                    iFriend.m_nVIPLevel = tMemberItem.m_MemberInfo.m_nVIPLevel;
                    this.m_OptionList.m_CurSelFriend = iFriend;
                    // The friend list is checked before the blacklist. Friends get scan, private
                    // and forbid, blacklisted players get scan and add, and everyone else gets all
                    // four options.
                    if (FriendData.IsInFriendList(tMemberItem.m_MemberInfo.m_nRoleId))
                    {
                        this.m_OptionList.Show(
                            new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Forbid }, tMemberItem.transform);
                    }
                    else if (FriendData.IsInBlackList(tMemberItem.m_MemberInfo.m_nRoleId))
                    {
                        this.m_OptionList.Show(
                            new OptionType[] { OptionType.Scan, OptionType.Add }, tMemberItem.transform);
                    }
                    else
                    {
                        this.m_OptionList.Show(
                            new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add, OptionType.Forbid }, tMemberItem.transform);
                    }
                }
            }
        }
    }
}
