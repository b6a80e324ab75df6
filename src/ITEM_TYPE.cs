/// <summary>
/// Item types the personal board asks for by name.
/// </summary>
public enum ITEM_TYPE : ushort
{
    CHANGENAME_CARD = 30002,
}
