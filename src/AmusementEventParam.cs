/// <summary>
/// Describes server-sent amusement events, with one subclass per event that has a fixed EventID and
/// a DoDecode that reads its fields in wire order; there is no encode side. The base setter is
/// never called, so the base reports 0, and its empty DoDecode reads nothing.
/// </summary>
public class AmusementEventParam
{
    public virtual byte EventID
    {
        get;
        private set;
    }

    public AmusementEventParam()
    { 
    }

    public virtual void DoDecode( NetReadBuffer DataIn )
    {
    }
}

public class AmusementEventParam_MerryGoRound : AmusementEventParam
{
    public override byte EventID { get { return 1; } }

    public float m_Duration;
    public string m_MusicName = string.Empty;

    public AmusementEventParam_MerryGoRound()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        // The duration arrives as an integer and becomes a float, so a wire value of 30 gives
        // 30.0f.
        m_Duration = (float)DataIn.GetInt();
        m_MusicName = DataIn.GetPerfixString();
    }
}

public class AmusementEventParam_ExtraExp : AmusementEventParam
{
    public override byte EventID { get { return 2; } }

    public uint m_RoleID;
    public int m_Exp;

    public AmusementEventParam_ExtraExp()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        m_RoleID = DataIn.GetUInt();
        m_Exp = DataIn.GetInt();
    }
}

public class AmusementEventParam_PushSwing : AmusementEventParam
{
    public override byte EventID { get { return 3; } }

    public byte m_PowerLev;
    public float m_Duration;
    public string m_MusicName = string.Empty;

    public AmusementEventParam_PushSwing()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        m_PowerLev = DataIn.GetByte();
        // The integer is widened to float implicitly. m_MusicName is not read here, so it stays an
        // empty string.
        m_Duration = DataIn.GetInt();
    }
}

public class AmusementEventParam_UnderseaBoat : AmusementEventParam
{
    public override byte EventID { get { return 4; } }

    public byte m_DesDock;
    public float m_Duration;

    public AmusementEventParam_UnderseaBoat()
    {
    }

    public override void DoDecode(NetReadBuffer DataIn)
    {
        m_DesDock = DataIn.GetByte();
        m_Duration = DataIn.GetInt();
    }
}
