/// <summary>
/// Reads the quest table the server sends as binary data.
/// </summary>
public class CQuestDataLoader
{
    public void LoadDataFromBuffer(byte[] data)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(data))
        {
            StaticData.QuestMgr.ReadDoc(ref file);
        }
    }
}
