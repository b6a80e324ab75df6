using System.Collections.Generic;

/// <summary>
/// Taiko stage items: "Round" with its round number (from 1) and its slots as TaiguBallType
/// numbers (0 an empty slot; the slots share the round's time evenly), and "ShowTime" with its
/// first and last round.
/// </summary>
public class CTaiguStageInfo : CMatchStageInfo
{
    public SortedDictionary<int, TaiguRoundInfo> RoundInfoMap = new SortedDictionary<int, TaiguRoundInfo>();
    public List<CTaiguShowTime> ShowTimeList = new List<CTaiguShowTime>();

    protected override void ReadItem(string[] values)
    {
        if (values[0] == "Round")
        {
            RoundInfoMap[ToInt(values[1])] = ReadRound(values);
        }
        else if (values[0] == "ShowTime")
        {
            CTaiguShowTime showTime = new CTaiguShowTime();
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
    /// The slots after the item's key and round number; a round with no ball of types 1 to 3 is
    /// all empty.
    /// </summary>
    public static TaiguRoundInfo ReadRound(string[] values)
    {
        TaiguRoundInfo info = new TaiguRoundInfo();
        for (int i = 2; i < values.Length; i++)
        {
            TaiguBallType ballType = (TaiguBallType)ToInt(values[i]);
            info.BallList.Add(ballType);
            if (ballType > TaiguBallType.None && ballType < TaiguBallType.Max)
            {
                info.m_bAllEmpty = false;
            }
        }
        return info;
    }
}
