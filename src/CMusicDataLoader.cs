using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the dance modes, then the stages, then the songs from the static data folder,
/// the outer copy first, then the packaged one.
/// </summary>
public class CMusicDataLoader
{
    public IEnumerator Load(string strFileName)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(GlobalValue.s_StaDataDir + strFileName) || file.Open(GlobalValue.s_InStaDataDir + strFileName))
        {
            StaticData.ModelDataMgr.Load(file);
            StaticData.SceneDataMgr.Load(file);
            StaticData.MusicDataMgr.Load(file);
        }
        else
        {
            Debug.LogWarning("No exist " + strFileName + " file.");
        }
        yield return null;
    }
}
