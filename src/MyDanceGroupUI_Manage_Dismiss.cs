/*
 * Shows the group's dismissal state and its countdown. InitDismiss uses m_nLastDismissTime and
 * m_nLastCancelDismissTime to decide whether a dismissal is pending, which shows the cancel
 * button, or a cancel cooldown is running, which disables the dismiss button. Both values are
 * treated as elapsed seconds measured against limits of 604800 and 86400, and CountTime formats
 * the seconds that remain. Update redraws the countdown each frame until the tracked value reaches
 * its limit. The two buttons only forward requests to m_Control.
 */
using UnityEngine;

public class MyDanceGroupUI_Manage_Dismiss : MonoBehaviour
{
	//==========================================
	#region Variable declaration
	
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;
	[SerializeField]
	private UIImageButton m_DismissBtn;
	[SerializeField]
	private UIImageButton m_CancelBtn;
	[SerializeField]
	private UILabel m_TimeCount;
	
	private bool m_IsDismiss = false;
	private bool m_IsCancelDismiss = false;
	#endregion
	//==========================================

	//******************************************
	#region FUNCTIONS
	
	public void InitDismiss()
	{
		m_TimeCount.text = string.Empty;
		m_DismissBtn.gameObject.SetActive( true );
		m_DismissBtn.isEnabled = true;
		m_CancelBtn.gameObject.SetActive( false );
		
		string[] args = new string[2];
		// When the dismiss value is not larger than the cancel value, a dismiss value under 604800
		// shows the countdown. The cancel value is then set to 86400, its limit.
		if( MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime <= MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime )
		{
			if( MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime < 604800f )
			{
				args[1] = CountTime( (int)( 604800f - MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime ) );
				m_TimeCount.text = SystemTips.GetTipsContent( "DanceGroup_DismissTimeCount", args );
				m_DismissBtn.gameObject.SetActive( false );
				m_CancelBtn.gameObject.SetActive( true );
				m_IsDismiss = true;
				m_IsCancelDismiss = false;
			}
			MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime = 86400f;
		}
		else
		{
			// Otherwise, a cancel value under 86400 starts the cooldown with the dismiss button
			// visible but disabled, and the dismiss value is set to its limit of 604800.
			if( MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime < 86400f )
			{
				args[1] = CountTime( (int)( 86400f - MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime ) );
				m_TimeCount.text = SystemTips.GetTipsContent( "DanceGroup_DismissTimeCdCount", args );
				m_DismissBtn.gameObject.SetActive( true );
				m_DismissBtn.isEnabled = false;
				m_CancelBtn.gameObject.SetActive( false );
				m_IsDismiss = false;
				m_IsCancelDismiss = true;
			}
			MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime = 604800f;
		}
	}

	void Update()
	{
		// Once the pending dismissal reaches 604800, only the flag is cleared and the labels stay
		// as they are.
		if( m_IsDismiss == true )
		{
			if( MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime < 604800f )
			{
				string[] args = new string[2];
				args[1] = CountTime( (int)( 604800f - MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime ) );
				m_TimeCount.text = SystemTips.GetTipsContent( "DanceGroup_DismissTimeCount", args );
			}
			else
			{
				m_IsDismiss = false;
			}
		}
		
		if( m_IsCancelDismiss == true )
		{
			if( MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime < 86400f )
			{
				string[] args = new string[2];
				args[1] = CountTime( (int)( 86400f - MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime ) );
				m_TimeCount.text = SystemTips.GetTipsContent( "DanceGroup_DismissTimeCdCount", args );
			}
			else
			{
				// When the cooldown ends, the text is cleared and the dismiss button is enabled
				// again.
				m_TimeCount.text = string.Empty;
				m_DismissBtn.gameObject.SetActive( true );
				m_DismissBtn.isEnabled = true;
				m_CancelBtn.gameObject.SetActive( false );
				m_IsCancelDismiss = false;
			}
		}
	}
	
	string CountTime( int times )
	{
		string text = string.Empty;
		// Splits the seconds into parts. Days, hours and minutes are appended only when non-zero,
		// and seconds are always appended. E.g. 90061 gives 1 day, 1 hour, 1 minute and 1 second,
		// and 3600 gives 1 hour and 0 seconds.
		int day = times / 86400;
		int hours = ( times % 86400 ) / 3600;
		int min = ( times % 3600 ) / 60;
		int sec = times % 60;
		if( day > 0 )
		{
			text = text + day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
		}
		if( hours > 0 )
		{
			text = text + hours.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
		}
		if( min > 0 )
		{
			text = text + min.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
		}
		if( sec >= 0 )
		{
			text = text + sec.ToString() + SystemTips.GetTipsContent("ItemBag_Second");
		}
		return text;
	}
	
	void OnClickDismissBtn()
	{
		m_Control.RequestDismissGroup();
	}

	void OnClickCancelBtn()
	{
		m_Control.RequestCancelDismissGroup();
	}
	#endregion
	//******************************************
}
