/// <summary>
/// Reads the lantern adventure NPCs.
/// </summary>
public class LanternDataLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.LanternMgr.LoadLanternDataInfo(file);
    }
}
