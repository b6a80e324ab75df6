using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the effect tables (effects, chat bubbles, room badges, horns, dance group badges and
/// effects) from the static data folder,
/// the outer copy first, then the packaged one.
/// </summary>
public class CEffectInfoLoader
{
    public IEnumerator Load(string strFileName)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(GlobalValue.s_StaDataDir + strFileName) || file.Open(GlobalValue.s_InStaDataDir + strFileName))
        {
            StaticData.EffectInfoMgr.Load(file);
        }
        else
        {
            Debug.LogWarning("No exist " + strFileName + " file.");
        }
        yield return null;
    }
}
