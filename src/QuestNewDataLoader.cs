/// <summary>
/// Reads the new-style quest table the server sends as binary data.
/// </summary>
public class QuestNewDataLoader
{
    public void LoadDataFromBuffer(byte[] data)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(data))
        {
            StaticData.QuestNewMgr.LoadQuest(file);
        }
    }
}
