/*
 * Announcement messages. The client sends the announcement version it holds, and the server's
 * reply carries a version and a full list of entries. A third message type has no body at all.
 */
using System.Collections.Generic;


public class GameMsg_C2S_GetAnnouncement : GameMsgBase
{
	public int				m_AnnounceVersion = 0;

	public GameMsg_C2S_GetAnnouncement() : base((ushort)GameMsgType.GM_GET_ANNOUNCEMENT) { }

	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutInt(m_AnnounceVersion);
		return true;
	}
};

public class GameMsg_S2C_UpdateAnnouncement : GameMsgBase
{
	public int m_AnnounceVersion	= 0;
	public List<CAnnounceInfo> m_AnnounceList = new List<CAnnounceInfo>();

	public GameMsg_S2C_UpdateAnnouncement() : base((ushort)GameMsgType.GM_UPDATE_ANNOUNCEMENT) { }

	public override bool doDecode(NetReadBuffer DataIn)
	{
		m_AnnounceVersion = DataIn.GetInt();
		if(m_AnnounceList != null)
		{
			// The list is cleared before reading, so each decode replaces earlier announcements
			// instead of adding to them.
			m_AnnounceList.Clear();
		}
		
		ushort wListSize = DataIn.GetUShort();
	   
		for(int i = 0; i < wListSize; i++)
		{
			// Each entry is read as a type byte, then title, content and date strings, a hot flag,
			// a ushort-counted list of icon names and a hyperlink type byte. A change in this
			// order would misread every later entry.
			CAnnounceInfo AnnounceInfo = new CAnnounceInfo();
			AnnounceInfo.m_nAnnounceType = DataIn.GetByte();
			AnnounceInfo.m_strAnnounceTitle = DataIn.GetPerfixString();//标题
			AnnounceInfo.m_strAnnounceContent = DataIn.GetPerfixString();//内容
			AnnounceInfo.m_strDate = DataIn.GetPerfixString();//日期
			
			AnnounceInfo.m_bIsHot = DataIn.GetBool();//是否是热门活动

			if (AnnounceInfo.m_listIcon != null)
			{
				// The icon list is emptied before its own count is read, so it holds only the
				// icons of this entry.
				AnnounceInfo.m_listIcon.Clear();
			}
		
			ushort nIconListSize = DataIn.GetUShort();
			for(ushort j = 0; j < nIconListSize; j++)
			{
				string strItemIcon = DataIn.GetPerfixString();
				AnnounceInfo.m_listIcon.Add(strItemIcon);
			}

			//超链接类型 0 无超链接 1 超链接
			AnnounceInfo.m_nHyperlinkType = DataIn.GetByte();
			
			m_AnnounceList.Add(AnnounceInfo);
		}
		
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateAnnouncement();
	}
};

public class GameMsg_S2C_AnnoucementUpdated : GameMsgBase
{
	public GameMsg_S2C_AnnoucementUpdated() : base((ushort)GameMsgType.GM_ANNOUNCEMENT_UPDATED) { }

	public override bool doDecode(NetReadBuffer DataIn)
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AnnoucementUpdated();
	}
};
