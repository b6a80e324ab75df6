/// <summary>
/// Item types the game asks for by name.
/// </summary>
public enum eItemCommonType : ushort
{
    eItemCommonType_ReCheckCheck = 30001,
}
