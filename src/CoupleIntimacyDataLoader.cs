/// <summary>
/// Reads the couple intimacy levels.
/// </summary>
public class CoupleIntimacyDataLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.CoupleIntiMgr.Load(file);
    }
}
