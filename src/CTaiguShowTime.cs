/// <summary>
/// Holds a begin time and an end time, both starting at zero.
/// </summary>
public class CTaiguShowTime
{
    public int BeginTime = 0;
    public int EndTime = 0;
}
