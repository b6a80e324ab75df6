/*
 * One row of a friend lantern ranking, showing rank, name and best zone-stage, with its checkbox
 * ticked when the row belongs to the local player. UpdateRank ignores null input, and ClearRank
 * blanks the row so the rank unit's pool can reuse it.
 */
using UnityEngine;

public class LanternBoard_RankItem : MonoBehaviour {

    [SerializeField] private UICheckboxExtern m_CheckBox = null;
    [SerializeField] private UILabel m_FriendRank = null;
    [SerializeField] private UILabel m_FriendName = null;
    [SerializeField] private UILabel m_FriendPos = null;

    private uint m_FriendID = 0;

    public void UpdateRank(LanternFriendRank rankInfo)
    {
        if (rankInfo != null)
        {
            m_FriendRank.text = rankInfo.m_FriendRank.ToString();
            m_FriendName.text = rankInfo.m_FriendName;
            m_FriendPos.text = rankInfo.m_FriendBestZone.ToString() + "-" + rankInfo.m_FriendBestStage.ToString();
            m_FriendID = rankInfo.m_FriendID;

            // The checkbox is only ever set here, and ClearRank unticks it before the row is
            // reused for another entry.
            if (m_FriendID == NewPlayer.MainPlayer.RoleAttr.RoleID)
            {
                m_CheckBox.CheckedInstantly = true;
            }
        }
    }

    public void ClearRank() 
    {
        m_FriendID = 0;
        m_FriendRank.text = string.Empty;
        m_FriendName.text = string.Empty;

        if (m_CheckBox.isChecked)
        {
            m_CheckBox.CheckedInstantly = false;
        }
    }

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }
}
