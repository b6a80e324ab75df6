/*
 * One row of the message list. The grid passes the shared option list as the first attached item
 * in OnCellCreate, then a MsgBoxInfo in OnCellShow, which fills the labels. Clicking the row asks
 * that option list to open beside it. Read messages get grey colours and a disabled button state;
 * unread ones get blue time and black text.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MsgBoxUI_Item : MonoBehaviour
{
	[SerializeField] private UILabel m_ContentLabel;
	[SerializeField] private UILabel m_TimeLabel;
	[SerializeField] private UIImageButton m_SelfImageBtn;

	private MsgBoxUI_OptionList m_MsgBoxOptionList;
	private MsgBoxInfo m_CurMsgBoxInfo;

	public MsgBoxInfo CurMsgBoxInfo
	{
		get { return m_CurMsgBoxInfo; }
	}

	private void InitMsgBox(MsgBoxInfo msgBoxInfo)
	{
		m_CurMsgBoxInfo = msgBoxInfo;
		m_ContentLabel.text = msgBoxInfo.m_strTxt;
		m_TimeLabel.text = ParseRevTime(msgBoxInfo.m_fRevTime);
		m_SelfImageBtn.isEnabled = !msgBoxInfo.m_bRead;
		if (msgBoxInfo.m_bRead)
		{
			m_TimeLabel.color = GlobalFunc.GetColorHelp(108.0f, 108.0f, 108.0f, 255.0f, 255.0f, 255.0f);
			m_ContentLabel.color = GlobalFunc.GetColorHelp(86.0f, 86.0f, 86.0f, 255.0f, 255.0f, 255.0f);
		}
		else
		{
			m_TimeLabel.color = GlobalFunc.GetColorHelp(0.0f, 127.0f, 255.0f, 255.0f, 255.0f, 255.0f);
			m_ContentLabel.color = GlobalFunc.GetColorHelp(0.0f, 0.0f, 0.0f, 255.0f, 255.0f, 255.0f);
		}
	}

	private void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}

	private void OnCellCreate(List<System.Object> attachData)
	{
		// The cast expects the object attached in MsgBoxUI_ItemList.Start through AttachData.
		m_MsgBoxOptionList = (MsgBoxUI_OptionList)attachData[0];
	}
	
	private void OnCellShow(object refreshData)
	{
		InitMsgBox((MsgBoxInfo)refreshData);
	}

	private string ParseRevTime(DateTime revTime)
	{
		// Elapsed time falls into buckets: from 0 up to 1 minute gives the one-minute text, up to
		// an hour uses Minutes, up to a day Hours, up to 365 days Days. For example, 90 minutes
		// past fails the hour bucket and lands in the day bucket with Hours = 1. A negative span,
		// from a future time, or more than a year returns an empty string.
		TimeSpan hasPast = DateTime.Now - revTime;
		if (hasPast >= TimeSpan.FromSeconds(0) && hasPast <= TimeSpan.FromMinutes(1))
		{
			return SystemTips.GetTipsContent("MsgBox_TimeOneMin");
		}
		else if (hasPast > TimeSpan.FromMinutes(1) && hasPast <= TimeSpan.FromHours(1))
		{
			return SystemTips.GetTipsContent("MsgBox_TimeSeveralMin", new string[] { string.Empty, hasPast.Minutes.ToString() });
		}
		else if (hasPast > TimeSpan.FromHours(1) && hasPast <= TimeSpan.FromDays(1))
		{
			return SystemTips.GetTipsContent("MsgBox_TimeSeveralHour", new string[] { string.Empty, hasPast.Hours.ToString() });
		}
		else if (hasPast > TimeSpan.FromDays(1) && hasPast <= TimeSpan.FromDays(365))
		{
			return SystemTips.GetTipsContent("MsgBox_TimeSeveralDay", new string[] { string.Empty, hasPast.Days.ToString() });
		}
		return string.Empty;
	}

	private void OnClickEvent()
	{
		// A null option list means OnCellCreate never received attached data for this cell.
		if (m_MsgBoxOptionList != null)
		{
			m_MsgBoxOptionList.Refresh(transform, this);
		}
		else
		{
			Debug.LogError("MsgBoxOptionList script reference can not be null.");
		}
	}
}
