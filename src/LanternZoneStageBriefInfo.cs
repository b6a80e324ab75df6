/*
 * Holds brief per-stage data decoded from the stream, and groups those stages by page for display.
 */
using System.Collections.Generic;

public class LanternZoneStagePageInfo
{
    public int m_Page;
    public List<LanternZoneStageBriefInfo> m_PageStageList = new List<LanternZoneStageBriefInfo>();
}

public class LanternZoneStageBriefInfo
{
    public byte m_StageIndex;
    public bool m_IsBossStage;
    public bool m_IsActived;
    public byte m_StarGained;
    public float m_Pos_x;
    public float m_Pos_y;
    public bool m_HasStory;
    /// <summary>
    /// The page number is not read by DoDecode. It keeps its default of 0 until set.
    /// </summary>
    public int m_Page;        //客户端自用

    /// <summary>
    /// Reads are strictly ordered: index, two flags, stars, two floats for the position, then the
    /// story flag.
    /// </summary>
    public void DoDecode(NetReadBuffer DataIn)
    {
        m_StageIndex = DataIn.GetByte();    // 序号
        m_IsBossStage = DataIn.GetBool();      // 是否为关卡头目
        m_IsActived = DataIn.GetBool();     // 是否已解锁
        m_StarGained = DataIn.GetByte();    // 获得星星数
        m_Pos_x = DataIn.GetFloat();        // 关卡位于的x位置
        m_Pos_y = DataIn.GetFloat();        // 关卡位于的y位置
        m_HasStory = DataIn.GetBool();      // 是否有剧情
    }
}
