/*
 * Shows the time-egg button for a room or the world in one of three layouts: a countdown, an "open
 * egg" prompt, or hidden when there is no egg. Init picks the egg for the configured location, and
 * InitEggInfo lays the button out from that egg. While the button is enabled, RefreshTime is
 * subscribed to the egg's OnFinish event. When that event delivers a time of zero or less, the
 * button lays itself out again from the same egg. Clicking opens the egg state UI for this
 * location.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 个人空间、世界、装修的时间性扭蛋按钮组件
/// </summary>
public class TimeEggBtn_Ctrl : MonoBehaviour
{
	[SerializeField]
	private GameObject m_TimeEggEffect;
	[SerializeField]
	private TimeEggData.TimeEggLocation m_UIType;
	[SerializeField]
	private GameObject m_TimeGrid;
	[SerializeField]
	private UILabel m_LabelTime;
	[SerializeField]
	private Vector3 m_PosShowTime;
	[SerializeField]
	private Vector3 m_PosHideTime;

	/// <summary>
	/// Egg currently shown, or null when the location has none; its OnFinish event drives
	/// RefreshTime.
	/// </summary>
	private TimeEggInfo m_EggInfo;

	public void Init()
	{
		// Unsubscribe from the previous egg before m_EggInfo is replaced, otherwise that egg would
		// keep calling RefreshTime on this button.
		RemoveEvent();
		m_EggInfo = null;
		// Locations other than Room and World leave m_EggInfo null, so the button takes the hidden
		// layout.
		if (m_UIType == TimeEggData.TimeEggLocation.Room)
		{
			m_EggInfo = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
		}
		else if (m_UIType == TimeEggData.TimeEggLocation.World)
		{
			List<TimeEggInfo> eggList = TimeEggData.GetTimeEggList();
			// Only the first egg of the world list is shown; an empty list means no egg.
			if (eggList.Count > 0)
			{
				m_EggInfo = eggList[0];
			}
		}

		InitEggInfo(m_EggInfo);
	}

	public void InitEggInfo(TimeEggInfo eggInfo)
	{
		m_EggInfo = eggInfo;
		if (m_EggInfo != null)
		{
			// A positive m_EndTime is treated as remaining seconds and shown through RefreshTime
			// as a countdown.
			if (m_EggInfo.m_EndTime > 0.0f)
			{
				//已打开扭蛋，展示剩余时间
				m_TimeEggEffect.SetActive(false);
				m_TimeGrid.SetActive(true);
				RefreshTime(m_EggInfo.m_EndTime);
				transform.localPosition = m_PosShowTime;
			}
			else
			{
				//没打开扭蛋
				m_TimeGrid.SetActive(true);
				m_TimeEggEffect.SetActive(true);
				m_LabelTime.text = SystemTips.GetTipsContent("TimeEgg_OpenEgg");
				transform.localPosition = m_PosShowTime;
			}
		}
		else
		{
			//世界没有扭蛋
			m_TimeGrid.SetActive(false);
			m_TimeEggEffect.SetActive(false);
			transform.localPosition = m_PosHideTime;
		}

		// AddEvent drops an earlier subscription to the same egg first (OnEnable may have added
		// it), so the handler is attached only once.
		AddEvent();
	}

	private void OnClickBtnTimeEgg()
	{
		UIMgr.ShowUISync(UIFlag.UI_TimeEggState, m_UIType);
	}

	/// <summary>
	/// Runs from InitEggInfo and from the egg's OnFinish event. A positive time only rewrites the
	/// label; zero or less rebuilds the layout from the egg, which subscribes again through
	/// InitEggInfo.
	/// </summary>
	private void RefreshTime(float time)
	{
		if (time > 0.0f)
		{
			m_LabelTime.text = GetCdTime(time);
		}
		else
		{
			RemoveEvent();
			InitEggInfo(m_EggInfo);
		}
	}
	
	/// <summary>
	/// Whole hours, minutes and seconds, with fractions dropped by the int casts. For example, 3725
	/// gives 1 h, 2 min, 5 s, shown as "01:02:05", while 125 gives "02:05". Zero or a negative
	/// value returns an empty string.
	/// </summary>
	private string GetCdTime(float times)
	{
		string retStr = string.Empty;
		
		if (times > 0)
		{
			int num_hour = (int)times / 3600;
			int num_minute = (int)(times % 3600) / 60;
			int num_scend = (int)times % 60;
			
			if (num_hour > 0)
			{
				retStr = string.Format("{0}:{1}:{2}", num_hour.ToString("D2"), num_minute.ToString("D2"), num_scend.ToString("D2"));
			}
			else
			{
				retStr = string.Format("{0}:{1}", num_minute.ToString("D2"), num_scend.ToString("D2"));
			}
		}
		
		return retStr;
	}
	#region UnityDeleaget
	
	private void OnDestroy()
	{
		RemoveEvent();
		m_EggInfo = null;
	}
	
	/// <summary>
	/// Subscribes again to the egg set before the button was disabled; OnDisable removes it so a
	/// hidden button is not updated.
	/// </summary>
	private void OnEnable()
	{
		AddEvent();
	}
	
	private void OnDisable()
	{
		RemoveEvent();
	}
	
	#endregion
	#region 事件
	
	private void AddEvent()
	{
		if (m_EggInfo != null)
		{
			// Removing first means repeated calls leave exactly one subscription.
			m_EggInfo.OnFinish -= RefreshTime;
			m_EggInfo.OnFinish += RefreshTime;
		}
	}
	
	private void RemoveEvent()
	{
		if (m_EggInfo != null)
		{
			m_EggInfo.OnFinish -= RefreshTime;
		}
	}
	
	#endregion
}
