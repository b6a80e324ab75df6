/// <summary>
/// What a friend is called; the byte m_callTo of the friend messages.
/// </summary>
public enum FriendRelationName
{
    BrotherOld = 1,
    BrotherYoung = 2,
    SisterOld = 3,
    SisterYong = 4,
    FactionBoss = 5,
    FactionBrother = 6,
    Master = 7,
    Apprentice = 8,
    Host = 9,
    Servant = 10,
    Ldol = 11,
    Fans = 12,
}
