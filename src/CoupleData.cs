/*
 * Decodes couple data from NetReadBuffer and keeps the local player's own couple state in static
 * fields of CoupleData. CouplePlayerInfo reads a player's profile with a nested CoupleInfo and its
 * item and gene blocks; CoupleInfo reads the pair's id, name, intimacy and dates.
 * SerializeCoupleData fills the shared state from the server, the Be and Update methods change it
 * as events arrive, and ClearCoupleCache resets it. The apply, reply and intimacy classes only
 * hold fields.
 */
using UnityEngine;

public class CouplePlayerInfo
{
	public CouplePlayerInfo()
	{
	}
	
	public uint m_nRoleID;
	public string m_strRoleName = string.Empty;
	public byte m_nRoleSex;
	public byte m_nRoleSkin = 1;
	public string m_strDanceGroup = string.Empty;
	public byte m_nDanceGroupPos;
	public CoupleInfo m_nCoupleInfo = new CoupleInfo();
	public NetReadBuffer m_ItemPacket;
    public NetReadBuffer m_GenePacket;
	/// <summary>
	/// Field order is the wire order: the dance group position is read before the group name, then
	/// the nested couple info, then the item and gene byte blocks.
	/// </summary>
	public void DoDecode( NetReadBuffer DataIn )
    {
        m_nRoleID = DataIn.GetUInt();
        m_strRoleName = DataIn.GetPerfixString();
        m_nRoleSex = DataIn.GetByte();
        m_nRoleSkin = DataIn.GetByte();
        m_nDanceGroupPos = DataIn.GetByte();
        m_strDanceGroup = DataIn.GetPerfixString();
        m_nCoupleInfo.DoDecode(DataIn);

		// A null block leaves the matching packet field unset; otherwise the bytes are wrapped in
		// their own NetReadBuffer for later reading.
		byte[] packetData = DataIn.GetFixLenBytes();
        if (packetData != null)
        {
            m_ItemPacket = new NetReadBuffer(packetData);
        }

		byte[] geneData = DataIn.GetFixLenBytes();
        if (geneData != null) 
        {
            m_GenePacket = new NetReadBuffer (geneData);   
        }
    }
}

public class CoupleInfo
{
	public CoupleInfo()
	{
	}
	public uint m_CoupleRoleId;
	public string m_CoupleName = string.Empty;
	public bool m_HasMarried = false;
	public uint m_Intimacy = 0;
	public byte m_CoupleTitle = 0;
	public uint m_CoupleDate = 0;
	public uint m_WeddingDate = 0;
	public string m_LoveDeclaration = string.Empty;
	/// <summary>
	/// m_CoupleTitle is not read here and keeps its value; married is derived from the wedding
	/// date, so 0 gives false and any other value true.
	/// </summary>
	public void DoDecode( NetReadBuffer DataIn)
	{
		m_CoupleRoleId = DataIn.GetUInt();
		m_CoupleName = DataIn.GetPerfixString();
		m_Intimacy = DataIn.GetUInt();
		m_CoupleDate = DataIn.GetUInt();
		m_WeddingDate = DataIn.GetUInt();
		if (m_WeddingDate > 0) {
			m_HasMarried = true;
		} else {
			m_HasMarried = false;
		}
		m_LoveDeclaration = DataIn.GetPerfixString();
	}
}

public class CoupleApplyData
{
	public CoupleApplyData()
	{
	}
	public uint m_RoleId;
	public string m_RoleName = string.Empty;
}

public class  CoupleApplyResData
{
	public CoupleApplyResData()
	{
	}
	public uint m_RoleId;
	public bool m_IsAgree = false;
	public string m_RoleName = string.Empty;
	public string m_Reason = string.Empty;
}

public class CoupleIntimacyInfo
{
	public CoupleIntimacyInfo()
	{
	}
	public uint m_Intimacy;
	public string m_Title = string.Empty;
}

public class CoupleData
{
	public CoupleData()
	{
	}
	
	public static bool m_HasCouple = false;
	public static CoupleInfo m_MyCoupleInfo = new CoupleInfo();

	/// <summary>
	/// A leading couple id of 0 means no couple: nothing more is read and m_MyCoupleInfo keeps its
	/// old contents.
	/// </summary>
	public static void SerializeCoupleData( NetReadBuffer DataIn)
	{
		uint coupleId = DataIn.GetUInt();
		if (coupleId > 0) {
			m_HasCouple = true;
		} else {
			m_HasCouple = false;
		}
		if (m_HasCouple) {
			m_MyCoupleInfo.DoDecode(DataIn);
		}
	}
	
	/// <summary>
	/// Resets the current m_MyCoupleInfo object in place; after BeCouple that is the very object
	/// the caller passed in.
	/// </summary>
	public static void ClearCoupleCache()
	{
		m_HasCouple = false;
		m_MyCoupleInfo.m_CoupleRoleId = 0;
		m_MyCoupleInfo.m_CoupleName = string.Empty;
		m_MyCoupleInfo.m_HasMarried = false;
		m_MyCoupleInfo.m_Intimacy = 0;
		m_MyCoupleInfo.m_CoupleTitle = 0;
		m_MyCoupleInfo.m_CoupleDate = 0;
		m_MyCoupleInfo.m_WeddingDate = 0;
		m_MyCoupleInfo.m_LoveDeclaration = string.Empty;
	}
	
	/// <summary>
	/// Stores the given object by reference, so later updates and ClearCoupleCache change the
	/// caller's instance too.
	/// </summary>
	public static void BeCouple( CoupleInfo info)
	{
		m_HasCouple = true;
		m_MyCoupleInfo = info;
	}
	
	public static void BeMarried( uint weddingDate)
	{
		m_MyCoupleInfo.m_HasMarried = true;
		m_MyCoupleInfo.m_WeddingDate = weddingDate;
	}
	
	public static void BeSeparate()
	{
		ClearCoupleCache();
	}
	
	public static void UpdateIntimacy( uint intimacy)
	{
		m_MyCoupleInfo.m_Intimacy = intimacy;
	}
	
	/// <summary>
	/// Title and intimacy arrive together, so both are overwritten in one call.
	/// </summary>
	public static void UpdateCoupleTitle( byte title, uint intimacy)
	{
		m_MyCoupleInfo.m_CoupleTitle = title;
		m_MyCoupleInfo.m_Intimacy = intimacy;
	}
	
	
	public static void UpdateLoveDeclaration( string declaration)
	{
		m_MyCoupleInfo.m_LoveDeclaration = declaration;
	}
	public static void UpdateCoupleName( string name)
	{
		m_MyCoupleInfo.m_CoupleName = name;	
	}

}
