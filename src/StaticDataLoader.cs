using System.Collections;
using UnityEngine;

/// <summary>
/// Reads one static data file, the outer copy first, then the packaged one, and hands it to Read.
/// </summary>
public abstract class StaticDataLoader
{
    public IEnumerator Load(string strFileName)
    {
        XQFileStream file = new XQFileStream();
        if (file.Open(GlobalValue.s_StaDataDir + strFileName) || file.Open(GlobalValue.s_InStaDataDir + strFileName))
        {
            Read(file);
        }
        else
        {
            Debug.LogWarning("No exist " + strFileName + " file.");
        }
        yield return null;
    }

    protected abstract void Read(XQFileStream file);
}
