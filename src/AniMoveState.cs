public enum AniMoveState
{
    Stand,
    Move,
}

/// <summary>
/// Animation layers of a player: the stand or walk loop at the bottom, idles over it, actions on top.
/// </summary>
public enum AniLayer
{
    IdleWalkLayer = 1,
    IdleLayer = 2,
    ActionLayer = 3,
}
