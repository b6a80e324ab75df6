/*
 * One row of the applicant grid, showing a sex icon, the name coloured by VIP level, the level,
 * the remaining time and a checkbox. The grid calls OnCellCreate with its attached data, then
 * OnCellAdd, then OnCellShow with an ApplyMemberInfo. A row redraws only when handed a different
 * info, but it registers itself with the application panel every time it is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyDanceGroupUI_Manage_ApplyItem : MonoBehaviour
{
	[SerializeField]
	private UISprite m_GirlIcon;
	[SerializeField]
	private UISprite m_BoyIcon;

	[SerializeField]
	private UILabel m_MemberName;
	[SerializeField]
	private UILabel m_MemberLevel;
	[SerializeField]
	private UILabel m_ApplyTime;

	[SerializeField]
	private UICheckboxExtern m_CheckBox;
	[SerializeField]
	private UIButtonMessage m_MemberButton;
	[SerializeField]
	private UIDragPanelContents m_DragContent;

	private MyDanceGroupUI_Manage_Application m_MemberControl;
	public ApplyMemberInfo m_ApplyInfo;

	public bool IsChecked
	{
		get
		{
			return m_CheckBox.isChecked;
		}
	}
	
	public void SetItemState( bool isChecked )
	{
		m_CheckBox.CheckedInstantly = isChecked;
	}
	
	private void SetMemberInfo( ApplyMemberInfo info )
	{
		bool isBoy = (info.m_nSex == (byte)Sex_Type.Male) ? true : false;
		m_GirlIcon.gameObject.SetActive(!isBoy);
		m_BoyIcon.gameObject.SetActive(isBoy);

		m_MemberName.text = info.m_strRoleName;
		// Non-VIP applicants use level 0 for the name colour.
		ushort vipLevel = 0;
		if ( info.m_bIsVIP == true )
		{
			vipLevel = info.m_nVIPLevel;
		}
		m_MemberName.color = VIPData.GetVIPNameColor(vipLevel);
		m_MemberLevel.text = "Lv " + info.m_nLevel.ToString();
		m_ApplyTime.text = CountTime((int)info.m_nExpiredTime);

		// The checkbox is reset only when the row receives a different applicant, so a reused row
		// doesn't keep the previous tick.
		if ( m_ApplyInfo != info )
		{
			SetItemState( false );
		}
		m_ApplyInfo = info;
	}

	/// <summary>
	/// Seconds are split into days, hours and minutes, and zero parts are omitted. For example,
	/// 90061 gives 1 day, 1 hour and 1 minute, and the leftover second is dropped. Under 60
	/// seconds, the result is an empty string.
	/// </summary>
	string CountTime( int times )
	{
		string retstr = string.Empty;

		int day = times / (3600 *24);
		int hour = times % (3600 * 24) / 3600;
		int minute = times % 3600 / 60;

		if (day > 0)
		{
			retstr += day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
		}

		if (hour > 0)
		{
			retstr += hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
		}

		if (minute > 0)
		{
			retstr += minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
		}

		return retstr;
	}
	#region item grid interface
	void OnCellCreate( List<object> attachData )
	{
		// The attachData order matches the AttachData calls in ApplyList.Awake: the application
		// first, the drag panel second.
		m_MemberControl = (MyDanceGroupUI_Manage_Application)attachData[ 0 ];
		m_MemberButton.target = m_MemberControl.gameObject;
		UIDraggablePanel DragPanel = (UIDraggablePanel)attachData[ 1 ];
		m_DragContent.draggablePanel = DragPanel;
	}

	void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}
	
	void OnCellShow( object refreshData )
	{
		ApplyMemberInfo newInfo = (ApplyMemberInfo)refreshData;
		if ( newInfo != null )
		{
			if ( m_ApplyInfo != newInfo )
			{
				SetMemberInfo( newInfo );
			}

			// Registration happens even when the info is unchanged; the application panel ignores
			// duplicates.
			m_MemberControl.AddApplyItem(this);
		}
	}
	#endregion
}
