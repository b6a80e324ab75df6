/*
 * Settings the lantern zone window takes on opening, including entry kind and stages.
 */
using UnityEngine;

public class LanternZoneWndParam
{
	// 0 为普通进入，1为节节高升，2为死亡不停
	public byte m_EnterZoneType;
	
	public byte m_StarCount;
	
	public byte m_CurStage;
	
	public byte m_NextStage;
	
	public bool m_AutoStart;

	public bool m_OpenDust;
}
