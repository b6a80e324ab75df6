/// <summary>
/// The few role fields needed to build another player's avatar: who, sex and skin, dance group and VIP.
/// </summary>
public class BriefAttr
{
    public uint m_nRoleID = 0;
    public string m_strRoleName = string.Empty;
    public bool m_bIsBoy = true;
    public byte m_nSkinColor = 1;
    public string m_strDanceGroup = string.Empty;
    public byte m_nDanceGroupPos = 0;
    public byte m_nBadgeId = 0;
    public byte m_nEffectId = 0;
    public bool m_bIsVIP = false;
    public ushort m_nVIPLevel = 0;
}
