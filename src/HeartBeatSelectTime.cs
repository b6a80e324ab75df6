/// <summary>
/// First and last round (from 1) of a heart-beat partner selection.
/// </summary>
public class HeartBeatSelectTime
{
    public int BeginTime;
    public int EndTime;
}
