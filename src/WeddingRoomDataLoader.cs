using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the wedding room types from the static data folder,
/// the outer copy first, then the packaged one.
/// </summary>
public class WeddingRoomDataLoader
{
    public IEnumerator Load(string strFileName)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(GlobalValue.s_StaDataDir + strFileName) || file.Open(GlobalValue.s_InStaDataDir + strFileName))
        {
            StaticData.WeddingRoomMgr.Load(file);
        }
        else
        {
            Debug.LogWarning("No exist " + strFileName + " file.");
        }
        yield return null;
    }
}
