/// <summary>
/// Reads the chat motions.
/// </summary>
public class ChatMotionLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.ChatMotionMgr.LoadMotion(file);
    }
}
