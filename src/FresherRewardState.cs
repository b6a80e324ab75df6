/// <summary>
/// Four states of a fresher reward, numbered 0 to 3 from UnReceived.
/// </summary>
public enum FresherRewardState
{
    UnReceived = 0,
    Received = 1,
    CannotReceive = 2,
    ReceiveAgain = 3,
}
