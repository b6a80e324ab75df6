/// <summary>
/// Reads the amusement park scenes and poses.
/// </summary>
public class AmusementDataLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.AmusementMgr.LoadAmusementDataInfo(file);
    }
}
