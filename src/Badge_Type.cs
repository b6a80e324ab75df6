/// <summary>
/// Third type number of a badge item.
/// </summary>
public enum Badge_Type
{
    Badge_Type_Common = 1,
    Badge_Type_Clone = 2,
}
