/*
 * Fills one reusable cell of the guest list with a player's name, coloured by VIP level, and
 * remembers which player the cell shows. The grid hands over the control and drag panel once in
 * OnCellCreate. It then calls OnCellShow with an AmusementPlayer whenever the cell becomes
 * visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmusementUI_GuestItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Guest;
    [SerializeField]
    private UIButtonMessage m_Button;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

    private AmusementUI_Control m_Control;
    
    public AmusementPlayer m_GuestInfo;
    public uint m_GuestId;
    private string m_GuestRoleName = string.Empty;
    //-----------------------------------------------------------------
    private void SetGuestItem(AmusementPlayer info)
    {
        m_Guest.text = info.m_RoleName;
        SetVIPColor(info.m_IsVIP,info.m_VIPLevel);
        m_GuestId = info.m_RoleId;
        m_GuestInfo = info;
        m_GuestRoleName = info.m_RoleName;
    }
    //-----------------------------------------------------------------
    #region UIScrollGrid
    void OnCellCreate(List<object> attachData)
    {
        // The attached data is read by position: index 0 is the control and index 1 the drag
        // panel, the order AmusementUI_GuestList.Start attaches them in. Button messages go to the
        // control's object.
        m_Control = (AmusementUI_Control)attachData[0];
        m_Button.target = m_Control.gameObject;

        UIDraggablePanel drag = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = drag;
    }
    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }
    void OnCellShow(object refreshData)
    {
        AmusementPlayer info = (AmusementPlayer)refreshData;
        if (info != null)
        {
            // The cell is redrawn only when it shows a different player object, ID or name. A null
            // refresh leaves the old contents in place.
            if (m_GuestInfo == null || (object)m_GuestInfo != info || m_GuestId != info.m_RoleId || !m_GuestRoleName.Equals(info.m_RoleName))
            {
                SetGuestItem(info);
            }
        }
    }
    #endregion //UIScrollGrid
    //------------------------------------------------------------------
    private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        ushort VIPLevel = 0;
        if (bIsVIP && nVIPLevel > 0)
        {
            VIPLevel = nVIPLevel;
        }
        m_Guest.color = VIPData.GetVIPNameColor(VIPLevel, new Color(0f, 0f, 0f, 1f));
    }
}
