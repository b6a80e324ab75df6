/// <summary>
/// Declares only the None position, with value zero.
/// </summary>
public enum DanceGroupPosition
{
    None = 0,
}
