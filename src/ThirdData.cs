/*
 * Holds third-party platform account and server IDs, plus an adult flag whose setter calls one
 * optional registered callback on every assignment.
 */
using UnityEngine;

// 第三方平台数据
public class ThirdData {
	
	public delegate void NoDataCallBK();
	public static NoDataCallBK m_AdultCallBk;
	
	static byte m_bAdult = 1;
	
	public static string m_AccountId = string.Empty;
	
	public static string m_ServerId = string.Empty;
	
	public static byte Adult
	{
		get{return m_bAdult;}
		set
		{
			m_bAdult = value;	
			if(null !=m_AdultCallBk)
			{
				m_AdultCallBk();
			}
		}
		
	}
}
