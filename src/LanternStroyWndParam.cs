/*
 * Carries the story type, zone, stage and caller into the story window.
 */
using UnityEngine;


public class LanternStroyWndParam
{
	public byte m_StroyType;
	
	public byte m_ZoneID;
	
	public byte m_StageID;
	
	public UIWnd m_UIFrom;
	
	public LanternZoneWndParam m_Param;
}
