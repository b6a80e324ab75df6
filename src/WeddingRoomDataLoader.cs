/// <summary>
/// Reads the wedding room types.
/// </summary>
public class WeddingRoomDataLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.WeddingRoomMgr.Load(file);
    }
}
