/*
 * Keeps, per share UI, whether the server allows a first share, and defines the encoders for
 * activity share payloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShareData  {

	public static Dictionary<ShareUIFlag, bool> m_MapShareState = new Dictionary<ShareUIFlag, bool>();

	public static void UpdateShareState(GameMsg_S2C_CanSocialShareFirst msg)
	{
		// The message's numeric flag is cast to ShareUIFlag; a repeated flag overwrites the
		// earlier value.
		ShareUIFlag flag = (ShareUIFlag)msg.m_nUIFlag;
		if(!m_MapShareState.ContainsKey(flag))
		{
			m_MapShareState.Add(flag, false);
		}
		m_MapShareState[flag] = msg.m_bCanDoFirstShare;
	}

	/// <summary>
	/// Returns false for any flag the server has not reported.
	/// </summary>
	public static bool GetShareState(ShareUIFlag uiFlag)
	{
		foreach(KeyValuePair<ShareUIFlag, bool> Content in m_MapShareState)
		{
			if(Content.Key == uiFlag)
			{
				return Content.Value;
			}
		}
		return false;
	}

	public static void DestroyData()
	{
		m_MapShareState.Clear();
	}
}
public class CActivitySocialShareDataBase
{
	public virtual void doEncode(NetWriteBuffer DataOut)
	{
	}
}
public class ActivityMallShareData : CActivitySocialShareDataBase
{
	public List<ushort> m_ListFittingCloth = new List<ushort>();
	/// <summary>
	/// Writes the count as a ushort, then each cloth id as a ushort; ids 5 and 9 produce 2, 5, 9.
	/// </summary>
	public override void doEncode (NetWriteBuffer DataOut)
	{
		ushort nCount = (ushort)m_ListFittingCloth.Count;
		DataOut.PutUShort(nCount);
		
		for (int nIndex = 0; nIndex < m_ListFittingCloth.Count; nIndex++)
		{
			DataOut.PutUShort(m_ListFittingCloth[nIndex]);
		}
	}
}
