/*
 * Keeps the constellation lobby's client state in static fields: open flag and time left, level
 * needed, use counts, cards, questions, match result and first-enter tip.
 * ConstellationQuestionInfo decodes one question with its answers from a NetReadBuffer. The
 * properties read and write the static fields directly, and DestroyConstellationLobby resets the
 * session part of the state and returns the main player to the world origin.
 */
using UnityEngine;
using System.Collections.Generic;
public class ConstellationQuestionInfo
{
	public string question;
	public List<string> answers = new List<string>();
	public ConstellationQuestionInfo()
	{
	}

	/// <summary>
	/// Reads in wire order: a length-prefixed question, a ushort answer count, then that many
	/// answers. answers is not cleared first, so decoding into a used instance adds to its earlier
	/// answers, and a count of 0 leaves it as it was.
	/// </summary>
	public void DoDecode( NetReadBuffer DataIn )
	{
		question = DataIn.GetPerfixString();
		ushort count = DataIn.GetUShort();
		for( int i = 0; i < count; i++)
		{
			answers.Add( DataIn.GetPerfixString() );
		}		
	}
}
public class ConstellationLobbyData
{
	public ConstellationLobbyData()
	{
	}
	public static bool m_isMatchSuc = false;
	static ushort m_nMinRoleLevel = 0;
	static bool m_bIsOpen = false;
	static float m_nLeftOpenTime = 0f;
	static ConstellationMatchSucInfo m_cMatchSucInfo = new ConstellationMatchSucInfo();
	static public List<ConstellationQuestionInfo> questionInfos = new List<ConstellationQuestionInfo>();
	
	public static ConstellationMatchSucInfo CMatchSucInfo
    {
        get { return ConstellationLobbyData.m_cMatchSucInfo; }
        set { ConstellationLobbyData.m_cMatchSucInfo = value; }
    }
	static bool m_bFirstEnter = false;
	static string m_strFirstEnterTip = string.Empty;
	public static List<ConstellationCardInfo> ListCard
    {
        get { return ConstellationLobbyData.m_listCard; }
        set { ConstellationLobbyData.m_listCard = value; }
    }
	static ushort m_nMaxUseCount = 0;
	static ushort m_nLeftUseCount = 0;
	public static ushort NLeftUseCount
    {
        get { return ConstellationLobbyData.m_nLeftUseCount; }
        set { ConstellationLobbyData.m_nLeftUseCount = value; }
    }
	public static ushort NMaxUseCount
    {
        get { return ConstellationLobbyData.m_nMaxUseCount; }
        set { ConstellationLobbyData.m_nMaxUseCount = value; }
    }
	static List<ConstellationCardInfo> m_listCard = new List<ConstellationCardInfo>();
	
	public static ushort MinRoleLevel
    {
        get { return ConstellationLobbyData.m_nMinRoleLevel; }
        set { ConstellationLobbyData.m_nMinRoleLevel = value; }
    }
	public static bool IsOpen
	{
		get{return ConstellationLobbyData.m_bIsOpen;}
		set{ConstellationLobbyData.m_bIsOpen = value;}
	}
	
	public static float LeftOpenTime
	{
		get{return ConstellationLobbyData.m_nLeftOpenTime;}
		set{ConstellationLobbyData.m_nLeftOpenTime = value;}
	}
	
	public static bool FirstEnter
	{
		get{return ConstellationLobbyData.m_bFirstEnter;}
		set{ConstellationLobbyData.m_bFirstEnter = value;}
	}
	
	public static string StrFirstEnterTip
	{
		get{return ConstellationLobbyData.m_strFirstEnterTip;}
		set{ConstellationLobbyData.m_strFirstEnterTip = value;}
	}
	
	/// <summary>
	/// Resets the match flag, first-enter tip, use counts, cards and questions; MinRoleLevel,
	/// IsOpen, LeftOpenTime and CMatchSucInfo keep their values.
	/// </summary>
	public static void DestroyConstellationLobby()
	{
		 m_isMatchSuc = false;
		m_bFirstEnter = false;
		m_strFirstEnterTip = string.Empty;
		m_nMaxUseCount = 0;
		m_nLeftUseCount = 0;
		m_listCard.Clear();
		questionInfos.Clear();
		// Detaches the main player from any parent and puts it at the world origin with no
		// rotation; skipped when there is no main player.
		NewPlayer mainPlayer = NewPlayer.MainPlayer;
		if( mainPlayer != null)
		{
			mainPlayer.transform.parent = null;
            mainPlayer.transform.position = Vector3.zero;
            mainPlayer.transform.rotation = Quaternion.identity;
		}
		
	}
}
