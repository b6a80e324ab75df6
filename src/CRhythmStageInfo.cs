using System.Collections.Generic;

/// <summary>
/// Rhythm stage items: "Round" and its slots as RhythmBallType numbers (one line a round, in
/// order), and "ShowTime" with its first and last round.
/// </summary>
public class CRhythmStageInfo : CMatchStageInfo
{
    public List<CRhythmRoundInfo> RoundInfoList = new List<CRhythmRoundInfo>();
    public List<CTranditionShowTime> ShowTimeList = new List<CTranditionShowTime>();

    protected override void ReadItem(string[] values)
    {
        if (values[0] == "Round")
        {
            CRhythmRoundInfo info = new CRhythmRoundInfo();
            for (int i = 1; i < values.Length; i++)
            {
                RhythmBallType ballType = (RhythmBallType)ToInt(values[i]);
                info.BallList.Add(ballType);
                if (CRhythmBallType.IsValid(ballType))
                {
                    info.m_bAllEmpty = false;
                }
            }
            RoundInfoList.Add(info);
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
}
