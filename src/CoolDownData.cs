/*
 * Keeps the client's item cooldowns, one entry per item type, in static fields. Request asks the
 * server until SerializeCoolDownData marks the data loaded, UpdateCoolDown applies single changes,
 * and Update, fed with frame time, counts every remaining duration down by one per whole second;
 * ClearData resets all of it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoolDownData
{
	public CoolDownData()
	{	
	}
	
	private static List<CoolDownInfo> m_ListCoolDownInfo = new List<CoolDownInfo>();
	
	private static bool m_bIsCoolDownDataLoaded = false;
    public static bool IsCoolDownDataLoaded
	{
		get{ return m_bIsCoolDownDataLoaded; }
	}
	
	
	/// <summary>
	/// Once data is loaded this sends nothing; before that every call sends a request and waits for
	/// the reply message.
	/// </summary>
	public static void Request()
	{
		if( !IsCoolDownDataLoaded)
		{
			GameMsg_C2S_GetCoolDown msg = new GameMsg_C2S_GetCoolDown();
			MainLogic.SendMsg(msg);	
			MsgWaitControl.StartWaiting( new GameMsgType[]{GameMsgType.MSG_S2C_GetCoolDown});
		}
	}
	
	/// <summary>
	/// Replaces the list with Clone results of the non-null entries and marks the data loaded, even
	/// for an empty input.
	/// </summary>
	public static void SerializeCoolDownData( List<CoolDownInfo> coolDownList)
	{
		m_bIsCoolDownDataLoaded = true;
		m_ListCoolDownInfo.Clear();
		for( int i = 0; i < coolDownList.Count; i++)
		{
			CoolDownInfo coolDownInfo = coolDownList[i];
			if( coolDownInfo == null)
			{
				continue;	
			}
			m_ListCoolDownInfo.Add( coolDownInfo.Clone());
		}
	}
	

	/// <summary>
	/// A known type takes the new duration and is removed when it is 0 or less; an unknown type is
	/// added as the given object, whatever its duration.
	/// </summary>
	public static void UpdateCoolDown( CoolDownInfo info)
	{
		if( info != null)
		{
			CoolDownInfo cd = GetCoolDownInfo( info.m_nType);
			if( cd != null)
			{
				cd.m_nDuration = info.m_nDuration;
				if( info.m_nDuration <= 0)
				{
					m_ListCoolDownInfo.Remove( cd);	
				}
			}
			else
			{
				m_ListCoolDownInfo.Add( info);
			}
		}	
	}

	private static CoolDownInfo GetCoolDownInfo( ushort itemType)
	{
		for( int i = 0; i < m_ListCoolDownInfo.Count; i++)
		{
			if( m_ListCoolDownInfo[ i].m_nType == itemType)
			{
				return m_ListCoolDownInfo[ i];
			}
		}
		return null;
	}

	public static int GetCoolDownTime( ushort itemType)
	{
		CoolDownInfo info =	GetCoolDownInfo( itemType);
		if( info != null)
		{
			return info.m_nDuration;
		}
		return 0;
	}
	
	public static void ClearData()
	{
		m_bIsCoolDownDataLoaded = false;
		m_ListCoolDownInfo.Clear();
		m_CalcTime = 0;
	}
	private static float m_CalcTime = 0;
	/// <summary>
	/// Time builds up only while entries exist. At 1 second or more one tick runs and the counter
	/// returns to 0, dropping the rest: frames of 0.6 and 0.7 give 1.3, one tick, and 0.3 is lost.
	/// </summary>
	public static void Update( float elapsedTime)
	{	
		if( m_ListCoolDownInfo.Count == 0)
		{
			return;	
		}
		
		m_CalcTime += elapsedTime;
		if( m_CalcTime >= 1.0f)
		{
			UpdateDataTime();
			m_CalcTime = 0;
		}
	}
	private static void UpdateDataTime()
	{
		for( int i = 0; i < m_ListCoolDownInfo.Count; i++)
		{
			CoolDownInfo info = m_ListCoolDownInfo[ i];
			if( info.m_nDuration > 0)
			{
				info.m_nDuration--;	
			}
		}
	}
}
