/*
 * Shows the time egg state for the current room. With no egg info it shows the empty panel; with a
 * positive m_EndTime it shows the in-progress panel with a countdown; otherwise it shows the
 * open-egg panel. Init subscribes RefreshTime to the egg's OnFinish event, and RefreshTime calls
 * Init again once the time reaches zero, switching to the open panel. OnDisable unsubscribes and
 * drops the egg.
 */
using UnityEngine;

public class TimeEggStateRoom_Ctrl : MonoBehaviour
{
	[SerializeField]
	private GameObject m_NoneEgg;

	[SerializeField]
	private GameObject m_CreateingEgg;

	[SerializeField]
	private GameObject m_OpenEgg;

	[SerializeField]
	private UILabel m_LabelRefreshTime;

	private TimeEggInfo m_EggInfo;

	private string m_Relaction = string.Empty;

	public void Init(TimeEggInfo eggInfo)
	{
		this.m_EggInfo = eggInfo;
		if (this.m_EggInfo != null)
		{
			// Uses the love text when the player's couple partner id matches the egg's couple role
			// id, and the friend text otherwise, including when there is no couple.
			if (CoupleData.m_MyCoupleInfo != null && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == this.m_EggInfo.m_CoupleRoleID)
			{
				this.m_Relaction = SystemTips.GetTipsContent("TimeEgg_Love");
			}
			else
			{
				this.m_Relaction = SystemTips.GetTipsContent("TimeEgg_Friend");
			}
			if (this.m_EggInfo.m_EndTime > 0f)
			{
				this.m_NoneEgg.SetActive(false);
				this.m_CreateingEgg.SetActive(true);
				this.m_OpenEgg.SetActive(false);
				this.RefreshTime(this.m_EggInfo.m_EndTime);
			}
			else
			{
				this.m_NoneEgg.SetActive(false);
				this.m_CreateingEgg.SetActive(false);
				this.m_OpenEgg.SetActive(true);
			}
		}
		else
		{
			this.m_NoneEgg.SetActive(true);
			this.m_CreateingEgg.SetActive(false);
			this.m_OpenEgg.SetActive(false);
		}
		this.AddEvent();
	}

	private void OnDisable()
	{
		this.RemoveEvent();
		this.m_EggInfo = null;
	}

	private void AddEvent()
	{
		if (this.m_EggInfo != null)
		{
			this.m_EggInfo.OnFinish += new TimeEggCallBK(this.RefreshTime);
		}
	}

	private void RemoveEvent()
	{
		if (this.m_EggInfo != null)
		{
			this.m_EggInfo.OnFinish -= new TimeEggCallBK(this.RefreshTime);
		}
	}

	private void RefreshTime(float time)
	{
		if (time > 0f)
		{
			// Tip arguments in order: an empty string, the formatted countdown, then the relation
			// text.
			this.m_LabelRefreshTime.text = SystemTips.GetTipsContent("TimeEgg_WaitOpenEggTips", new string[]
			{
				string.Empty,
				this.GetCdTime(time),
				this.m_Relaction
			});
		}
		else
		{
			this.Init(this.m_EggInfo);
		}
	}

	private string GetCdTime(float times)
	{
		string text = string.Empty;
		if (times > 0f)
		{
			// Splits whole seconds into hours, minutes and seconds: 3725 gives 1, 2, 5 and
			// "01:02:05"; under an hour only "MM:SS" is shown, and zero or less gives an empty
			// string.
			int num = (int)times / 3600;
			int num2 = (int)(times % 3600f) / 60;
			int num3 = (int)times % 60;
			if (num > 0)
			{
				text = num.ToString("D2") + ":" + num2.ToString("D2") + ":" + num3.ToString("D2");
			}
			else
			{
				text = num2.ToString("D2") + ":" + num3.ToString("D2");
			}
		}
		return text;
	}
}
