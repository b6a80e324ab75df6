/// <summary>
/// Index of each search condition in FriendData.m_searchCurrentItems.
/// </summary>
public enum FindFriendNameType
{
    Level = 0,
    Sex = 1,
    Age = 2,
    Constellation = 3,
}
