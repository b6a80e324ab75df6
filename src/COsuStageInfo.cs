using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Osu stage items, one operator a line in time order, each with its time in seconds and its
/// position on the 512 by 384 chart: "Click t x y", "Slide t x y", "ShortSlide t x y dir",
/// "PressOn t x y dir ticks interval", and "RoundTag t duration round showtime(0/1)" for the end
/// of a round.
/// </summary>
public class COsuStageInfo : CMatchStageInfo
{
    public List<COsuOperator> OperatorList = new List<COsuOperator>();

    protected override void ReadItem(string[] values)
    {
        COsuOperator op = null;
        switch (values[0])
        {
            case "Click":
                op = new COsuOperatorClick();
                break;
            case "Slide":
                op = new COsuOperatorSlide();
                break;
            case "ShortSlide":
                COsuOperatorShortSlide shortSlide = new COsuOperatorShortSlide();
                shortSlide.Direction = (OUS_DIRECTION)ToInt(values[4]);
                op = shortSlide;
                break;
            case "PressOn":
                COsuOperatorPressOn pressOn = new COsuOperatorPressOn();
                pressOn.Direction = (OUS_DIRECTION)ToInt(values[4]);
                pressOn.time = ToInt(values[5]);
                pressOn.IntervalTime = ToFloat(values[6]);
                op = pressOn;
                break;
            case "RoundTag":
                COsuOperatorRoundTag roundTag = new COsuOperatorRoundTag();
                roundTag.BeginTime = ToFloat(values[1]);
                roundTag.m_Duration = ToFloat(values[2]);
                roundTag.m_nRound = ToInt(values[3]);
                roundTag.m_bShowTime = ToInt(values[4]) != 0;
                roundTag.Index = OperatorList.Count;
                OperatorList.Add(roundTag);
                return;
            default:
                base.ReadItem(values);
                return;
        }
        op.BeginTime = ToFloat(values[1]);
        op.Position = new Vector2(ToFloat(values[2]), ToFloat(values[3]));
        op.Index = OperatorList.Count;
        OperatorList.Add(op);
    }
}
