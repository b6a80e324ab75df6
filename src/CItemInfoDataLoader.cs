using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the item types from the static data folder,
/// the outer copy first, then the packaged one.
/// </summary>
public class CItemInfoDataLoader
{
    public IEnumerator Load(string strFileName)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(GlobalValue.s_StaDataDir + strFileName) || file.Open(GlobalValue.s_InStaDataDir + strFileName))
        {
            StaticData.ItemDataMgr.Load(file);
        }
        else
        {
            Debug.LogWarning("No exist " + strFileName + " file.");
        }
        yield return null;
    }

    /// <summary>
    /// Item types the server sends in the same layout as the file; they join the loaded ones.
    /// </summary>
    public void AddDataFromBuffer(byte[] data)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(data))
        {
            StaticData.ItemDataMgr.Load(file);
        }
    }
}
