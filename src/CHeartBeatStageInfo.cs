/*
 * Parses heart-beat stage items on top of the CMatchStageInfo format. ReadItem receives each item
 * already split into values, handles the heart-beat keys and passes every other key to the base
 * class. Drum and traditional rounds share one map keyed by round number, while the four phase
 * lists grow in file order.
 */
using System.Collections.Generic;

/// <summary>
/// Heart-beat stage items: "Offset2" (song time of the first drum round), "TaiguRound" with its
/// round number and its slots as TaiguBallType numbers, "TranditionalRound" with its round number
/// and beats written as in the traditional stage, and the phases "SelectTime", "TranditionalTime",
/// "TaiguTime" and "ShowTime" with their first and last round.
/// </summary>
public class CHeartBeatStageInfo : CMatchStageInfo
{
    public float mOffset_2;
    /// <summary>
    /// Sorted by round number, so iteration is always in ascending round order whatever the file
    /// order.
    /// </summary>
    public SortedDictionary<int, HeartBeatRoundInfo> RoundInfoMap = new SortedDictionary<int, HeartBeatRoundInfo>();
    public List<HeartBeatSelectTime> SelectTimeList = new List<HeartBeatSelectTime>();
    public List<HeartBeatTranditionalTime> TranditionalTimeList = new List<HeartBeatTranditionalTime>();
    public List<HeartBeatTaiguTime> TaiguTimeList = new List<HeartBeatTaiguTime>();
    public List<HeartBeatShowTime> ShowTimeList = new List<HeartBeatShowTime>();

    protected override void ReadItem(string[] values)
    {
        switch (values[0])
        {
            case "Offset2":
                mOffset_2 = ToFloat(values[1]);
                break;
            case "TaiguRound":
                HeartBeatRoundInfo taiguRound = new HeartBeatRoundInfo();
                // Round type 1 marks a round read by CTaiguStageInfo; type 2 marks one read by
                // CTranditionalStageInfo.
                taiguRound.m_RoundType = 1;
                taiguRound.m_TaiguInfo = CTaiguStageInfo.ReadRound(values);
                // For example "TaiguRound" with round number 3 is stored under key 3, replacing
                // any earlier round 3 of either kind.
                RoundInfoMap[ToInt(values[1])] = taiguRound;
                break;
            case "TranditionalRound":
                HeartBeatRoundInfo traRound = new HeartBeatRoundInfo();
                traRound.m_RoundType = 2;
                traRound.m_TranditionalInfo = CTranditionalStageInfo.ReadRound(values);
                RoundInfoMap[ToInt(values[1])] = traRound;
                break;
            case "SelectTime":
                HeartBeatSelectTime selectTime = new HeartBeatSelectTime();
                // Begin and end are the phase's first and last round numbers.
                selectTime.BeginTime = ToInt(values[1]);
                selectTime.EndTime = ToInt(values[2]);
                SelectTimeList.Add(selectTime);
                break;
            case "TranditionalTime":
                HeartBeatTranditionalTime traTime = new HeartBeatTranditionalTime();
                traTime.BeginTime = ToInt(values[1]);
                traTime.EndTime = ToInt(values[2]);
                TranditionalTimeList.Add(traTime);
                break;
            case "TaiguTime":
                HeartBeatTaiguTime taiguTime = new HeartBeatTaiguTime();
                taiguTime.BeginTime = ToInt(values[1]);
                taiguTime.EndTime = ToInt(values[2]);
                TaiguTimeList.Add(taiguTime);
                break;
            case "ShowTime":
                HeartBeatShowTime showTime = new HeartBeatShowTime();
                showTime.BeginTime = ToInt(values[1]);
                showTime.EndTime = ToInt(values[2]);
                ShowTimeList.Add(showTime);
                break;
            default:
                // Keys that are not heart-beat keys are read by the base stage format.
                base.ReadItem(values);
                break;
        }
    }
}
