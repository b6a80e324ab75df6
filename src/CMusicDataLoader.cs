/// <summary>
/// Reads the dance modes, then the stages, then the songs.
/// </summary>
public class CMusicDataLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.ModelDataMgr.Load(file);
        StaticData.SceneDataMgr.Load(file);
        StaticData.MusicDataMgr.Load(file);
    }
}
