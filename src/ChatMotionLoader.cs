using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the chat motions from the static data folder,
/// the outer copy first, then the packaged one.
/// </summary>
public class ChatMotionLoader
{
    public IEnumerator Load(string strFileName)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(GlobalValue.s_StaDataDir + strFileName) || file.Open(GlobalValue.s_InStaDataDir + strFileName))
        {
            StaticData.ChatMotionMgr.LoadMotion(file);
        }
        else
        {
            Debug.LogWarning("No exist " + strFileName + " file.");
        }
        yield return null;
    }
}
