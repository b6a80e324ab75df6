using System;
using System.Collections.Generic;

/// <summary>
/// A new-player quest as the server describes it: which day it belongs to, its goal text and its
/// money and item rewards.
/// </summary>
public class CFresherQuestDoc
{
    public UInt16 m_QuestID;
    public byte m_nDay;
    public string m_QuestDes = string.Empty;
    public int m_nMoney;
    public List<RewardItemElem> m_listRewardItem = new List<RewardItemElem>();

    public void doDecode(NetReadBuffer DataIn)
    {
        m_QuestID = DataIn.GetUShort();
        m_nDay = DataIn.GetByte();
        m_QuestDes = DataIn.GetPerfixString();
        m_nMoney = DataIn.GetInt();
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; i++)
        {
            RewardItemElem item = new RewardItemElem();
            item.doDecode(DataIn);
            m_listRewardItem.Add(item);
        }
    }
}
