/// <summary>
/// Declares only Neither, with value zero, as a relation type.
/// </summary>
public enum FriendRelationType
{
    Neither = 0,
}
