/// <summary>
/// The four dancer positions of a room stage.
/// </summary>
public enum Pos
{
    Pos1,
    Pos2,
    Pos3,
    Pos4,
    Max,
}
