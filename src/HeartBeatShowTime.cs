/// <summary>
/// First and last round (from 1) of a heart-beat show time.
/// </summary>
public class HeartBeatShowTime
{
    public int BeginTime;
    public int EndTime;
}
