/*
 * Shows either the empty placeholder or the egg list; emptiness is checked on
 * TimeEggData.GetTimeEggList(), not on the itemList argument.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeEggStateWorld_Ctrl : MonoBehaviour
{
	[SerializeField]
	private GameObject m_NoneEgg;

	[SerializeField]
	private TimeEggUI_EggList m_EggList;

	public void Init(List<TimeEggInfo> itemList)
	{
		if (TimeEggData.GetTimeEggList().Count == 0)
		{
			this.m_NoneEgg.SetActive(true);
			this.m_EggList.gameObject.SetActive(false);
		}
		else
		{
			this.m_NoneEgg.SetActive(false);
			this.m_EggList.gameObject.SetActive(true);
			this.m_EggList.InitEggList(itemList);
		}
	}
}
