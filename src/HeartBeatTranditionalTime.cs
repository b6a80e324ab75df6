/// <summary>
/// First and last round (from 1) of a heart-beat traditional phase.
/// </summary>
public class HeartBeatTranditionalTime
{
    public int BeginTime;
    public int EndTime;
}
