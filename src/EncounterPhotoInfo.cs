/// <summary>
/// One photo of an encounter: which stage, and whether the boy and the girl are in it.
/// </summary>
public class EncounterPhotoInfo
{
    public int m_PhotoIndex;
    public string m_StageName = string.Empty;
    public bool m_bMalePhoto;
    public bool m_bFemalePhoto;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_PhotoIndex = DataIn.GetInt();
        m_StageName = DataIn.GetPerfixString();
        m_bMalePhoto = DataIn.GetBool();
        m_bFemalePhoto = DataIn.GetBool();
    }
}
