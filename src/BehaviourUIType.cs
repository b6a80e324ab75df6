/// <summary>
/// UI kinds for a behaviour, implicitly numbered 0 (None) through 2.
/// </summary>
public enum BehaviourUIType
{
    None,
    OnDeviceUI,
    OneShotAniUI,
}
