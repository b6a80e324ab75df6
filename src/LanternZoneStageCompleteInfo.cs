/*
 * Decodes the full details of one stage: its crystal cost, song settings, a counted list of target
 * strings, the skip item and its cost, a counted list of reward items and the money reward.
 */
using System;
using System.Collections.Generic;

public class LanternZoneStageCompleteInfo
{
    public byte m_StageIndex;
    public bool m_IsBossStage;
    public byte m_StarGained;
    public Int16 m_CrystalNeed;     // 开启关卡需要的晶石数
    public byte m_SceneID;
    public UInt16 m_SongID;
    public string m_SongName = string.Empty;
    public byte m_SongMode;
    public byte m_SongLevel;
    public List<string> m_TargetInfo = new List<string>();
    public UInt16 m_SkipItemID;
    public UInt16 m_SkipItemNeed;
    public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
    public int m_Money;   
    // 过关奖励
    // 过关金钱

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_StageIndex = DataIn.GetByte();
        m_IsBossStage = DataIn.GetBool();
        m_StarGained = DataIn.GetByte();
        m_CrystalNeed = DataIn.GetShort();
        m_SceneID = DataIn.GetByte();
        m_SongID = DataIn.GetUShort();
        m_SongName = DataIn.GetPerfixString();
        m_SongMode = DataIn.GetByte();
        m_SongLevel = DataIn.GetByte();
        // The same counter variable is used first for the target strings and then, re-read from
        // the stream, for the reward items.
        UInt16 uiLenInfo = DataIn.GetUShort();
        for (int i = 0; i < uiLenInfo; ++i)
        {
            string info = DataIn.GetPerfixString();
            m_TargetInfo.Add(info);
        }
        // The skip item ID and its required count sit between the two counted lists, so they must
        // be read at exactly this point.
        m_SkipItemID = DataIn.GetUShort();
        m_SkipItemNeed = DataIn.GetUShort();
        uiLenInfo = DataIn.GetUShort();
        for (int i = 0; i < uiLenInfo; ++i)
        {
            RewardItemElem elem = new RewardItemElem();
            elem.doDecode(DataIn);
            m_RewardList.Add(elem);
        }
        // Both lists are appended without clearing, so decoding into a reused instance would add
        // to the earlier entries.
        m_Money = DataIn.GetInt();
    }
}
