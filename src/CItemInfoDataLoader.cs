/// <summary>
/// Reads the item types.
/// </summary>
public class CItemInfoDataLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.ItemDataMgr.Load(file);
    }

    /// <summary>
    /// Item types the server sends in the same layout as the file; they join the loaded ones.
    /// </summary>
    public void AddDataFromBuffer(byte[] data)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(data))
        {
            Read(file);
        }
    }
}
