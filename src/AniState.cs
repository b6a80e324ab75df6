/// <summary>
/// One state of a dance sequence: its name, the motion clip it plays and the play speed.
/// </summary>
public class AniState
{
    public string Name = string.Empty;
    public string Motion = string.Empty;
    public float Speed = 1f;
}
