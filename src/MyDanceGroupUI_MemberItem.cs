/*
 * Draws one row of the member tab's list: a sex icon, the name coloured by VIP level, the level,
 * the position title, the total contribution, and "--" or the offline time. Clicks go to
 * MyDanceGroupUI_Member, which reads m_MemberInfo to learn who was clicked. The grid calls
 * OnCellCreate first, and it wires the click target, the drag panel and the button components that
 * SetMemberInfo needs. OnCellShow then redraws only when the incoming member differs from the
 * cached copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_MemberItem : MonoBehaviour {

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

    private MyDanceGroupUI_Member m_MemberControl = null;
    private UIImageButton m_Button = null;
    private UIButtonColor m_Color = null;
    /// <summary>
    /// Read by MyDanceGroupUI_Member.OnClickMemberItem for the role id, name, sex and VIP data of
    /// the clicked row.
    /// </summary>
    public DanceGroupMember m_MemberInfo = null;

    /// <summary>
    /// Snapshot of the drawn values, compared field by field in OnCellShow.
    /// </summary>
    private string m_RoleName = string.Empty;
    private byte m_PosLev;
    private ushort m_Lev = 0;
    private byte m_State = 0;
    private string m_PosTitle = string.Empty;
    private uint m_Contri = 0;
    private bool m_bIsVIP = false;
    private ushort m_nVIPLevel = 0;
	
	#region 设置成员消息

    private void SetMemberInfo(DanceGroupMember info) 
    {
        // Sex 1 shows the boy icon; any other value shows the girl icon.
        bool bBoy = info.m_nSex == 1 ? true : false;
        this.m_GirlIcon.gameObject.SetActive(!bBoy);
        this.m_BoyIcon.gameObject.SetActive(bBoy);
        this.m_MemberName.text = info.m_strRoleName;
        ushort nTempVIPLevel = 0;
        // A non-VIP member passes level 0 whatever VIP level is stored.
        if (info.m_bIsVIP)
        {
            nTempVIPLevel = info.m_nVIPLevel;
        }
        // The second argument passed here is opaque black.
        this.m_MemberName.color = VIPData.GetVIPNameColor(nTempVIPLevel, new Color(0, 0, 0, 1));
        this.m_MemberLevel.text = "Lv " + info.m_nLevel.ToString();
        this.m_Position.text = MyDanceGroupData.GetPositionTitle(info.m_nPosition);
        this.m_Contribution.text = info.m_nTotalContibution.ToString();
        // State 1 counts as online and any other value as offline. All three button sprites are
        // set together so hover and press keep the same look.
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
            // Offline rows show the elapsed time from CountTime instead of "--".
            this.m_LastOlTime.text = this.CountTime((int)info.m_nLastOffLineTime);
            this.m_Button.target.spriteName = this.m_OffLineSprite;
            this.m_Button.normalSprite = this.m_OffLineSprite;
            this.m_Button.hoverSprite = this.m_OffLineSprite;
            this.m_Button.pressedSprite = this.m_OffLineSprite;
            this.m_Color.pressed = this.m_OffLineColor;
        }

        // 消息
        this.m_MemberInfo = info;
        this.m_RoleName = info.m_strRoleName;
        this.m_PosLev = info.m_nPosition;
        this.m_Lev = info.m_nLevel;
        this.m_State = info.m_nState;
        this.m_PosTitle = MyDanceGroupData.GetPositionTitle(info.m_nPosition);
        this.m_bIsVIP = info.m_bIsVIP;
        this.m_nVIPLevel = info.m_nVIPLevel;
    }
    /// <summary>
    /// 计算离线时间
    /// </summary>
    /// <param name="times">离线的时间，单位秒</param>
    /// <returns>离线时间</returns>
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
    /// Index 0 is the MyDanceGroupUI_Member that receives the click and index 1 is the drag panel,
    /// matching the order of the calls in MyDanceGroupUI_MemberList.Awake.
    /// </summary>
    void OnCellCreate(List<object> attachData) 
    {
        // Index 0 is cast to MyDanceGroupUI_Member. A different attach order or type throws
        // InvalidCastException.
        this.m_MemberControl = (MyDanceGroupUI_Member)attachData[0];
        this.m_MemberButton.target = this.m_MemberControl.gameObject;
        UIDraggablePanel tDragPanel = (UIDraggablePanel)attachData[1];
        this.m_DragContent.draggablePanel = tDragPanel;
        // The button and colour components are taken from this cell's own GameObject.
        this.m_Button = this.gameObject.GetComponent<UIImageButton>();
        this.m_Color = this.gameObject.GetComponent<UIButtonColor>();
    }

    void OnCellAdd() 
    {
        // Applies the shared font whenever the grid adds the cell.
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnCellShow(object refreshData) 
    {
        DanceGroupMember tMemberInfo = (DanceGroupMember)refreshData;
        // A null entry keeps the previous contents of the row.
        if (tMemberInfo == null) return; 
        {
            // A reference change or any differing cached field triggers a full redraw. The title
            // is recomputed so a renamed position is also detected.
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
