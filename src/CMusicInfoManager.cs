using System.Collections.Generic;

/// <summary>
/// Songs and their stages from musicinfo.bytes, plus the hot/new boards and guide songs the server
/// sends with the role data.
/// </summary>
public class CMusicInfoManager
{
    private Dictionary<ushort, CMusicInfo> m_MusicMap = new Dictionary<ushort, CMusicInfo>();
    private List<CMusicStage> m_StageList = new List<CMusicStage>();
    private Dictionary<ushort, CMusicBoard> m_BoardMap = new Dictionary<ushort, CMusicBoard>();
    private List<GuideMusicInfo> m_GuideMusicList = new List<GuideMusicInfo>();

    /// <summary>
    /// A ushort count and the songs, then a ushort count and the stages (song, mode, level, star).
    /// </summary>
    public bool Load(XQFileStream file)
    {
        m_MusicMap.Clear();
        m_StageList.Clear();
        ushort nCount = 0;
        file.ReadUShort(ref nCount);
        for (int i = 0; i < nCount; i++)
        {
            CMusicInfo info = new CMusicInfo();
            info.Load(ref file);
            m_MusicMap[info.m_nMusicID] = info;
        }
        file.ReadUShort(ref nCount);
        for (int i = 0; i < nCount; i++)
        {
            CMusicStage stage = new CMusicStage();
            stage.Load(ref file);
            m_StageList.Add(stage);
        }
        return true;
    }

    public CMusicInfo GetMusicByID(ushort nMusicID)
    {
        CMusicInfo info = null;
        m_MusicMap.TryGetValue(nMusicID, out info);
        return info;
    }

    /// <summary>
    /// Appends the songs that have a stage in this mode and level.
    /// </summary>
    public void GetMusicExList(byte nMode, byte nLevel, ref List<CMusicEX> list)
    {
        foreach (CMusicStage stage in m_StageList)
        {
            if (stage.m_nModeID == nMode && stage.m_nLevel == nLevel)
            {
                list.Add(stage.m_InfoEX);
            }
        }
    }

    /// <summary>
    /// A ushort count and the boards, then a ushort count and the guide songs per mode.
    /// </summary>
    public void LoadBoard(NetReadBuffer DataIn)
    {
        DestoryBoard();
        ushort nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; i++)
        {
            CMusicBoard board = new CMusicBoard();
            board.Load(DataIn);
            m_BoardMap[board.m_nMusicID] = board;
        }
        nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; i++)
        {
            GuideMusicInfo guide = new GuideMusicInfo();
            guide.Load(DataIn);
            m_GuideMusicList.Add(guide);
        }
    }

    public void DestoryBoard()
    {
        m_BoardMap.Clear();
        m_GuideMusicList.Clear();
    }

    public CMusicBoard GetMusicBoard(ushort nMusicID)
    {
        CMusicBoard board = null;
        m_BoardMap.TryGetValue(nMusicID, out board);
        return board;
    }

    public bool CheckIsGuideMusic(byte nMode, ushort nMusicID)
    {
        foreach (GuideMusicInfo guide in m_GuideMusicList)
        {
            if (guide.m_Mode == nMode && guide.m_ListSongID.Contains(nMusicID))
            {
                return true;
            }
        }
        return false;
    }
}
