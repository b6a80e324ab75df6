/*
 * Shows one room in the lobby grid. UpdateRoom copies a brief room record into labels, a status
 * marker and one name per player slot, and marks the item valid; ClearRoom marks it invalid so
 * clicks are ignored. A click on a valid item asks the lobby controller to enter the room by its
 * stored id.
 */
using UnityEngine;

/// <summary>
/// A player slot: a name label plus the parent object toggled to show or hide it.
/// </summary>
[System.Serializable]
public class LiveLobbyUI_DRoomPlayerItem
{
    [SerializeField]
    private GameObject mParent;
    [SerializeField]
    private UILabel mRoleName;

    public void SetRoleName(string roleName)
    {
        mRoleName.text = roleName;
    }

    public void SetVisible(bool isActive)
    {
        mParent.SetActive(isActive);
    }
}

public class LiveLobbyUI_DRoomItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_RoomName;
    [SerializeField]
    private LiveLobbyUI_DRoomPlayerItem[] mPlayerItem;
    [SerializeField]
    private GameObject mEndBtn;
    [SerializeField]
    private UILabel mLabelAudienceCount;
    [SerializeField]
    private UISprite m_RoomStatus;
    [SerializeField]
    private UILabel mLabelOtherTips;

    private bool m_bValid = false;
    private uint m_nRoomID = 0;
    private LiveRoomStatus mRoomStatus;
    private LiveLobbyUI_Ctrl m_LobbyCtrl;

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }
    /// <summary>
    /// Re-applies the cached status and shows every player slot, even ones UpdateRoom hid; does
    /// nothing while the item is invalid.
    /// </summary>
    public void ShowRoom()
    {
        if (m_bValid)
        {
            SetStatus(mRoomStatus);
            for (int i = 0; i < mPlayerItem.Length; ++i)
            {
                mPlayerItem[i].SetVisible(true);
            }
        }
    }

    void SetStatus(LiveRoomStatus status)
    {
        // Relies on the enum order: Ending and every later status show the end marker.
        if (status >= LiveRoomStatus.Ending)
        {
            m_RoomStatus.gameObject.SetActive(false);
            mEndBtn.gameObject.SetActive(true);
        }
        else if (status == LiveRoomStatus.Playing)
        {
            m_RoomStatus.gameObject.SetActive(true);
            mEndBtn.gameObject.SetActive(false);
        }
        else
        {
            mEndBtn.gameObject.SetActive(false);
            m_RoomStatus.gameObject.SetActive(false);
        }
    }

    public void UpdateRoom(LiveRoomBriefInfo roomInfo)
    {
        if (roomInfo != null)
        {
            m_bValid = true;
            mRoomStatus = (LiveRoomStatus)roomInfo.m_RoomStatus;
            SetStatus(mRoomStatus);
            m_nRoomID = roomInfo.m_nRoomID;
            m_RoomName.text = roomInfo.m_nRoomName;
            mLabelAudienceCount.text = roomInfo.m_nAudienceCount.ToString();
            // In Other mode the free-text content replaces the player names, so all slots are
            // hidden.
            if (roomInfo.m_nModeID == (byte)CreateRoomType.Other)
            {
                mLabelOtherTips.text = roomInfo.m_strOtherContent;
                for (int i = 0; i < mPlayerItem.Length; ++i)
                {
                    mPlayerItem[i].SetVisible(false);
                }
            }
            else
            {
                for (int i = 0; i < mPlayerItem.Length; ++i)
                {
                    mLabelOtherTips.text = string.Empty;
                    string roleName = string.Empty;
                    // Slot i shows a name only if the list has a non-empty entry at i, e.g. with
                    // three slots and names ["A", ""] only slot 0 shows.
                    if (roomInfo.m_szPlayerName.Count > i)
                    {
                        roleName = roomInfo.m_szPlayerName[i];
                    }
                    if (roleName != string.Empty)
                    {
                        mPlayerItem[i].SetVisible(true);
                        mPlayerItem[i].SetRoleName(roleName);
                    }
                    else
                    {
                        mPlayerItem[i].SetVisible(false);
                    }
                }
            }
        }
    }
    public void ClearRoom()
    {
        // Only the validity flag and the room name are reset; status, id and slots keep their
        // values until the next UpdateRoom.
        m_bValid = false;
        m_RoomName.text = string.Empty;
    }

    public void SetControl(LiveLobbyUI_Ctrl control)
    {
        m_LobbyCtrl = control;
    }
    void OnRoomClick()
    {
        if (m_bValid == false)
            return;
        if (m_LobbyCtrl != null)
        {
            m_LobbyCtrl.RequestTryEnterRoom(m_nRoomID);
        }
    }
}
