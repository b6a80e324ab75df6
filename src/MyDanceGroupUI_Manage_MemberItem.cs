/*
 * Draws one row of the management member list from a DanceGroupMember: a boy or girl icon, the
 * name coloured by VIP level, the level, the position title, the total contribution, and either
 * "--" for an online member or a rounded offline time. A draggable grid drives the row through
 * three callbacks. OnCellCreate runs once per cell with the shared attach data, OnCellAdd runs
 * when the cell is added, and OnCellShow runs with each row's data. OnCellCreate fetches the
 * UIImageButton and UIButtonColor that SetMemberInfo writes to, so it has to run before any row is
 * drawn. Copies of the last drawn fields let OnCellShow skip redrawing when nothing it checks has
 * changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_Manage_MemberItem : MonoBehaviour {

    [SerializeField]
    private UISprite m_GirlIcon = null;
    [SerializeField]
    private UISprite m_BoyIcon = null;
    [SerializeField]
    private UILabel m_MemberName = null;
    [SerializeField]
    private UILabel m_MemberLevel = null;
    [SerializeField]
    private UILabel m_Position = null;
    [SerializeField]
    private UILabel m_LastOlTime = null;
    [SerializeField]
    private UILabel m_Contribution = null;
    [SerializeField]
    private string m_OnlineSprite;
    [SerializeField]
    private string m_OffLineSprite;
    [SerializeField]
    private Color32 m_OnLineColor;
    [SerializeField]
    private Color32 m_OffLineColor;
    [SerializeField]
    private UIButtonMessage m_MemberButton = null;
    [SerializeField]
    private UIDragPanelContents m_DragContent = null;

    private MyDanceGroupUI_Manage_MemberControl m_MemberControl = null;
    private UIImageButton m_Button = null;
    private UIButtonColor m_Color = null;
    /// <summary>
    /// The member object last drawn. OnCellShow compares it by reference, so a new object with
    /// equal fields still redraws the row.
    /// </summary>
    public DanceGroupMember m_MemberInfo = null;

    /// <summary>
    /// Copies of the drawn values that OnCellShow compares, so an edited member object that is
    /// still the same reference also redraws.
    /// </summary>
    private string m_RoleName = string.Empty;
    private byte m_PosLev;
    private ushort m_Lev = 0;
    private byte m_State = 0;
    private string m_PosTitle = string.Empty;
    private uint m_Contri = 0;
    private bool m_bIsVIP = false;
    private ushort m_nVIPLevel = 0;
	
	#region Set Message

    private void SetMemberInfo(DanceGroupMember info) 
    {
        // Only sex value 1 shows the boy icon; every other value shows the girl icon.
        bool bBoy = info.m_nSex == 1 ? true : false;
        this.m_GirlIcon.gameObject.SetActive(!bBoy);
        this.m_BoyIcon.gameObject.SetActive(bBoy);
        this.m_MemberName.text = info.m_strRoleName;
        // Non-VIP members pass level 0 for the name colour whatever their stored VIP level is, and
        // so does a VIP member at level 0.
        ushort nTempVIPLevel = 0;
        if (info.m_bIsVIP)
        {
            if (info.m_nVIPLevel > 0)
            {
                nTempVIPLevel = info.m_nVIPLevel;
            }
        }
        this.m_MemberName.color = VIPData.GetVIPNameColor(nTempVIPLevel);
        this.m_MemberLevel.text = "Lv " + info.m_nLevel.ToString();
        this.m_Position.text = MyDanceGroupData.GetPositionTitle(info.m_nPosition);
        this.m_Contribution.text = info.m_nTotalContibution.ToString();
        // Every state of the button gets the same sprite, so hovering or pressing never switches
        // the row to a different sprite.
        if (info.m_nState == 1)
        {
            this.m_LastOlTime.text = "--";
            this.m_Button.target.spriteName = this.m_OnlineSprite;
            this.m_Button.normalSprite = this.m_OnlineSprite;
            this.m_Button.hoverSprite = this.m_OnlineSprite;
            this.m_Button.pressedSprite = this.m_OnlineSprite;
            this.m_Color.pressed = this.m_OnLineColor;
        }
        else
        {
            // Any state other than 1 counts as offline and shows the elapsed offline time from
            // CountTime.
            this.m_LastOlTime.text = this.CountTime((int)info.m_nLastOffLineTime);
            this.m_Button.target.spriteName = this.m_OffLineSprite;
            this.m_Button.normalSprite = this.m_OffLineSprite;
            this.m_Button.hoverSprite = this.m_OffLineSprite;
            this.m_Button.pressedSprite = this.m_OffLineSprite;
            this.m_Color.pressed = this.m_OffLineColor;
        }

        // message
        this.m_MemberInfo = info;
        // These assignments mirror the fields that OnCellShow compares. The position title is
        // cached as text so that a changed title for the same position also counts as a change.
        this.m_RoleName = info.m_strRoleName;
        this.m_PosLev = info.m_nPosition;
        this.m_Lev = info.m_nLevel;
        this.m_State = info.m_nState;
        this.m_PosTitle = MyDanceGroupData.GetPositionTitle(info.m_nPosition);
        this.m_bIsVIP = info.m_bIsVIP;
        this.m_nVIPLevel = info.m_nVIPLevel;
    }

    /// <summary>
    /// Reads times as seconds with 30-day months and 360-day years, and shows only the largest
    /// nonzero unit, truncated. For example, 90000 s gives 0 years, 0 months and 90000 / 86400 = 1
    /// day, so the result is "1" plus the day tip. 3000000 s gives 1 month. Anything under 60 s,
    /// including a negative value, falls through to "1" minute.
    /// </summary>
    private string CountTime(int times) 
    {
        string strLastOlTime = string.Empty;

        // 年小时
        int iYear = times / (60 * 60 * 24 * 30 * 12);
        // 月小时
        int iMouth = times % (60 * 60 * 24 * 30 * 12) / (60 * 60 * 24 * 30);
        // 天小时
        int iDay = (times % (60 * 60 * 24 * 30)) / (60 * 60 * 24);
        // 时
        int iHour = times % (60 * 60 * 24) / (60 * 60);
        // 分
        int iMin = times % (60 * 60) / 60;
        if (iYear > 0)
        {
            strLastOlTime = iYear.ToString() + SystemTips.GetTipsContent("DanceGroup_Year");
        }
        else if (iMouth > 0)
        {
            strLastOlTime = iMouth.ToString() + SystemTips.GetTipsContent("DanceGroup_Mounth");
        }
        else if (iDay > 0)
        {
            strLastOlTime = iDay.ToString() + SystemTips.GetTipsContent("DanceGroup_Day");
        }
        else if (iHour > 0)
        {
            strLastOlTime = iHour.ToString() + SystemTips.GetTipsContent("DanceGroup_Hour");
        }
        else if (iMin > 0)
        {
            strLastOlTime = iMin.ToString() + SystemTips.GetTipsContent("DanceGroup_Minute");
        }
        else
        {
            strLastOlTime = "1" + SystemTips.GetTipsContent("DanceGroup_Minute");
        }

        return strLastOlTime;
    }

    #endregion
	
	#region Cell

    /// <summary>
    /// attachData follows the order of the AttachData calls in
    /// MyDanceGroupUI_Manage_MemberList.Awake: index 0 is the control that receives clicks, index 1
    /// is the drag panel.
    /// </summary>
    void OnCellCreate(List<object> attachData) 
    {
        // Casts by position, so it depends on the attach order in
        // MyDanceGroupUI_Manage_MemberList.Awake. A different order or type throws
        // InvalidCastException.
        this.m_MemberControl = (MyDanceGroupUI_Manage_MemberControl)attachData[0];
        this.m_MemberButton.target = this.m_MemberControl.gameObject;
        UIDraggablePanel tDragPanel = (UIDraggablePanel)attachData[1];
        this.m_DragContent.draggablePanel = tDragPanel;
        // Both components are looked up on the cell's own GameObject, which must carry them for
        // SetMemberInfo to work.
        this.m_Button = this.gameObject.GetComponent<UIImageButton>();
        this.m_Color = this.gameObject.GetComponent<UIButtonColor>();
    }

    void OnCellAdd() 
    {
        // Applies the shared font to the row each time the grid adds it.
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnCellShow(object refreshData) 
    {
        DanceGroupMember tMemberInfo = (DanceGroupMember)refreshData;
        // A null entry leaves the row showing whatever it drew before.
        if (tMemberInfo == null) return;
        {
            // Redraws when any cached value differs from the incoming member. Otherwise a reused
            // cell showing the same unchanged member keeps its current labels.
            if (this.m_MemberInfo != tMemberInfo
                || !this.m_RoleName.Equals(tMemberInfo.m_strRoleName)
                || this.m_PosLev != tMemberInfo.m_nPosition
                || this.m_Lev != tMemberInfo.m_nLevel
                || this.m_State != tMemberInfo.m_nState
                || this.m_bIsVIP != tMemberInfo.m_bIsVIP
                || this.m_nVIPLevel != tMemberInfo.m_nVIPLevel
                || !this.m_PosTitle.Equals(MyDanceGroupData.GetPositionTitle(tMemberInfo.m_nPosition))
                || this.m_Contri != tMemberInfo.m_nContribution)
            {
                this.SetMemberInfo(tMemberInfo);
            }
        }
    }

    #endregion
}
