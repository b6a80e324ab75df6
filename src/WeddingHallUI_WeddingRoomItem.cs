/*
 * Shows one room entry in the hall list from a WeddingRoomBriefInfo: number, name, groom and bride
 * labels, a lock icon when the room has a password, and one guest icon per player slot. ClearRoom
 * blanks the labels and hides every icon so the entry can be reused for another room.
 * SetButtonTarget points the entry's button message at the control's object, and
 * SetBackgroundToRight mirrors the background.
 */
using UnityEngine;

public class WeddingHallUI_WeddingRoomItem : MonoBehaviour
{
    [SerializeField]
    private UILabel     m_RoomId;
    [SerializeField]
    private UILabel     m_RoomName;
    [SerializeField]
    private UILabel     m_GroomName;
    [SerializeField]
    private UILabel     m_BrideName;
    [SerializeField]
    private UISprite    m_LockSprite;
    [SerializeField]
    private UISprite[]  m_GuestSprite;
    [SerializeField]
    private UISprite    m_BackGround;
    [SerializeField]
    private UIButtonMessage     m_Button;

    private bool    m_bHasLock;
    /// <summary>
    /// Room number of the entry currently shown; set to zero by ClearRoom.
    /// </summary>
    public uint    m_nRoomID;

    public void UpdateRoom(WeddingRoomBriefInfo roomInfo)
    {
        if (null != roomInfo)
        {
            m_bHasLock = roomInfo.m_bHasPwd;
            m_LockSprite.gameObject.SetActive(m_bHasLock);
            m_nRoomID = roomInfo.m_nRoomID;
            // "D3" pads to at least three digits, so room 7 shows as "007" while 1234 stays
            // "1234".
            m_RoomId.text = roomInfo.m_nRoomID.ToString("D3");
            m_RoomName.text = roomInfo.m_strRoomName;
            m_GroomName.text = roomInfo.m_strGroomName;
            m_BrideName.text = roomInfo.m_strBrideName;

            int playerNum = 0;
            // Slot i of m_szPlayerSex drives m_GuestSprite[i], so the sprite array needs at least
            // as many entries as there are slots; values 1 and 2 pick two different icons.
            for (int i = 0; i < roomInfo.m_szPlayerSex.Length; i++)
            {
                if (1 == roomInfo.m_szPlayerSex[i])
                {
                    m_GuestSprite[i].gameObject.SetActive(true);
                    m_GuestSprite[i].spriteName = "dating_nan";
                    // The scale is recomputed from the atlas and new sprite name after each sprite
                    // change, so the icon fits the sprite just chosen.
                    m_GuestSprite[i].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[i].atlas, m_GuestSprite[i].spriteName);
                    playerNum++;
                }
                else if (2 == roomInfo.m_szPlayerSex[i])
                {
                    m_GuestSprite[i].gameObject.SetActive(true);
                    m_GuestSprite[i].spriteName = "dating_nv";
                    m_GuestSprite[i].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[i].atlas, m_GuestSprite[i].spriteName);
                    playerNum++;
                }
            }

            // Every slot that is not occupied gets the grey icon, leaving occupied slots as set above.
            for (int i = 0; i < roomInfo.m_szPlayerSex.Length; i++)
            {
                if (1 == roomInfo.m_szPlayerSex[i] || 2 == roomInfo.m_szPlayerSex[i])
                    continue;
                // Any value other than 1 or 2, including 0, gets the third icon, so every slot
                // ends up visible whether occupied or not.
                m_GuestSprite[i].gameObject.SetActive(true);
                m_GuestSprite[i].spriteName = "dating_huiren";
                m_GuestSprite[i].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[i].atlas, m_GuestSprite[i].spriteName);
            }
        }
    }

    public void ClearRoom()
    {
        m_bHasLock = false;
        m_nRoomID = 0;
        m_RoomId.text = string.Empty;
        m_RoomName.text = string.Empty;
        m_GroomName.text = string.Empty;
        m_BrideName.text = string.Empty;

        m_LockSprite.gameObject.SetActive(false);
        // All guest icons are hidden here; UpdateRoom turns them on again slot by slot.
        foreach (UISprite guestSprite in m_GuestSprite)
        {
            guestSprite.gameObject.SetActive(false);
        }
    }

    public void SetButtonTarget(WeddingHallUI_Control control)
    {
        m_Button.target = control.gameObject;
    }

    public void SetBackgroundToRight()
    {
        // A 180-degree turn about the y axis mirrors the background horizontally.
        m_BackGround.transform.localRotation = Quaternion.Euler(Vector3.up * 180.0f); 
    }

    void Start()
    {
		GlobalFunc.SetFont(this.gameObject);
    }
}
