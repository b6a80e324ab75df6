/*
 * Decodes one end-of-stage result: an int position, a uint score and a name.
 */
using System;

public class LanternStageEndInfo
{
    public int m_Pos;
    public UInt32 m_Score;
    public string m_Name = string.Empty;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_Pos = DataIn.GetInt();
        m_Score = DataIn.GetUInt();
        m_Name = DataIn.GetPerfixString();
    }
}
