/// <summary>
/// Reads the experience per level.
/// </summary>
public class ExpDataLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.ExpInfoMgr.Load(file);
    }
}
