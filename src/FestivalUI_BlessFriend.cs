/*
 * Lets the player pick a friend to bless by stepping through FriendData's friend list with
 * wrap-around. SetFriendInfo resets the choice to the first friend, and ShowFriend refreshes the
 * name and disables the bless button when the list is empty. The bless button passes the chosen
 * role ID to the festival control and hides this panel.
 */
using UnityEngine;

/// <summary>
/// Picks the friend to bless: the previous and next buttons step through the friend list, and
/// the bless button opens the bless words for the friend shown.
/// </summary>
public class FestivalUI_BlessFriend : MonoBehaviour
{
    [SerializeField]
    private FestivalUI_Control m_Control;
    [SerializeField]
    private UILabel m_FriendName;
    [SerializeField]
    private UIImageButton m_BlessBtn;

    private int m_Index = 0;

    public void SetFriendInfo()
    {
        m_Index = 0;
        ShowFriend();
    }

    private void ShowFriend()
    {
        // With no friends the name is blanked and blessing is disabled.
        bool hasFriend = FriendData.m_FriendList.Count > 0;
        m_BlessBtn.isEnabled = hasFriend;
        if (hasFriend)
        {
            FriendInfo friend = FriendData.m_FriendList[m_Index];
            m_FriendName.text = FriendData.GetFriendDisplayName(friend.m_nRoleID, friend.m_strRoleName);
        }
        else
        {
            m_FriendName.text = string.Empty;
        }
    }

    void OnClickPrevBtn()
    {
        if (FriendData.m_FriendList.Count > 0)
        {
            // Steps back with wrap-around: with 3 friends, index 0 goes to (0 + 3 − 1) % 3 = 2;
            // adding the count keeps the result from going negative.
            m_Index = (m_Index + FriendData.m_FriendList.Count - 1) % FriendData.m_FriendList.Count;
            ShowFriend();
        }
    }

    void OnClickNextBtn()
    {
        if (FriendData.m_FriendList.Count > 0)
        {
            // With 3 friends, index 2 wraps to (2 + 1) % 3 = 0.
            m_Index = (m_Index + 1) % FriendData.m_FriendList.Count;
            ShowFriend();
        }
    }

    void OnClickBlessBtn()
    {
        // The index is checked against the current count, since the list may have changed after
        // the friend was shown.
        if (m_Index < FriendData.m_FriendList.Count)
        {
            m_Control.RequestShowBlessWord(FriendData.m_FriendList[m_Index].m_nRoleID);
            gameObject.SetActive(false);
        }
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
