/// <summary>
/// A dancer's marks in the running match; the end-of-match sync fills the place, grade, exp and
/// judgement counts.
/// </summary>
public class RoomMark
{
    public byte Place;
    public RoomDanceGrade Grade;
    public uint Mark;
    public uint Exp;
    public ushort Perfect;
    public ushort Cool;
    public ushort Good;
    public ushort Bad;
    public ushort Miss;
    public ushort Special;

    /// <summary>
    /// Adds a mark won in the given round to the total.
    /// </summary>
    public void ObtainMark(int round, uint mark)
    {
        Mark += mark;
    }
}
