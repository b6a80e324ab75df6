/// <summary>
/// Codes GlobalFunc.SendPlatformUnityMsg hands to the platform plugin.
/// </summary>
public enum GlobalMsg_Type
{
	// The code has no number for it; 5 is free among the literal codes the callers send.
	REQUEST_LOGOUT = 5,
}
