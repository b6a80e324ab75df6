using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the photo studio backgrounds, actions and themes from the static data folder,
/// the outer copy first, then the packaged one.
/// </summary>
public class StudioDataLoader
{
    public IEnumerator Load(string strFileName)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(GlobalValue.s_StaDataDir + strFileName) || file.Open(GlobalValue.s_InStaDataDir + strFileName))
        {
            StaticData.StudioInfoMgr.LoadStudioInfo(file);
        }
        else
        {
            Debug.LogWarning("No exist " + strFileName + " file.");
        }
        yield return null;
    }
}
