/// <summary>
/// Reads the achievements.
/// </summary>
public class CAchieveInfoLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.AchieveInfoMgr.Load(file);
    }
}
