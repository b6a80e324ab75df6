/// <summary>
/// Error byte of a failure reply; its member name completes the tip key, so an error without a
/// member here is looked up by its number.
/// </summary>
public enum EJoinDanceRoomTeamRes
{
    Success = 0,
}
