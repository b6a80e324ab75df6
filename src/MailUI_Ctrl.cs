/*
 * Drives the mailbox window. Showing it asks the server for the mail list, and the reply handlers
 * registered in Start fill the rows through MailUI_ItemList, show one mail's details, and clear
 * attachments once they are collected. Mail records live in MailData, while m_CurrentMail holds
 * the open mail that the reply, collect and attachment handlers read. Rows call RequestGetMailInfo
 * when selected and CancleTickAll when unticked. Deletion sends the ids of visible ticked rows
 * after a confirm box.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MailUI_Ctrl : UIWnd
{
	[SerializeField]
	private UILabel m_MailNumLabel;
	
	[SerializeField]
	private UILabel m_NoMailLabel;
	
	[SerializeField]
	private UILabel m_TitleText;
	
	[SerializeField]
	private Transform m_TitleStatic;
	
	[SerializeField]
	private UILabel m_ContentText;
    
	[SerializeField]
	private Transform m_Additional;
	
	[SerializeField]
	private UILabel m_AddMoneyCount;
	
	[SerializeField]
	private Transform m_AdditionalMoney;
	
	[SerializeField]
	private GlobUI_GoodsItem m_AdditionalItem0;
	
	[SerializeField]
	private GlobUI_GoodsItem m_AdditionalItem1;
    
	[SerializeField]
	private UIImageButton m_ReplyBtn;
	
	[SerializeField]
	private UIImageButton m_GetAdditionalBtn;
	
	[SerializeField]
	private UICheckboxExtern m_TickAllMailBtn;
	
	[SerializeField]
	private MailUI_ItemList m_MailItemList;
	
	private MailUI_Item m_CurMail = null;
	
	private MailInfo m_CurrentMail = null;
	
	/// <summary>
	/// Each opening fetches the list again. The reply arrives in OnGetMailListResult, which
	/// rebuilds the rows and opens the first mail.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		GameMsg_C2S_GetMailBox send = new GameMsg_C2S_GetMailBox();
        MainLogic.SendMsg(send);
		
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GETMAILBOX);
		
		base.OnShowWnd(wndData);
	}
	
	/// <summary>
	/// If MailData already holds the mail, it is drawn at once. Otherwise the server is asked, and
	/// OnGetMailInfo looks the mail up again by the id in the reply.
	/// </summary>
	public void RequestGetMailInfo(long mailId)
	{
		m_CurrentMail = MailData.GetMail(mailId);
		if (m_CurrentMail == null)
		{
			GameMsg_C2S_GetMailInfo pMsg = new GameMsg_C2S_GetMailInfo();
			pMsg.nMailID = mailId;
			MainLogic.SendMsg(pMsg);
			
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GETMAILINFO);
		}
		else
		{
			StartCoroutine(ShowMailItem(m_CurrentMail));
		}
	}
	
	/// <summary>
	/// Called by a row when it is unticked. The handler name is blanked so that unchecking the
	/// tick-all box does not run OnTickAllMail(false), which would untick every other row too.
	/// Restoring the name lets later clicks on the box reach OnTickAllMail again.
	/// </summary>
	public void CancleTickAll()
	{
		//在消息未来之前不触发OnTickAllMail
		m_TickAllMailBtn.functionName = string.Empty;
		m_TickAllMailBtn.CheckedInstantly = false;
		m_TickAllMailBtn.functionName = "OnTickAllMail";
	}
	
	void Start()
	{	
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILBOX, new NetMsgProcessor(OnGetMailListResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILINFO, new NetMsgProcessor(OnGetMailInfo));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILITEM, new NetMsgProcessor(OnGetMailItem));
	}
	
	private void ClearCurMailDetail()
	{
		m_NoMailLabel.gameObject.SetActive(false);
		m_TitleText.text = string.Empty;
		m_TitleText.gameObject.SetActive(false);
		m_TitleStatic.gameObject.SetActive(false);
		m_ContentText.text = string.Empty;
		
		m_Additional.gameObject.SetActive(false);
		m_AdditionalMoney.gameObject.SetActive(false);
		m_AdditionalItem0.gameObject.SetActive(false);
		m_AdditionalItem1.gameObject.SetActive(false);
		
		m_ReplyBtn.gameObject.SetActive(false);
		m_GetAdditionalBtn.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Runs as a coroutine because each attachment slot is filled by stepping InitGlobItem one
	/// frame per step. The reply button appears only for a sender id above zero. When the mail has
	/// items or money, items go into slot 0 and then slot 1 in the order the map yields them. Each
	/// slot is shown only after its iterator finishes.
	/// </summary>
	private IEnumerator ShowMailItem(MailInfo mail)
	{
		ClearCurMailDetail();
		m_TitleStatic.gameObject.SetActive(true);
		m_TitleText.gameObject.SetActive(true);
		m_TitleText.text = mail.m_strTitle;
		m_ContentText.text = mail.m_strContent;
		if (mail.m_nSenderID > 0)
		{
			m_ReplyBtn.gameObject.SetActive(true);
		}
		if (mail.m_nHasItem > 0 || mail.m_nMoney > 0)
		{
			m_Additional.gameObject.SetActive(true);
			m_GetAdditionalBtn.gameObject.SetActive(true);
			if (mail.m_nMoney > 0)
			{
				m_AdditionalMoney.gameObject.SetActive(true);
				m_AddMoneyCount.text = mail.m_nMoney.ToString();
			}
			int index=0;
			IEnumerator itor = null;
			foreach (MailItem item in mail.m_mapItems.Values)
			{
				GlobUI_GoodsItem curItem = null;
				if (index == 0)
				{
					curItem = m_AdditionalItem0;
				}
				else if (index == 1)
				{
					curItem = m_AdditionalItem1;
				}
				
				itor = curItem.InitGlobItem(item.m_nType, item.m_nCount, item.m_nValiodTime);
				while(itor.MoveNext()){yield return null;}
				
				curItem.gameObject.SetActive(true);
				index++;
			}
		}
	}
	
	/// <summary>
	/// A null or empty list hides all rows, shows the no-mail label and disables the tick-all
	/// collider. In both cases the tick-all box and every visible row are unticked. The counter
	/// shows the list size over 100, so 7 mails give "7/100" and a null list gives "0/100".
	/// </summary>
	private void OnGetMailListResult(GameMsgBase pMsg)
	{
		List<MailBaseInfo> mailList = MailData.GetBaseMailsSorted();
		if (mailList != null && mailList.Count > 0)
		{
			m_MailItemList.InitMailItemList(mailList);
			m_TickAllMailBtn.collider.enabled = true;
		}
		else
		{
			ClearCurMailDetail();
			m_MailItemList.HideAllMailItem();
			m_NoMailLabel.gameObject.SetActive(true);
			m_TickAllMailBtn.collider.enabled = false;
		}
		m_TickAllMailBtn.CheckedInstantly = false;
		OnTickAllMail(false);
		
		int mailCount = (mailList != null) ? mailList.Count : 0;
		m_MailNumLabel.text = mailCount.ToString() + "/" + 100.ToString();
	}
	
	/// <summary>
	/// If the mail is still missing from MailData after the reply, a tip is shown and its OK button
	/// fetches the mailbox again.
	/// </summary>
	private void OnGetMailInfo(GameMsgBase msg)
	{
		GameMsg_S2C_GetMailInfo pGetMail = (GameMsg_S2C_GetMailInfo)msg;
		m_CurrentMail = MailData.GetMail(pGetMail.aMailInfo.m_nMailID);
		if (m_CurrentMail != null)
		{
			StartCoroutine(ShowMailItem(m_CurrentMail));
		}
		else
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_NotExist"), OnRefreshMailBox);
		}
	}
	
	private void OnRefreshMailBox()
	{
		GameMsg_C2S_GetMailBox send = new GameMsg_C2S_GetMailBox();
        MainLogic.SendMsg(send);
		
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GETMAILBOX);
	}
	
	/// <summary>
	/// A result of 0 means the attachments were collected. The cached mail's item flag, money and
	/// item map are cleared so that reopening it shows no attachment area, and the attachment
	/// widgets and collect button are hidden now. Any other result shows the tip named by strErr.
	/// </summary>
	private void OnGetMailItem(GameMsgBase msg)
	{
		GameMsg_S2C_GetMailItem pGetMail = (GameMsg_S2C_GetMailItem)msg;
		if (pGetMail != null && pGetMail.nResult == 0)
		{
			MailInfo mail = MailData.GetMail(m_CurrentMail.m_nMailID);
			//附加奖励已被领取
			mail.m_nHasItem = 0;
			mail.m_nMoney = 0;
			mail.m_mapItems.Clear();
			
			m_Additional.gameObject.SetActive(false);
			m_AdditionalMoney.gameObject.SetActive(false);
			m_AdditionalItem0.gameObject.SetActive(false);
			m_AdditionalItem1.gameObject.SetActive(false);
			
			m_GetAdditionalBtn.gameObject.SetActive(false);
		}
		else
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pGetMail.strErr));
		}
	}
	
	private void OnTickAllMail(bool bCheck)
	{
		m_MailItemList.TickAllMail(bCheck);
	}
	
	/// <summary>
	/// With no ticked rows a tip is shown. Otherwise a yes/no box asks first, using a stronger
	/// wording when any ticked mail still has items or money, and passes the id list to
	/// DoDeleteMails on yes.
	/// </summary>
	private void OnClickDeleteBtn()
	{
		List<long> mailList = GetTickMailId();
		if (mailList == null || mailList.Count <= 0)
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_NothingChosen"));
		}
		else if (HasItemsOrMoney())
		{
			TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Mail_ConfirmDeleteAgain"), DoDeleteMails, mailList);
		}
		else
		{
			TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Mail_ConfirmDelete"), DoDeleteMails, mailList);
		}
    }
	
	private void OnClickWriteBtn()
	{
		UIMgr.ShowUISync(UIFlag.UI_MailWriter, null);
	}
    
	private void OnClickReplyBtn()
	{
		if(null != m_CurrentMail)
		{
			MailWriterParam data = new MailWriterParam();
			data.m_RoleId = (uint)m_CurrentMail.m_nSenderID;
			data.m_RoleName = m_CurrentMail.m_strSenderName;
			data.m_DefaultTitle = SystemTips.GetTipsContent("Mail_ReplyTitle") + m_CurrentMail.m_strTitle;
			UIMgr.ShowUISync(UIFlag.UI_MailWriter, data);
		}
	}
    
	private void OnClickGetItemBtn()
	{
        if( null != m_CurrentMail )
        {
            GameMsg_C2S_GetMailItem send = new GameMsg_C2S_GetMailItem();            
            send.nMailID = m_CurrentMail.m_nMailID;
            MainLogic.SendMsg(send);
            
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GETMAILITEM);
        }
	}
    
	private void OnClickCloseBtn()
	{
        UIMgr.HideUI(UIID);
	}
	
	/// <summary>
	/// Inactive rows are pooled leftovers from an earlier, longer list, so only active ones count.
	/// The result is an empty list, not null, when nothing is ticked.
	/// </summary>
	private List<long> GetTickMailId()
	{
		List<long> mailIdList = new List<long>();
		foreach(MailUI_Item item in m_MailItemList.MailList)
		{
			if (item.gameObject.activeSelf && item.IsTickMail)
			{
				mailIdList.Add(item.MailID);
			}
		}
		return mailIdList;
	}
	
	private bool HasItemsOrMoney()
	{
		// As in GetTickMailId, only visible ticked rows count.
		foreach (MailUI_Item item in m_MailItemList.MailList)
		{
			MailBaseInfo mail = item.m_MailInfo;
			if (mail.m_nHasItem > 0 || mail.m_nMoney > 0)
			{
				if (item.gameObject.activeSelf && item.IsTickMail)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// The id list comes back from the confirm box typed as object. Nothing is sent for an empty
	/// list, and no reply wait is started here.
	/// </summary>
	private void DoDeleteMails(object mailIdList)
	{
		List<long> thisList = (List<long>)mailIdList;
		GameMsg_C2S_DeleteMail pSend = new GameMsg_C2S_DeleteMail();
		
		if (thisList.Count > 0)
		{
			pSend.aListMailID = thisList;
			MainLogic.SendMsg(pSend);
		}
	}
	
}
