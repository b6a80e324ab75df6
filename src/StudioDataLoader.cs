/// <summary>
/// Reads the photo studio backgrounds, actions and themes.
/// </summary>
public class StudioDataLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.StudioInfoMgr.LoadStudioInfo(file);
    }
}
