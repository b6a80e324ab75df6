/*
 * Stores received chat messages for the chat windows in static lists, one per view, shared across
 * the game. AddChat turns a server chat message into one ChatInfo with filtered text, then offers
 * that same object to every Add method, and each method keeps it only for the channels it lists.
 * Because all the lists hold the same object, the text rewrite done in AddComplexChat shows up in
 * every list that holds the message. Most lists are capped at the newest 21 entries, but the admin
 * and dance lists are not.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatData
{
    public static ChatWndParam m_CurrentChatParam = null; 

    private static List<ChatInfo> m_ComplexList = new List<ChatInfo>();//世界集合
    private static List<ChatInfo> m_CurList = new List<ChatInfo>();//当前集合
    private static List<ChatInfo> m_PrivateList = new List<ChatInfo>();//私聊集合
    private static List<ChatInfo> m_HornBWList = new List<ChatInfo>();//大窗小喇叭集合
    private static List<ChatInfo> m_HornSWList = new List<ChatInfo>();//小窗小喇叭集合
    private static List<ChatInfo> m_AllSWList = new List<ChatInfo>();//小窗所有聊天集合
    private static List<ChatInfo> m_AdminList = new List<ChatInfo>();//系统集合
    private static List<ChatInfo> m_DanceList = new List<ChatInfo>();//舞团

    /// <summary>
    /// Chooses the list the large chat window shows. World and Global both map to the horn list and
    /// System to a freshly built filtered copy. Private, Current and DanceGroup go to their own
    /// lists, and any other channel goes to the combined list.
    /// </summary>
    public static List<ChatInfo> GetChatsBigWindow(ChatChannel eChannel)
    {
        if (eChannel == ChatChannel.World || eChannel == ChatChannel.Global)
        {
            return GetChatsHorn();
        }
        else if (eChannel == ChatChannel.Private)
        {
            return GetChatsPrivate();
        }
        else if (eChannel == ChatChannel.System)
        {
            return GetChatsChannel(eChannel);
        }
        else if (eChannel == ChatChannel.Current)
        {
            return GetChatsCurrent();
        }
		else if (eChannel == ChatChannel.DanceGroup)
		{
			return GetChatsDance();
		}

        return GetChats();
    }
    public static List<ChatInfo> GetChatsHorn()
    {
        return m_HornBWList;
    }
    public static List<ChatInfo> GetChatsPrivate()
    {
        return m_PrivateList;
    }
    public static List<ChatInfo> GetChatsCurrent()
    {
        return m_CurList;
    }
	public static List<ChatInfo> GetChatsDance()
	{
		return m_DanceList;
	}

    public static List<ChatInfo> GetChats()
    {
        return m_ComplexList;
    }
    /// <summary>
    /// Builds a new list on each call, holding the combined-list entries whose channel byte equals
    /// the requested channel, in arrival order. Changing the returned list does not affect the
    /// stored one.
    /// </summary>
    public static List<ChatInfo> GetChatsChannel(ChatChannel eChannel)
    {
        List<ChatInfo> ret = new List<ChatInfo>();
        foreach (ChatInfo item in m_ComplexList)
        {
            byte channel = item.Channel;
            if (channel == (byte)eChannel)
                ret.Add(item);
        }
        return ret;
    }

    public static List<ChatInfo> GetSmallWindChats()
    {
        return m_AllSWList;
    }
    public static List<ChatInfo> GetSmallWindChatsHorn()
    {
        return m_HornSWList;
    }
    /// <summary>
    /// Returns the oldest stored admin message, or null when there is none; RemoveAdminChat(0)
    /// removes that same entry.
    /// </summary>
    public static ChatInfo GetAdminChatFirst()
    {
        if (m_AdminList.Count > 0)
        {
            return m_AdminList[0];
        }
        return null;
    }
    public static void AddChat(GameMsg_S2C_Chat msg)
    {
        if (msg == null)
        {
            Debug.LogWarning("Null GameMsg_S2C_Chat has find");
            return;
        }

        // The text goes through the deny-word filter before it is stored; the formatted prefix is
        // added later in ParseChatContent.
        ChatInfo info = new ChatInfo();
        info.Channel = msg.m_nChannel;
        info.SendRoleId = msg.m_nSenderRoleID;
        info.SendRoleName = msg.m_strSenderName;
        info.RecRoleId = msg.m_nRecivRoleID;
        info.RecRoleName = msg.m_strRecivRoleName;
        info.Txt = CChatDenyMgr.FilterChatDeny(msg.m_strText);
        info.TxtColor = msg.m_nColor;
        info.ClickSex = msg.m_nClickSex;
        info.ExtraType = msg.m_nExtraType;
        info.m_bIsVIP = msg.m_bIsVIP;
        info.m_nVIPLevel = msg.m_nVIPLevel;
        info.m_nIsVoice = msg.m_bIsVoice;
        info.HornType = msg.m_nHornType;

        // AddCurChat runs before AddComplexChat rewrites Txt, but both store the same object, so
        // the current list also ends up showing the formatted text.
        AddCurChat(info);
        AddComplexChat(info);
        AddHornSWChat(info);
        AddHornBWChat(info);
        AddPrivateChat(info);
        AddAllSWChat(info);
        AddAdminChat(info);
        AddDanceChat(info);

        // Plain private messages (extra type 0) also post a message-box entry that opens the chat
        // window on the sender. The entry is skipped when the sender ID is 0 or no display name is
        // found.
        if (msg.m_nChannel == (byte)ChatChannel.Private && msg.m_nExtraType == 0)
        {
            uint targetID = msg.m_nSenderRoleID;
            string targetName = FriendData.GetFriendDisplayName(targetID, msg.m_strSenderName);
            if (targetID != 0 && !string.IsNullOrEmpty(targetName))
            {
                ChatWndParam param = new ChatWndParam();
                param.m_RoleId = targetID;
                param.m_Name = targetName;
                param.m_Channel = (ChatChannel)msg.m_nChannel;

                MsgBoxData.AddMsg(MsgBoxInfoType.Function, UIFlag.UI_Chat, param, targetName);
            }
        }
    }

    /// <summary> 当前聊天集合中添加 </summary>
    private static void AddCurChat(ChatInfo info)
    {
        byte channel = info.Channel;
        switch (channel)
        {
            // Current falls through to System, so messages on both channels go to the current
            // list.
            case (byte)ChatChannel.Current://当前

            case (byte)ChatChannel.System://系统
                m_CurList.Add(info);
                LimitedChatLine(m_CurList);
                break;
        }
    }

	/// <summary>
	/// 小窗小喇叭聊天集合中添加
	/// </summary>
	private static void AddHornSWChat(ChatInfo info)
    {
        // World and Global messages go into both horn lists, and each list is capped on its own.
        byte channel = info.Channel;
        switch (channel)
        {
            case (byte)ChatChannel.Global://全服
            case (byte)ChatChannel.World://世界
                m_HornSWList.Add(info);
                LimitedChatLine(m_HornSWList);

                break;
        }
    }

	/// <summary>
	/// 大窗小喇叭聊天集合中添加
	/// </summary>
    private static void AddHornBWChat(ChatInfo info)
    {
        byte channel = info.Channel;
        switch (channel)
        {
            case (byte)ChatChannel.Global://全服
            case (byte)ChatChannel.World://世界
                m_HornBWList.Add(info);
                LimitedChatLine(m_HornBWList);

                break;
        }
    }

	/// <summary>
	/// 聊天集合中添加
	/// </summary>
    private static void AddComplexChat(ChatInfo info)
    {
        byte channel = info.Channel;
        switch (channel)
        {
            // Admin is not listed here, so admin messages keep their raw filtered text and reach
            // only the admin list.
            case (byte)ChatChannel.Private://私聊
            case (byte)ChatChannel.World://世界
            case (byte)ChatChannel.Global://全服
            case (byte)ChatChannel.Current://当前

            case (byte)ChatChannel.DanceGroup://舞团
            case (byte)ChatChannel.System://系统
                ParseChatContent(ref info);
                m_ComplexList.Add(info);
                LimitedChatLine(m_ComplexList);
                break;
        }
    }
	
    /// <summary>
	/// 私聊聊天集合中添加
	/// </summary>
    private static void AddPrivateChat(ChatInfo info)
    {
        byte channel = info.Channel;
        switch (channel)
        {
            case (byte)ChatChannel.Private://私聊

                m_PrivateList.Add(info);
                LimitedChatLine(m_PrivateList);

                break;
        }
    }
	
    /// <summary>
	/// 小窗所有聊天集合中添加
	/// </summary>
    private static void AddAllSWChat(ChatInfo info)
    {
        byte channel = info.Channel;
        switch (channel)
        {
            case (byte)ChatChannel.Private://私聊
            case (byte)ChatChannel.DanceGroup://舞团
            case (byte)ChatChannel.Current://当前
            case (byte)ChatChannel.System://系统
                m_AllSWList.Add(info);
                LimitedChatLine(m_AllSWList);
                break;
        }
    }

    /// <summary>
	/// 系统聊天集合中添加
	/// </summary>
    private static void AddAdminChat(ChatInfo info)
    {
        byte channel = info.Channel;
        switch (channel)
        {
            // Admin messages are kept without a size cap until RemoveAdminChat or ClearAdminCache
            // removes them.
            case (byte)ChatChannel.Admin://系统
                m_AdminList.Add(info);
                break;
        }
    }

    /// <summary>
	/// 舞团系统聊天集合中添加
	/// </summary>
	private static void AddDanceChat(ChatInfo info)
	{
		byte channel = info.Channel;
		switch (channel)
		{
			// Dance messages are kept here without a cap, while the same messages in the combined
			// and small-window lists are capped at 21.
			case (byte)ChatChannel.DanceGroup://舞团
				m_DanceList.Add(info);
				break;
		}
	}
	
	/// <summary> 加工Txt </summary>
    private static void ParseChatContent(ref ChatInfo info)
    {
        string strText = string.Empty;
        string chatfix = string.Empty;
        if (info == null)
            return;
        // The sender's display name comes from FriendData, with the sent name as the second
        // argument; the VIP marker is appended only to this local copy.
        string sendPlayerName = FriendData.GetFriendDisplayName(info.SendRoleId, info.SendRoleName);
        string recPlayerName = string.Empty;

        switch (info.Channel)
        {
            case (byte)ChatChannel.World://世界
                if (info.m_bIsVIP)
                {
                    // The plain prefix is recorded with AddShowVIPTxt before the marker is added,
                    // so NeedShowVIP can later match that text. The marker wraps 12345 plus the
                    // VIP level in '&' signs, matching ChatParam.VIPSymbol and VIPLevel_MASK. For
                    // example, sender Ann at level 3 becomes Ann&12348&. The sum is computed as an
                    // int, so it does not wrap at the ushort limit.
                    info.AddShowVIPTxt("[" + sendPlayerName);
                    sendPlayerName = sendPlayerName + '&' + ((ushort)12345 + info.m_nVIPLevel).ToString() + '&';
                }
                strText = "[" + sendPlayerName + "]" + SystemTips.GetTipsContent("All_Colon") + info.Txt;
                break;
            case (byte)ChatChannel.Global://全服
                if (info.m_bIsVIP)
                {
                    info.AddShowVIPTxt("[" + sendPlayerName);
                    sendPlayerName = sendPlayerName + '&' + ((ushort)12345 + info.m_nVIPLevel).ToString() + '&';
                }
                strText = "[" + sendPlayerName + "]" + SystemTips.GetTipsContent("All_Colon") + info.Txt;
                break;
            case (byte)ChatChannel.Private://私聊
                switch (info.ExtraType)
                {
                    // Extra type 1 builds the line around the receiver's name through the
                    // Chat_SiLiao3 tip, and the VIP marker goes on the receiver's name rather than
                    // the sender's.
                    case (byte)1://私聊2
                        {
                            chatfix = SystemTips.GetTipsContent("Chat_SiLiao");

                            recPlayerName = FriendData.GetFriendDisplayName(info.RecRoleId, info.RecRoleName);
                            if (info.m_bIsVIP)
                            {
                                info.AddShowVIPTxt("[" + chatfix + "]" + SystemTips.GetTipsContent("Chat_SiLiao3_1", new string[] { string.Empty, recPlayerName }));
                                recPlayerName = recPlayerName + '&' + ((ushort)12345 + info.m_nVIPLevel).ToString() + '&';
                            }
                            strText = "[" + chatfix + "]" + SystemTips.GetTipsContent("Chat_SiLiao3", new string[] { string.Empty, recPlayerName }) + SystemTips.GetTipsContent("All_Colon") + info.Txt;
                        }
                        break;
                    // Every other private extra type, including 0, names the sender followed by
                    // the Chat_SiLiao2 tip.
                    default:
                        {
                            chatfix = SystemTips.GetTipsContent("Chat_SiLiao");
                            if (info.m_bIsVIP)
                            {
                                info.AddShowVIPTxt("[" + chatfix + "]" + sendPlayerName);
                                sendPlayerName = sendPlayerName + '&' + ((ushort)12345 + info.m_nVIPLevel).ToString() + '&';
                            }

                            strText = "[" + chatfix + "]" + sendPlayerName + SystemTips.GetTipsContent("Chat_SiLiao2") + SystemTips.GetTipsContent("All_Colon") + info.Txt;
                        }
                        break;
                }
                break;
            case (byte)ChatChannel.Current://当前
                chatfix = SystemTips.GetTipsContent("Chat_DangQian");
                if (info.m_bIsVIP)
                {
                    info.AddShowVIPTxt("[" + chatfix + "]" + sendPlayerName);
                    sendPlayerName = sendPlayerName + '&' + ((ushort)12345 + info.m_nVIPLevel).ToString() + '&';
                }
                strText = "[" + chatfix + "]" + sendPlayerName + SystemTips.GetTipsContent("All_Colon") + info.Txt;
                break;
            // System lines carry no sender name and never get a VIP marker.
            case (byte)ChatChannel.System://系统
                chatfix = SystemTips.GetTipsContent("Chat_System");
                strText = "[" + chatfix + "]" + SystemTips.GetTipsContent("All_Colon") + info.Txt;
                break;
			case (byte)ChatChannel.DanceGroup://舞团
				switch (info.ExtraType)
				{
					// Extra type 1 formats the line with the Chat_DanceAnnouncement tip and no
					// sender name, so VIP status is ignored.
					case (byte)1://舞团公告
						{

							chatfix = SystemTips.GetTipsContent("Chat_DanceAnnouncement");
							
							strText = "[" + chatfix + "]" + SystemTips.GetTipsContent("All_Colon") + info.Txt;
						}
						break;
					default:
						{
							chatfix = SystemTips.GetTipsContent("Chat_Dance");
							if (info.m_bIsVIP)
							{
								info.AddShowVIPTxt("[" + chatfix + "]" + sendPlayerName);
								sendPlayerName = sendPlayerName + '&' + ((ushort)12345 + info.m_nVIPLevel).ToString() + '&';
							}
							strText = "[" + chatfix + "]" + sendPlayerName + SystemTips.GetTipsContent("All_Colon") + info.Txt;
						}
						break;
				}
				break;
			default:
                strText = info.Txt;
                break;
        }

        info.Txt = strText;
    }

    /// <summary> 保持最新21条聊天 </summary>
    private static void LimitedChatLine(List<ChatInfo> dic)
    {
        // Removes at most one entry, the oldest, so the list holds at 21 only because every add is
        // followed by this call. For example, the 22nd add brings the count to 22, index 0 is
        // dropped, and 21 remain.
        if (dic.Count <= 21)
        {
            return;
        }
        dic.RemoveAt(0);
    }

    //清空聊天
    public static void ClearChatCache()
    {
        m_ComplexList.Clear();
        m_CurList.Clear();
        m_PrivateList.Clear();
        m_HornBWList.Clear();
        m_HornSWList.Clear();
        m_AllSWList.Clear();
        m_DanceList.Clear();

        m_CurrentChatParam = null;
    }
    public static void ClearAdminCache()
    {
        m_AdminList.Clear(); 
    }

    /// <summary>
    /// Clears the list the large window uses for that channel. World and Global also clear the
    /// small-window horn list. All falls through to the combined list and also clears both
    /// small-window lists.
    /// </summary>
    public static void ClearChatCache(ChatChannel channel)
    {
        GetChatsBigWindow(channel).Clear();

        if (channel == ChatChannel.World
            || channel == ChatChannel.Global)
        {
            GetSmallWindChatsHorn().Clear();
        }
        else if (channel == ChatChannel.All)
        {
            GetSmallWindChatsHorn().Clear();
            GetSmallWindChats().Clear();
        }
    }

    //清除指定下标下的系统公告
    public static void RemoveAdminChat(int index)
    {
        // Out-of-range indexes, including negative ones, are logged as warnings instead of
        // throwing.
        if (m_AdminList.Count > index && index >= 0)
        {
            m_AdminList.RemoveAt(index);
        }
        else
        {
            Debug.LogWarning("Can not remove admin type chat,index=" + index);
        }
    }
}
