/*
 * Keeps a pool of row objects in m_MailList, with mOccupyCount counting how many rows from the
 * front are used by the current list. Rows are reused in order, and a new one is cloned from the
 * prefab only when all are taken. Rows past mOccupyCount stay hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailUI_ItemList : MonoBehaviour
{
	[SerializeField]
	private MailUI_Ctrl m_Control;
	
	[SerializeField]
	private UIDraggablePanel m_ParentPanel;
	
	[SerializeField]
	private UISimpleGrid m_MailGrid;
	
	[SerializeField]
	private GameObject m_Preb;
	
	private int mOccupyCount = 0;
	
	private List<MailUI_Item> m_MailList = new List<MailUI_Item>();
	public List<MailUI_Item> MailList
	{
		get{return m_MailList;}
	}
	/// <summary>
	/// Fills one row per mail, then opens and selects the first mail and scrolls the panel back to
	/// its start.
	/// </summary>
	public void InitMailItemList(List<MailBaseInfo> mailList)
	{
		HideAllMailItem();
		for(int i=0; i< mailList.Count; ++i)
		{
			MailUI_Item item = OccupyMailItem();
			if(item != null)
			{
				item.SetMailItemInfo(mailList[i]);
				if (i==0)
				{
					item.OnClickMailItem(true);
					item.MailCheckbox.CheckedInstantly = true;
				}
			}
		}
		m_ParentPanel.ResetPosition();
	}
	
	public void TickAllMail(bool isTick)
	{
		foreach(MailUI_Item item in m_MailList)
		{
			if (item.gameObject.activeSelf)
			{
				item.IsTickMail = isTick;
			}
		}
	}
	
	/// <summary>
	/// Because the count is reset to 0 first, the loop hides every pooled row.
	/// </summary>
	public void HideAllMailItem()
	{
		RecycleOccupyMail();
		for (int i=mOccupyCount; i<m_MailList.Count; ++i)
		{
			m_MailList[i].gameObject.SetActive(false);
		}
	}

	private void RecycleOccupyMail()
	{
		mOccupyCount = 0;
	}
	
	private MailUI_Item OccupyMailItem()
	{
		MailUI_Item item = null;
		if (mOccupyCount < m_MailList.Count)
		{
			item = m_MailList[mOccupyCount];
			item.gameObject.SetActive(true);
			mOccupyCount++;
		}
		else
		{
			GameObject obj = (GameObject)GameObject.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation);
			if (null != obj)
			{
				obj.hideFlags = HideFlags.DontSave;
				item = obj.GetComponent<MailUI_Item>();
				if (item != null)
				{
					m_MailGrid.AddItemToGrid(obj);
					item.m_EventReciv = m_Control;
					// Sharing this transform as the radio root lets only one row's checkbox be
					// checked at a time.
					item.MailCheckbox.radioButtonRoot = this.transform;
					m_MailList.Add(item);
					mOccupyCount++;
					
					//字体修改
					GlobalFunc.SetFont(item.gameObject);
				}
				else
				{
					// A clone without MailUI_Item is destroyed and null is returned, and the
					// caller skips it.
					Destroy(obj);
				}
			}
		}
		return item;
	}
}
