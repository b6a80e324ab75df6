/*
 * Fills a fixed row of guest slots from the studio guest dictionary, which StudioData returns
 * sorted by position byte, so slots are filled in ascending position order. Any slots left over
 * are hidden and given null data. A refresh hides every slot first and then refills them from the
 * current data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 演播室玩家列表
/// 管理所有的玩家条目
/// </summary>
public class StudioUI_PlayerList : MonoBehaviour
{
    //玩家条目数组
    [SerializeField]
    private StudioUI_PlayerItem[] m_PlayerItems;

    //操作列表
    [SerializeField]
    private StudioUI_PlayerOptions m_OptionList;

    //初始化玩家列表
    public void InitSutdioPlayer()
    {
        SortedDictionary<byte, StudioPlayerInfo> studioPlayer = StudioData.GetStudioGuestsPos();
        int index = 0;
        // The guest count must not exceed m_PlayerItems.Length, since index walks the slot array
        // directly.
        foreach (StudioPlayerInfo info in studioPlayer.Values)
        {
            m_PlayerItems[index].ShowPlayerItem(true, info, m_OptionList);
            index++;
        }

        // Continues from the first unused slot, so only the leftover slots are hidden.
        for (; index < m_PlayerItems.Length; index++)
        {
            m_PlayerItems[index].ShowPlayerItem(false, null, null);
        }
    }

    /// <summary>
    /// 刷新来宾列表
    /// </summary>
    public void RefreshStudioPlayer()
    {
        for (int i = 0; i < m_PlayerItems.Length; i++)
        {
            m_PlayerItems[i].ShowPlayerItem(false, null, null);
        }
        InitSutdioPlayer();
    }
}
