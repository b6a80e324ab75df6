/// <summary>
/// What a scene device does with the player who uses it.
/// </summary>
public enum BehaviourID
{
    None,
    PlayerInteractOnDevice,
    PlayerInteractOnDevice2,
    PlayerExpressLoveOnDevice,
    PlayerTransmitBehaviour,
}
