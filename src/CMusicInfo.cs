using System;

public class CMusicInfo
{
    public UInt16 m_nMusicID = 0;
    public string m_strMusicName = string.Empty;
    public string m_strSingerName = string.Empty;
    public string m_strMusicSource = string.Empty;
    public string m_strIcon = string.Empty;
    public string m_strAtlas = string.Empty;
    public int m_nTime = 0;
    public int m_nBpm = 0;
    public bool m_bIsNew = false;

    /// <summary>
    /// A ushort id, four length-prefixed strings (name, singer, music file, icon), the atlas
    /// string, then the int length in seconds, the int bpm and the "new" flag.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        ushort len = 0;
        file.ReadUShort(ref m_nMusicID);
        file.ReadUShort(ref len);
        file.ReadString(ref m_strMusicName, len);
        file.ReadUShort(ref len);
        file.ReadString(ref m_strSingerName, len);
        file.ReadUShort(ref len);
        file.ReadString(ref m_strMusicSource, len);
        file.ReadUShort(ref len);
        file.ReadString(ref m_strIcon, len);
        file.ReadUShort(ref len);
        file.ReadString(ref m_strAtlas, len);
        file.ReadInt(ref m_nTime);
        file.ReadInt(ref m_nBpm);
        file.ReadBool(ref m_bIsNew);
        return true;
    }
}
