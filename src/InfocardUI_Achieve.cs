/*
 * Fills the achievement tab of a player info card from a PlayerCardInfo. It sets a
 * completed-over-total count label and a points label, builds a grid of every defined achievement
 * marked earned or not, and then fills up to three highlighted slots. Each step is a nested
 * enumerator that is drained by calling MoveNext and yielding null once per pending step, so the
 * work spreads across frames when run as a coroutine. The grid is always filled before the
 * highlighted slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfocardUI_Achieve : MonoBehaviour 
{
    [SerializeField]
    private InfocardUI_Control m_Control;

    [SerializeField]
    private InfocardUI_AchieveList m_AchieveList;

    [SerializeField]
    private UILabel m_CompleteCount;

    [SerializeField]
    private UILabel m_CompletePoint;

    [SerializeField]
    private GameObject m_LastAchieve1;

    [SerializeField]
    private GameObject m_LastAchieve2;

    [SerializeField]
    private GameObject m_LastAchieve3;

    /// <summary>
    /// Nothing runs until the caller enumerates this, either as a coroutine or through its own
    /// MoveNext loop.
    /// </summary>
    public IEnumerator InitInfo(PlayerCardInfo info)
    {   
        // With 5 earned out of 40 defined achievements this shows "5[FFFFFF]/40"; the bracketed
        // hex is an NGUI color tag, so the slash and the total are drawn in white.
        m_CompleteCount.text = info.m_ListAch.Count.ToString()+"[FFFFFF]/"+StaticData.AchieveInfoMgr.m_nCount.ToString();

        m_CompletePoint.text = info.m_nIntegral.ToString();

        var itor = InitList(info.m_ListAch);
        while (itor.MoveNext())
            yield return null;

        itor =  SetLastAchieve(info.m_ListAch);
        while (itor.MoveNext())
            yield return null;
    }

    private IEnumerator SetLastAchieve(List<uint> achList)
    {
        // All three slots are hidden first, so an empty list shows none and a one-entry list shows
        // only the first slot.
        m_LastAchieve1.SetActive(false);
        m_LastAchieve2.SetActive(false);
        m_LastAchieve3.SetActive(false);

        IEnumerator itor= null;
        // Only indexes 0 to 2 have a slot, so the first three entries in list order are shown,
        // each drawn as earned; any later entries are looped over but change nothing.
        for (int i = 0;i < achList.Count;i++)
        {
            if(i == 0)
            {
                m_LastAchieve1.SetActive(true);
                InfocardUI_AchieveItem item = m_LastAchieve1.GetComponent<InfocardUI_AchieveItem>();
                itor =item.SetAchieveItemInfo((ushort)achList[i],true);
                while(itor.MoveNext())
                    yield return null;
            }
            
            if(i == 1)
            {
                m_LastAchieve2.SetActive(true);
                InfocardUI_AchieveItem item = m_LastAchieve2.GetComponent<InfocardUI_AchieveItem>();
                itor =item.SetAchieveItemInfo((ushort)achList[i],true);
                while(itor.MoveNext())
                    yield return null;
            }
            
            if(i == 2)
            {
                m_LastAchieve3.SetActive(true);
                InfocardUI_AchieveItem item = m_LastAchieve3.GetComponent<InfocardUI_AchieveItem>();
                itor =item.SetAchieveItemInfo((ushort)achList[i],true);
                while(itor.MoveNext())
                    yield return null;
            }
        }
    }

    private IEnumerator InitList(List<uint> achList)
    {
        List<ushort> achieveList = new List<ushort>();
        // The grid lists every achievement ID in the static table, in the order its Keys
        // enumeration yields them, not only the earned ones.
        XQHashtable allAchieve = StaticData.AchieveInfoMgr.GetAllAchieve();

        foreach(ushort id in allAchieve.Keys)
        {
            achieveList.Add(id);
        }

        var itor = m_AchieveList.InitAchieveItemList(achieveList,achList);
        while(itor.MoveNext())
            yield return null;
    }
}
