using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the lantern adventure NPCs from the static data folder,
/// the outer copy first, then the packaged one.
/// </summary>
public class LanternDataLoader
{
    public IEnumerator Load(string strFileName)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(GlobalValue.s_StaDataDir + strFileName) || file.Open(GlobalValue.s_InStaDataDir + strFileName))
        {
            StaticData.LanternMgr.LoadLanternDataInfo(file);
        }
        else
        {
            Debug.LogWarning("No exist " + strFileName + " file.");
        }
        yield return null;
    }
}
