/// <summary>
/// Four sibling-style friend relations, numbered 1 to 4; none uses zero.
/// </summary>
public enum FriendRelation
{
    BrotherAndBrother = 1,
    BrotherAndSister = 2,
    SisterAndBrother = 3,
    SisterAndSister = 4,
}
