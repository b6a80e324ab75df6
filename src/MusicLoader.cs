using System.Collections;
using UnityEngine;

/// <summary>
/// Loads one song from the music folder (or the packed one) into an AudioClip named after the
/// file; Realease drops it.
/// </summary>
public class MusicLoader
{
    private string m_strMusicName;
    private WWW m_WWW;
    private AudioClip m_AudioClip;

    public MusicLoader(string musicName)
    {
        m_strMusicName = musicName;
    }

    public AudioClip audioClip
    {
        get { return m_AudioClip; }
    }

    public IEnumerator LoadMusic(bool bInPackage)
    {
        string strDir = bInPackage ? GlobalValue.s_InMusicWWWDir : GlobalValue.s_MusicWWWDir;
        m_WWW = new WWW(strDir + m_strMusicName);
        while (!m_WWW.isDone)
        {
            yield return null;
        }

        if (!string.IsNullOrEmpty(m_WWW.error))
        {
            Debug.LogWarning("Music not loaded: " + m_WWW.error);
        }
        m_AudioClip = new AudioClip();
        m_AudioClip.name = m_strMusicName;
    }

    public void Realease()
    {
        if (m_WWW != null)
        {
            m_WWW.Dispose();
            m_WWW = null;
        }
        m_AudioClip = null;
    }
}
