/// <summary>
/// One charge reward rule as the server sends it: the charge range, then the M-coin and money
/// ratios and quotas.
/// </summary>
public class ChargeRuleMsg
{
    public int m_nChargeRangeLower;
    public int m_nChargeRangeUpper;
    public int m_nChargeMcoinRatio;
    public int m_nChargeMcoinQuota;
    public int m_nChargeMoneyRatio;
    public int m_nChargeMoneyQuota;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nChargeRangeLower = DataIn.GetInt();
        m_nChargeRangeUpper = DataIn.GetInt();
        m_nChargeMcoinRatio = DataIn.GetInt();
        m_nChargeMcoinQuota = DataIn.GetInt();
        m_nChargeMoneyRatio = DataIn.GetInt();
        m_nChargeMoneyQuota = DataIn.GetInt();
    }
}
