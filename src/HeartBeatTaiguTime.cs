/// <summary>
/// First and last round (from 1) of a heart-beat drum phase.
/// </summary>
public class HeartBeatTaiguTime
{
    public int BeginTime;
    public int EndTime;
}
