/// <summary>
/// Requests the game sends to the platform plugin (GlobalFunc.SendPlatformUnityMsg).
/// </summary>
public enum PlatformUnityFlag
{
    Message_ThirdLogin = 1,
}
