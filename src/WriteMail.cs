/*
 * Compose-mail window. When opened with a MailWriterParam it is a reply, with the receiver and
 * title filled in and the friend chooser hidden. When opened without one it starts blank, and the
 * receiver comes from typing or from the friend picker. Sending checks the fields, sends the mail
 * and waits for the server, and OnSendMail closes the window after a success tip.
 */
using UnityEngine;

public class WriteMail : UIWnd
{
	
	[SerializeField]
	private UIInput m_ReceiverName;
	
	[SerializeField]
	private UIInput m_MailTitle;
	
	[SerializeField]
	private UIInput m_MailContent;
	
	[SerializeField]
	private UILabel m_WordCount;
	
	[SerializeField]
	private UIImageButton m_ChooseButton;

	[SerializeField]
	private GameObject prefabFriend;
	
	private MailWriterParam m_Param;

	private FriendUI_SimpleCtrl m_SimpleCtl;

	private FriendInfo m_FriendInfo;
	/// <summary>
	/// Stays 0 unless a reply parameter or a chosen friend sets it; the typed or chosen name is
	/// sent along with it.
	/// </summary>
	private uint m_ReceiverId;	
	
	public override void OnShowWnd( WndData wndData)
	{
		// The cast yields null when no extra data was passed, which selects the blank form.
		m_Param = (MailWriterParam)wndData.ExData;
		if (m_Param == null)
		{
			PerpareWriteNewMail(false);
		}
		else
		{
			PerpareWriteNewMail(true);
		}
		base.OnShowWnd(wndData);
	}
	
	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SENDMAIL, new NetMsgProcessor(OnSendMail));
	}
	
	void Update()
	{
		if (m_MailContent.text != null)
		{
	       	// Refreshed every frame. The character count is halved, so 30 characters give
	       	// "15/100".
	       	m_WordCount.text = (m_MailContent.curCharCount/2).ToString() + "/" + 100.ToString();
        }
	}
	
	void PerpareWriteNewMail(bool defReceiver)
	{
		if (defReceiver)
		{
			m_ReceiverId = m_Param.m_RoleId;
			m_ReceiverName.text = m_Param.m_RoleName;
			
			m_MailTitle.text = m_Param.m_DefaultTitle;
			m_ChooseButton.gameObject.SetActive(false);
		}
		else
		{
			m_ReceiverId = 0;
			m_ReceiverName.text = string.Empty;
			m_MailTitle.text = string.Empty;
			m_ChooseButton.gameObject.SetActive(true);
		}
        m_MailContent.text = string.Empty;
        m_WordCount.text = (m_MailContent.curCharCount/2).ToString() + "/" + 100.ToString();
	}

	/// <summary>
	/// The picker is created once and then reused. A friend picked earlier is selected again when
	/// the picker reopens.
	/// </summary>
	void OnClickChooseFriend()
	{
		if( null == m_SimpleCtl ){
			m_SimpleCtl = FriendUI_SimpleCtrl.Instatiate(new Vector3(transform.localPosition.x, 10000f, -10f), 
				40, gameObject, this.prefabFriend);
		}
		m_SimpleCtl.Show(this.gameObject);
		if( null != this.m_FriendInfo )
			m_SimpleCtl.SelectedItem( this.m_FriendInfo.m_nRoleID );
	}
	
	/// <summary>
	/// Takes the picked row's friend as the receiver, setting both the shown name and the id.
	/// </summary>
	void SetFriendSimpleItem( FriendUI_SimpleItem simpleItem ){
		m_FriendInfo = simpleItem.m_FriendInfo;
		m_ReceiverName.text = m_FriendInfo.m_strRoleName;		
		m_ReceiverId = m_FriendInfo.m_nRoleID;
	}
	
	void OnSendMail(GameMsgBase msg)
	{
		GameMsg_S2C_SendMail pSendMail = (GameMsg_S2C_SendMail)msg;
		if (null != pSendMail && pSendMail.nResult == 0)
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_SendSuc"), OnClickClose);
		}
		else
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_SendFai"));
		}
	}
    
	/// <summary>
	/// Checks receiver, title and content in that order and reports only the first empty one.
	/// Nothing is sent unless all three have text.
	/// </summary>
	private void OnClickSend()
	{	    
        if(m_ReceiverName.text.Length <= 0)
        {
		    TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_ReceiverNotEmpty"));
        }
		else if(m_MailTitle.text.Length <= 0)
        {
		    TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_TitleNotEmpty"));
        }
        else if(m_MailContent.text.Length <= 0)
        {
		    TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_ContentNotEmpty"));
        }
        else
        {
			//发送消息
			GameMsg_C2S_SendMail pSend = new GameMsg_C2S_SendMail();
			pSend.nReceiverID = m_ReceiverId;
			pSend.strReceiverName = m_ReceiverName.text;
			
			pSend.strTitle = m_MailTitle.text;
			pSend.strContent = m_MailContent.text;
			
			MainLogic.SendMsg(pSend);
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SENDMAIL);
        }
	}
    
	private void OnClickClose()
	{
		UIMgr.HideUI(UIID);
	}
}
