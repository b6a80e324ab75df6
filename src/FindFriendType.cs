/// <summary>
/// Friend search type; the search menu lists its entries in this order, each named after its
/// member.
/// </summary>
public enum FindFriendType
{
    Name = 0,
    RoleID = 1,
}
