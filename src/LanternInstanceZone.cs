/*
 * Decodes zone data in two forms. The brief form carries the index, name and two flags. The
 * complete form adds the map name, the current stage and a counted list of stages, each decoded by
 * LanternZoneStageBriefInfo.
 */
using System;
using System.Collections.Generic;

public class LanternInstanceZoneBriefInfo
{    
    public byte m_ZoneIndex;
    public string m_ZoneName = string.Empty;
    public bool m_HasActivated;
    public bool m_HasStory;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_ZoneIndex = DataIn.GetByte();
        m_ZoneName = DataIn.GetPerfixString();
        m_HasActivated = DataIn.GetBool();
        m_HasStory = DataIn.GetBool();
    }
}

public class LanternInstanceZoneCompleteInfo
{
    public byte m_ZoneIndex;
    public string m_ZoneName = string.Empty;
    public string m_ZoneMapName = string.Empty;
    public byte m_CurStageIndex;
    public List<LanternZoneStageBriefInfo> m_StageList = new List<LanternZoneStageBriefInfo>();

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_ZoneIndex = DataIn.GetByte();
        m_ZoneName = DataIn.GetPerfixString();
        m_ZoneMapName = DataIn.GetPerfixString();
        m_CurStageIndex = DataIn.GetByte();
        // A current stage index of 0 from the stream is stored as 1, so this field is never 0
        // after decoding.
        if (m_CurStageIndex == 0)
        {
            m_CurStageIndex = 1;
        }
        // Stages are appended without clearing the list, so decode into a fresh instance.
        UInt16 stageCount = DataIn.GetUShort();
        for (int i = 0; i < stageCount; ++i)
        {
            LanternZoneStageBriefInfo stage = new LanternZoneStageBriefInfo();
            stage.DoDecode(DataIn);
            m_StageList.Add(stage);
        }
    }
}
