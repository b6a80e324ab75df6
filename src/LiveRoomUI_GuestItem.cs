/*
 * One row of the live-room guest list, driven by the draggable grid's cell callbacks. OnCellCreate
 * receives the controller and the drag panel that LiveRoomUI_GuestList attached, OnCellShow binds
 * a RoomPlayer, and a click hands the row back to the controller's OnClickGuestItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class LiveRoomUI_GuestItem: MonoBehaviour 
{
    [SerializeField]
    private UILabel m_Guest = null;

    [SerializeField]
    private UIButtonMessage m_Button = null;

    [SerializeField]
    private UIDragPanelContents m_DragContent = null;

    private LiveRoomUI_Ctrl m_Control = null;

    //玩家信息
    public RoomPlayer m_GuestInfo = null;

    /// <summary>
    /// The role ID is kept alongside the reference, so a reused row rebinds when either the object
    /// or its ID differs.
    /// </summary>
    private uint m_GuestId = 0;

    //-----------------------------------------------
    // private methods
    //-----------------------------------------------
    private void SetGuestItem(RoomPlayer info)
    {
        m_GuestInfo = info;
        SetVIPColor(info.IsVIP, info.VIPLevel);
        m_Guest.text = info.RoleName;
        m_GuestId = info.RoleID;
    }

    //-----------------------------------------------
    // on lifecycle event
    //-----------------------------------------------

    private void OnCellCreate(List<object> attachData)
    {
        // The indices follow the AttachData order in LiveRoomUI_GuestList.Awake: 0 is the
        // controller and 1 is the drag panel.
        m_Control = (LiveRoomUI_Ctrl)attachData[0];
        
        m_Button.target = this.gameObject;

        UIDraggablePanel drag = (UIDraggablePanel)attachData[1];

        m_DragContent.draggablePanel = drag;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(System.Object refreshData)
    {
        RoomPlayer chatInfo = (RoomPlayer)refreshData;

        if (chatInfo != null)
        {
            if (m_GuestInfo != chatInfo || m_GuestId != chatInfo.RoleID)
            {
                SetGuestItem(chatInfo);
            }
        }        
    }

    //--------------------------
    // on click
    //--------------------------

    private void OnClickGuestItem()
    {
        if (m_Control != null)
        {
            m_Control.OnClickGuestItem(this);
        }
    }

    private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        ushort level = 0;
        // Non-VIPs and VIP level 0 both use level 0, and black is passed as the default colour.
        if (bIsVIP && nVIPLevel > 0)
        {
            level = nVIPLevel;
        }

        m_Guest.color = VIPData.GetVIPNameColor(level, Color.black);
    }

}
