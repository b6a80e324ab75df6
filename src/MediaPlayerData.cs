/*
 * Keeps one static playlist of music entries, built from IDs sent by the server, and steps through
 * it in a loop. SerializeMedia decodes the ID list and passes it to LoadMusicInfo, which looks up
 * each ID in the static music table. Next and Previous then move one shared index around the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MediaPlayerData
{
    public static bool PlayMusic = false;
    private static int m_nMusicIndex = -1;
	private static List<CMusicInfo> m_MusicInfoList = new List<CMusicInfo>();
	
	public static void SerializeMedia(NetReadBuffer DataIn)
    {
        //获取歌曲
        List<ushort> musicIDList = new List<ushort>();
        // The wire layout is a ushort count followed by that many ushort IDs, so a count of 0
        // reads nothing more.
        ushort musicCount = DataIn.GetUShort();
        for (ushort i = 0; i < musicCount;i++ )
        {
            musicIDList .Add(DataIn.GetUShort());
        }
        //加载网络音乐
        LoadMusicInfo(musicIDList);
    }

    public static void LoadMusicInfo(List<ushort> musicIDList)
    {
        // Appends without clearing, so entries from earlier loads are kept; IDs with no match in
        // the table are skipped.
        foreach (ushort musicID in musicIDList)
        {
            CMusicInfo info = StaticData.MusicDataMgr.GetMusicByID(musicID);
            if (info != null)
            {
                m_MusicInfoList.Add(info);
            }
        }
    }

    public static CMusicInfo Next()
    {
        CMusicInfo nextMusicinfo = null; 
        if(m_MusicInfoList.Count>0)
        {
            m_nMusicIndex ++;
            // Wraps forward: with 3 entries and the index at 2, it becomes 3 and resets to 0. The
            // starting index -1 makes the first call return entry 0.
            if (m_nMusicIndex >= m_MusicInfoList.Count)
            {
                m_nMusicIndex = 0;
            }
            nextMusicinfo = GetMusic(m_nMusicIndex);
        }        
        return nextMusicinfo;
    }

    public static CMusicInfo Previous()
    {
        CMusicInfo previousMusicinfo = null; 
        if(m_MusicInfoList.Count > 0)
        {
            m_nMusicIndex--;
            // Wraps backward: the starting index -1 becomes -2 and then Count-1, so the first call
            // returns the last entry.
            if (m_nMusicIndex < 0)
            {
                m_nMusicIndex = m_MusicInfoList.Count - 1;
            }
            previousMusicinfo = GetMusic(m_nMusicIndex);
        }
        return previousMusicinfo;
    }

    private static CMusicInfo GetMusic(int nIndex)
    {
        if (nIndex >= 0 && nIndex < m_MusicInfoList.Count)
        {
            return m_MusicInfoList[nIndex];
        }
        return null;
    }

    public static void DestroyMediaData()
    {
        m_MusicInfoList.Clear();
    }
}
