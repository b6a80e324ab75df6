/*
 * Carries the personal mailbox protocol: page, single-mail, send, delete and claim-item requests,
 * their S2C replies, and two push notices for new and unread mail. Requests return false from
 * doEncode when given a null buffer and true otherwise, and replies do the same for a null input
 * buffer. The mailbox reply fills a table keyed by mail ID from a list of base records and can
 * also carry the full body of one mail. The single-mail reply decodes a MailInfo only when its
 * result byte is zero. Each class has a static CreateMsg that returns a new, empty instance.
 */
using System.Collections.Generic;

// 领取邮箱
public class GameMsg_C2S_GetMailBox : GameMsgBase
{
    public ushort nPage;
    public GameMsg_C2S_GetMailBox()
        : base(4609)
    {
        nPage = 0;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            // Only the page number is sent; the constructor sets it to 0.
            DataOut.PutUShort(nPage);
            return true;
        }

        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_GetMailBox();
    }
}
public class GameMsg_S2C_GetMailBox : GameMsgBase
{
    public MailInfo aFirstMail;
    public XQHashtable aMailMap = new XQHashtable();

    public GameMsg_S2C_GetMailBox()
        : base((int)GameMsgType.MSG_S2C_GETMAILBOX)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            // 先读取邮件基本信息数组
            ushort arrCount = DataIn.GetUShort();
            // With a count of zero the reply stops here: no base records and no first-mail flag
            // are read, and aFirstMail stays null.
            if (arrCount > 0)
            {
                // The loop counts down only to run arrCount times. The value of index is never
                // used, so records are read in wire order.
                for (ushort index = arrCount; index > 0; index--)
                {
                    MailBaseInfo aBaseInfo = new MailBaseInfo();
                    if (null != aBaseInfo)
                    {
                        aBaseInfo.doDecode(DataIn);
                        // A record with mail ID zero is still decoded, which keeps the buffer
                        // aligned, but it is not stored in the map.
                        if (aBaseInfo.m_nMailID > 0)
                        {
                            aMailMap.Add(aBaseInfo.m_nMailID, aBaseInfo);
                        }
                    }
                }
                // 再读取第一封的具体信息
                byte bProcessFirst = DataIn.GetByte();
                // A non-zero flag byte means a full MailInfo for one mail follows the list; zero
                // leaves aFirstMail null.
                if (bProcessFirst > 0)
                {
                    aFirstMail = new MailInfo();
                    aFirstMail.doDecode(DataIn);
                }
            }
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetMailBox();
    }
}

// 领取单封邮件信息
public class GameMsg_C2S_GetMailInfo : GameMsgBase
{
    public long nMailID;

    public GameMsg_C2S_GetMailInfo()
        : base(4610)
    {
        nMailID = 0;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            DataOut.PutInt64(nMailID);
            return true;
        }

        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_GetMailInfo();
    }
}
public class GameMsg_S2C_GetMailInfo : GameMsgBase
{
    public byte nResult;
    public MailInfo aMailInfo = new MailInfo();

    public GameMsg_S2C_GetMailInfo()
        : base((int)GameMsgType.MSG_S2C_GETMAILINFO)
    {
        nResult = 0;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            nResult = DataIn.GetByte();
            if (0 == nResult)
            {
                // Result 0 means a MailInfo body follows, and the method returns that decode's
                // result. Any other result byte is a complete message with no body, so the method
                // returns true without reading further and aMailInfo keeps its empty default.
                if (null != aMailInfo && aMailInfo.doDecode(DataIn))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetMailInfo();
    }
}

// 发送邮件
public class GameMsg_C2S_SendMail : GameMsgBase
{
    public uint nReceiverID;
    public string strReceiverName;
    public string strTitle;
    public string strContent;

    public GameMsg_C2S_SendMail()
        : base(4611)
    {
        nReceiverID = 0;
        strReceiverName = string.Empty;
        strTitle = string.Empty;
        strContent = string.Empty;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            DataOut.PutUInt(nReceiverID);
            // After the receiver ID, the receiver name, title and content are written in that
            // order as strings.
            DataOut.PutString(strReceiverName);
            DataOut.PutString(strTitle);
            DataOut.PutString(strContent);
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_SendMail();
    }
}
public class GameMsg_S2C_SendMail : GameMsgBase
{
    public byte nResult;

    public GameMsg_S2C_SendMail()
        : base((int)GameMsgType.MSG_S2C_SENDMAIL)
    {
        nResult = 0;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            nResult = DataIn.GetByte();
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_SendMail();
    }
}

// 删除邮件
public class GameMsg_C2S_DeleteMail : GameMsgBase
{
    public List<long> aListMailID;

    public GameMsg_C2S_DeleteMail()
        : base(4612)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // A null list is sent as a count of zero with no IDs, so callers may leave aListMailID
        // unset.
        ushort nMailCount = 0;
        if (null != aListMailID)
        {
            // The count is cast to ushort, and the loop uses that cast value, so it writes exactly
            // as many IDs as the count announces.
            nMailCount = (ushort)aListMailID.Count;
        }
        if (null != DataOut)
        {
            DataOut.PutUShort(nMailCount);
            if (nMailCount > 0)
            {
                for (int index = 0; index < nMailCount; index++)
                {
                    // Each ID is written as a 64-bit value, matching nMailID in the other mail
                    // messages.
                    DataOut.PutInt64(aListMailID[index]);
                }
            }
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_DeleteMail();
    }
}
public class GameMsg_S2C_DeleteMail : GameMsgBase
{
    public byte nResult;

    public GameMsg_S2C_DeleteMail()
        : base(4617)
    {
        nResult = 0;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            nResult = DataIn.GetByte();
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_DeleteMail();
    }
}

// 领取邮件物品
public class GameMsg_C2S_GetMailItem : GameMsgBase
{
    public long nMailID;

    public GameMsg_C2S_GetMailItem()
        : base(4613)
    {
        nMailID = 0;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            DataOut.PutInt64(nMailID);
            return true;
        }

        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_GetMailItem();
    }
}
public class GameMsg_S2C_GetMailItem : GameMsgBase
{
    public byte nResult;
    public string strErr;

    public GameMsg_S2C_GetMailItem()
        : base((int)GameMsgType.MSG_S2C_GETMAILITEM)
    {
        nResult = 0;
        strErr = string.Empty;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            nResult = DataIn.GetByte();
            // The error string is read whatever the result byte is, so the reply must contain both
            // fields for decoding to line up.
            strErr = DataIn.GetPerfixString();
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetMailItem();
    }
}

// 收到新消息
public class GameMsg_S2C_ReceiveMail : GameMsgBase
{
    public long nMailID;

    public GameMsg_S2C_ReceiveMail()
        : base(4619)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            // The notice holds only the new mail's 64-bit ID.
            nMailID = DataIn.GetInt64();
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ReceiveMail();
    }
}

public class GameMsg_S2C_UnReadMail : GameMsgBase
{
    public ushort m_nMailCount; // 未领取的邮件数

    public GameMsg_S2C_UnReadMail()
        : base((int)GameMsgType.OP_NotifySumMailInfor)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            m_nMailCount = DataIn.GetUShort();  // 未领取的邮件数
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_UnReadMail();
    }
}
