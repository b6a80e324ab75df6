/*
 * Handles the application-management subpanel. InitApplication clears the selection and the shared
 * item list in MyDanceGroupData, rebuilds the applicant list and hides the option list. Each row
 * registers itself through AddApplyItem when shown, so the shared list holds the rows currently
 * displayed. Clicking a row remembers its application and opens the option list, whose view, agree
 * and refuse buttons act on that one applicant. The select-all checkbox and the accept-all and
 * deny-all actions work over the registered rows, sending one message with the checked role ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyDanceGroupUI_Manage_Application : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;
	[SerializeField]
	private MyDanceGroupUI_Manage_ApplyList m_ApplyList;
	[SerializeField]
	private DanceGroupHallUI_OptionList m_OptionList;

	ApplyMemberInfo m_SelectMemberInfo;

	public void InitApplication()
	{
		m_SelectMemberInfo = null;
		// Cleared before the list is rebuilt, because the rows add themselves back as they are
		// shown.
		MyDanceGroupData.m_ManagerApplyItemList.Clear();
		m_ApplyList.InitApplyList();
		m_OptionList.HideObject();
	}

	public void AddApplyItem( MyDanceGroupUI_Manage_ApplyItem item)
	{
		// Contains stops a row that is shown again from being registered twice.
		if (!MyDanceGroupData.m_ManagerApplyItemList.Contains(item))
		{
			MyDanceGroupData.m_ManagerApplyItemList.Add(item);
		}
	}

	#region callback functions
	void OnClickApplyItem( GameObject go )
	{
		if( go != null )
		{
			MyDanceGroupUI_Manage_ApplyItem item = go.GetComponent<MyDanceGroupUI_Manage_ApplyItem>();
			if( item != null )
			{
				m_SelectMemberInfo = item.m_ApplyInfo;
				m_OptionList.ShowOptionList( item.transform, OptionListType.ManageApplication, null );
			}
		}
	}

	void OnCheckBox( bool IsCheckBox )
	{
		for( int i=0; i < MyDanceGroupData.m_ManagerApplyItemList.Count; i++)
		{
			MyDanceGroupData.m_ManagerApplyItemList[i].SetItemState( IsCheckBox );
		}
	}
	
	void OnAll_Accept()
	{
		// Accepting all asks for confirmation first, while OnAll_Deny sends without asking.
		TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_ApplyRes_SurePermitEnter"), 
							OnAllAccept, null);
	}
	
	void OnAllAccept()
	{
		// With no registered rows nothing happens and no tip is shown.
		if( MyDanceGroupData.m_ManagerApplyItemList.Count > 0 )
		{
			List<uint> roleIDList = new List<uint>();
			for( int i=0; i < MyDanceGroupData.m_ManagerApplyItemList.Count; i++)
			{
				MyDanceGroupUI_Manage_ApplyItem item = MyDanceGroupData.m_ManagerApplyItemList[i];
				if( item.IsChecked )
				{
					roleIDList.Add( item.m_ApplyInfo.m_nRoleID );
				}
			}
			// For example, three rows with two checked send a message with two role ids and allow
			// set to true; with none checked, a tip is shown instead.
			if( roleIDList.Count > 0 )
			{
				RequestReplyListApplication( roleIDList, true );
			}
			else
			{
				TipsBoxControl.ShowOKTipsBox( SystemTips.GetTipsContent( "DanceGroup_Apply_NoSelected" ) );
			}
		}
	}
	
	void OnAll_Deny()
	{
		if( MyDanceGroupData.m_ManagerApplyItemList.Count > 0 )
		{
			List<uint> roleIDList = new List<uint>();
			for( int i=0; i < MyDanceGroupData.m_ManagerApplyItemList.Count; i++)
			{
				MyDanceGroupUI_Manage_ApplyItem item = MyDanceGroupData.m_ManagerApplyItemList[i];
				if( item.IsChecked )
				{
					roleIDList.Add( item.m_ApplyInfo.m_nRoleID );
				}
			}
			if( roleIDList.Count > 0 )
			{
				RequestReplyListApplication( roleIDList, false );
			}
			else
			{
				TipsBoxControl.ShowOKTipsBox( SystemTips.GetTipsContent( "DanceGroup_Apply_NoSelected" ) );
			}
		}
	}

	void RequestReplyListApplication( List<uint> roleIdList, bool reply )
	{
		GameMsg_C2S_ReplyRequestListEnterDanceGroup msg = new GameMsg_C2S_ReplyRequestListEnterDanceGroup();
		msg.m_nRoleIDList = roleIdList;
		msg.m_bAllow = reply;
		MainLogic.SendMsg( msg );
		// Starts waiting for the matching result message type right after sending.
		MsgWaitControl.StartWaiting( GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult );
	}
	
	void OnClickViewBtn()
	{
		// m_SelectMemberInfo is set by OnClickApplyItem and cleared by InitApplication.
		m_Control.RequestViewInfocard( m_SelectMemberInfo.m_nRoleID );
	}
	
	void OnClickAgreeBtn()
	{
		m_Control.RequestReplyApplication( m_SelectMemberInfo.m_nRoleID, true );
	}
	
	void OnClickRefuseBtn()
	{
		m_Control.RequestReplyApplication( m_SelectMemberInfo.m_nRoleID, false );
	}
	#endregion
}
