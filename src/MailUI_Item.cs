/*
 * One row of the mail list. It shows the mail's base info, and its selection checkbox and tick box
 * call back into MailUI_Ctrl to open the mail or to clear the tick-all box.
 */
using UnityEngine;

public class MailUI_Item : MonoBehaviour
{
	[SerializeField]
	private UILabel m_SenderName;
	
	[SerializeField]
	private UILabel m_Title;
	
	[SerializeField]
	private UILabel m_SendDate;
	
	[SerializeField]
	private UILabel m_ExpDays;
	
	[SerializeField]
	private UISprite m_NewIcon;
	
	[SerializeField]
	private UICheckboxExtern m_CheckBox;
	
	[SerializeField]
	private UICheckboxExtern m_TickBox;
	
	[SerializeField]
	private UISprite m_iconSystemFlag;

	
    public MailUI_Ctrl m_EventReciv;
    public byte m_HasRead;
    public MailBaseInfo m_MailInfo = null;
	
	public UICheckboxExtern MailCheckbox
	{
		get{return m_CheckBox;}
	}
	
	/// <summary>
	/// The setter writes only when the state changes, so setting the same value does not fire the
	/// box's event again.
	/// </summary>
	public bool IsTickMail
	{
		get{
			return m_TickBox.isChecked;
		}
		set{
			if (m_TickBox.isChecked != value)
			{
				m_TickBox.CheckedInstantly = value;
			}
		}
	}
	
	/// <summary>
	/// Reads 0 while no mail has been assigned.
	/// </summary>
	public long MailID
	{
		get
		{
			long id = 0;
			if(null != m_MailInfo)
			{
				id = m_MailInfo.m_nMailID;
			}
			return id;
		}
	}
	
    /// <summary>
    /// Redrawing is skipped when the same MailBaseInfo object is passed again. Expiry is split from
    /// seconds into days and hours: 90000 gives 1 day, 7200 gives 2 hours and 1800 gives "&lt;1"
    /// hour. Send time is taken as seconds since 1970 and shown as MM-dd, and a sender id of 0
    /// marks a system mail.
    /// </summary>
    public void SetMailItemInfo(MailBaseInfo mailInfo)
    {
		if (m_MailInfo != mailInfo)
		{
			m_HasRead = mailInfo.m_bRead;
	        m_MailInfo = mailInfo;
	        
	        m_SenderName.text = mailInfo.m_strSenderName;
			m_Title.text = mailInfo.m_strTitle;
	        m_SendDate.text = GlobalFunc.GetDateTimeByInt32From1970((int)mailInfo.m_nSendTime).ToString("MM-dd");
	        if (mailInfo.m_nExpTime > 0)
	        {
				uint days = mailInfo.m_nExpTime/(24*60*60);
				uint hours = mailInfo.m_nExpTime%(24*60*60)/(60*60);
				if (days > 0)
				{
					m_ExpDays.text = days.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
				}
				else if (hours > 0)
				{
					m_ExpDays.text = hours.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
				}
				else
				{
					m_ExpDays.text = "<1" + SystemTips.GetTipsContent("ItemBag_Hour");
				}
	        }
	        if (mailInfo.m_bRead == 0)
	        {
	            m_NewIcon.gameObject.SetActive(true);
	        }
	        else
	        {
	            m_NewIcon.gameObject.SetActive(false);
	        }
	
			bool isSystemMail = false;
	        if(m_MailInfo.m_nSenderID == 0)
	        {
	        	 isSystemMail = true;
	        }
	        m_iconSystemFlag.gameObject.SetActive(isSystemMail);
		}
    }
	
	public void SetAsReaded()
	{
		m_NewIcon.gameObject.SetActive(false);
	}
    
	/// <summary>
	/// Reacts only when the row becomes checked. It then asks the controller to open the mail and
	/// clears the new icon.
	/// </summary>
	public void OnClickMailItem(bool isCheck)
    {
		if (isCheck)
		{
			m_EventReciv.RequestGetMailInfo(MailID);
			m_NewIcon.gameObject.SetActive(false);
		}
    }
	
	/// <summary>
	/// Unticking one row also clears the tick-all box.
	/// </summary>
	private void OnCheckedEvent(bool isTick)
	{
		if (!isTick)
		{
			m_EventReciv.CancleTickAll();
		}
	}
    

}
