using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the amusement park scenes and poses from the static data folder,
/// the outer copy first, then the packaged one.
/// </summary>
public class AmusementDataLoader
{
    public IEnumerator Load(string strFileName)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(GlobalValue.s_StaDataDir + strFileName) || file.Open(GlobalValue.s_InStaDataDir + strFileName))
        {
            StaticData.AmusementMgr.LoadAmusementDataInfo(file);
        }
        else
        {
            Debug.LogWarning("No exist " + strFileName + " file.");
        }
        yield return null;
    }
}
