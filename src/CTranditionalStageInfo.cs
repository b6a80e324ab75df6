using System;
using System.Collections.Generic;
using UnityEngine;

public class CTranditionShowTime
{
    /// <summary>
    /// Both values are round numbers counted from 1.
    /// </summary>
    public int BeginTime;
    public int EndTime;
}

public class TranditionalRoundInfo
{
    /// <summary>
    /// Each entry is one beat made of one or more sub-notes.
    /// </summary>
    public List<TranditionalSubNote[]> BallList = new List<TranditionalSubNote[]>();
}

public class TranditionalSubNote
{
    public bool Double;
    public int[] Position = new int[2];
}

/// <summary>
/// Traditional stage items: "Round" with its round number (from 1) and its beats, each beat its
/// sub-notes joined by '+', each sub-note its two positions "a,b" with a '*' after a double one;
/// and "ShowTime" with its first and last round.
/// </summary>
public class CTranditionalStageInfo : CMatchStageInfo
{
    public SortedDictionary<int, TranditionalRoundInfo> RoundInfoMap = new SortedDictionary<int, TranditionalRoundInfo>();
    public List<CTranditionShowTime> ShowTimeList = new List<CTranditionShowTime>();

    protected override void ReadItem(string[] values)
    {
        if (values[0] == "Round")
        {
            RoundInfoMap[ToInt(values[1])] = ReadRound(values);
        }
        else if (values[0] == "ShowTime")
        {
            CTranditionShowTime showTime = new CTranditionShowTime();
            showTime.BeginTime = ToInt(values[1]);
            showTime.EndTime = ToInt(values[2]);
            ShowTimeList.Add(showTime);
        }
        else
        {
            base.ReadItem(values);
        }
    }

    /// <summary>
    /// The beats after the item's key and round number.
    /// </summary>
    public static TranditionalRoundInfo ReadRound(string[] values)
    {
        TranditionalRoundInfo info = new TranditionalRoundInfo();
        for (int i = 2; i < values.Length; i++)
        {
            string[] notes = values[i].Split('+');
            TranditionalSubNote[] beat = new TranditionalSubNote[notes.Length];
            for (int j = 0; j < notes.Length; j++)
            {
                beat[j] = new TranditionalSubNote();
                beat[j].Double = notes[j].EndsWith("*");
                string[] pos = notes[j].TrimEnd('*').Split(',');
                beat[j].Position[0] = ToInt(pos[0]);
                beat[j].Position[1] = ToInt(pos[1]);
            }
            info.BallList.Add(beat);
        }
        return info;
    }
}
