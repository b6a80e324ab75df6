/*
 * Decodes one star reward tier: index, gained flag, stars required, a counted list of reward items
 * and a trailing money int.
 */
using System;
using System.Collections.Generic;

public class LanternStarRewardInfo
{
    public byte m_RewardIndex;
    public bool m_HasGained;
    public UInt16 m_StarDemanded;
    public List<RewardItemElem> m_Reward = new List<RewardItemElem>();
    public int m_Money;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_RewardIndex = DataIn.GetByte();
        m_HasGained = DataIn.GetBool();
        m_StarDemanded = DataIn.GetUShort();
        UInt16 uiCountLimited = DataIn.GetUShort();

        for (UInt16 i = 0; i < uiCountLimited; ++i)
        {
            RewardItemElem elem = new RewardItemElem();
            elem.doDecode(DataIn);
            m_Reward.Add(elem);
        }

        // The money value comes after the item list, so it is read only once every item has been
        // decoded.
        m_Money = DataIn.GetInt();
    }
}
