/*
 * Keeps one role's attributes in public fields that callers read and change directly. doDecode
 * overwrites every field except RolePosition and RoleOrient from a network buffer. The BriefAttr
 * constructor sets only ten appearance, group and VIP fields and leaves the rest at their initial
 * values, such as Level 1 and Money 0. Copy gives an independent snapshot. The two helpers turn a
 * constellation number into a tips key and a level into an experience figure.
 */
using UnityEngine;

/// <summary>
/// A player's role data. The main player's comes whole from the server (doDecode, in field order);
/// other players' are built from their BriefAttr.
/// </summary>
public class PlayerAttr
{
    public uint RoleID = 0;
    public string RoleName = string.Empty;
    public bool IsBoy = true;
    public byte SkinColor = 1;
    public ushort Level = 1;
    public int Exp = 0;
    public uint Money = 0;
    public uint Pt = 0;
    public uint PtBind = 0;
    public int Change = 0;
    public byte Constellation = 0;
    public string Signature = string.Empty;
    public bool IsVIP = false;
    public ushort VIPLevel = 0;
    public string DanceGroup = string.Empty;
    public byte DanceGroupPos = 0;
    public byte BadgeId = 0;
    public byte EffectId = 0;
    public byte BadgeGridNum = 0;
    public int TransformID = 0;
    public bool HasFirstReCharge = false;
    public bool CompleteTeachGuide = false;
    public bool CompleteDanceAni = false;
    public ProcGuide CompleteProcGuide = ProcGuide.None;
    public int CurLineID = 0;
    public string CurLineName = string.Empty;
    public bool EnableAudition = false;
    public string PlayerServerName = string.Empty;

    /// <summary>
    /// Neither constructor nor doDecode sets these two, so they stay at zero until a caller assigns
    /// them.
    /// </summary>
    public Vector3 RolePosition = Vector3.zero;
    public float RoleOrient = 0f;

    public PlayerAttr()
    {
    }

    /// <summary>
    /// Fields that BriefAttr doesn't carry keep their initial values, so such an object reports
    /// Level 1, Exp 0 and an empty Signature whatever the real role has.
    /// </summary>
    public PlayerAttr(BriefAttr brief)
    {
        RoleID = brief.m_nRoleID;
        RoleName = brief.m_strRoleName;
        IsBoy = brief.m_bIsBoy;
        SkinColor = brief.m_nSkinColor;
        DanceGroup = brief.m_strDanceGroup;
        DanceGroupPos = brief.m_nDanceGroupPos;
        BadgeId = brief.m_nBadgeId;
        EffectId = brief.m_nEffectId;
        IsVIP = brief.m_bIsVIP;
        VIPLevel = brief.m_nVIPLevel;
    }

    public PlayerAttr Copy()
    {
        // Every field is a value type, a string or the Vector3 struct, so the shallow clone shares
        // nothing that can be changed through the original.
        return (PlayerAttr)MemberwiseClone();
    }

    public void doDecode(NetReadBuffer DataIn)
    {
        // Each Get consumes the next value from the buffer, so these lines must stay in the
        // sender's order; moving or dropping one shifts every later field.
        RoleID = DataIn.GetUInt();
        RoleName = DataIn.GetPerfixString();
        IsBoy = DataIn.GetBool();
        SkinColor = DataIn.GetByte();
        Level = DataIn.GetUShort();
        Exp = DataIn.GetInt();
        Money = DataIn.GetUInt();
        Pt = DataIn.GetUInt();
        PtBind = DataIn.GetUInt();
        Change = DataIn.GetInt();
        Constellation = DataIn.GetByte();
        Signature = DataIn.GetPerfixString();
        IsVIP = DataIn.GetBool();
        VIPLevel = DataIn.GetUShort();
        DanceGroup = DataIn.GetPerfixString();
        DanceGroupPos = DataIn.GetByte();
        BadgeId = DataIn.GetByte();
        EffectId = DataIn.GetByte();
        BadgeGridNum = DataIn.GetByte();
        TransformID = DataIn.GetInt();
        HasFirstReCharge = DataIn.GetBool();
        CompleteTeachGuide = DataIn.GetBool();
        CompleteDanceAni = DataIn.GetBool();
        // The int is cast without a check, so a number that ProcGuide doesn't name is kept as it
        // is.
        CompleteProcGuide = (ProcGuide)DataIn.GetInt();
        CurLineID = DataIn.GetInt();
        CurLineName = DataIn.GetPerfixString();
        EnableAudition = DataIn.GetBool();
        PlayerServerName = DataIn.GetPerfixString();
    }

    /// <summary>
    /// The tips key of a constellation's name: All_Constell_1 to All_Constell_12 for signs 0 to 11.
    /// </summary>
    public string GetConstellationByID(int nConstellation)
    {
        // There is no range check: 12 gives All_Constell_13 and -1 gives All_Constell_0.
        return "All_Constell_" + (nConstellation + 1).ToString();
    }

    /// <summary>
    /// Experience needed to finish the level, from the level table.
    /// </summary>
    public int GetTotalExpByLev(ushort nLevel)
    {
        return StaticData.ExpInfoMgr.GetExpByLev(nLevel);
    }
}
