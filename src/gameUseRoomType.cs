/// <summary>
/// Room type byte of the start, ready and end room requests.
/// </summary>
public enum gameUseRoomType
{
    DouGeRoomType = 0,
}
