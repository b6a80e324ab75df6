/*
 * Edits the group announcement. InitBriefing loads the current text and disables the change
 * button. While the input is selected, Update recounts the characters and enables the button only
 * when the text differs from the stored announcement.
 */
using System;
using UnityEngine;

public class MyDanceGroupUI_Manage_Briefing : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;
	[SerializeField]
	private UIInput m_InputBriefing;
	[SerializeField]
	private UILabel m_WordCount;
	[SerializeField]
	private UIImageButton m_ChangeBtn;
	#region UI start stop update
	public void InitBriefing()
	{
		m_InputBriefing.text = MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement;
		// The shown count is curCharCount halved against a limit of 100, so 40 counted characters
		// shows "20/100".
		m_WordCount.text = ( m_InputBriefing.curCharCount / 2 ).ToString() + "/" + 100.ToString();
		m_ChangeBtn.isEnabled = false;
	}

	void Update()
	{
		if( m_InputBriefing.selected )
		{
			m_WordCount.text = ( m_InputBriefing.curCharCount / 2 ).ToString() + "/" + 100.ToString();
			if ( m_InputBriefing.text.CompareTo( MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement ) != 0 )
			{
				m_ChangeBtn.isEnabled = true;
			}
			else
			{
				m_ChangeBtn.isEnabled = false;
			}
		}
	}
	#endregion
	
	#region callback functions
	void OnClickChangeBtn()
	{
		m_Control.RequestChangeBriefing( m_InputBriefing.text );
	}
	#endregion
}
