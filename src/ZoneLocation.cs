/// <summary>
/// Where the player stands when entering the zone server.
/// </summary>
public enum ZoneLocation
{
    World,
    RoomUI,
}
