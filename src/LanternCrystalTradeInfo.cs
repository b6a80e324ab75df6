/*
 * Decodes one crystal trade option: index byte, icon name, short crystal count and uint price, in
 * that stream order.
 */
using System;

public class LanternCrystalTradeInfo
{
    public byte m_TradeIndex;
    public string m_IconName = string.Empty;
    public Int16 m_CrystalCount;
    public UInt32 m_Price;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_TradeIndex = DataIn.GetByte();
        m_IconName = DataIn.GetPerfixString();
        m_CrystalCount = DataIn.GetShort();
        m_Price = DataIn.GetUInt();
    }
}
