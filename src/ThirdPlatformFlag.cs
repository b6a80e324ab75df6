/*
 * Static player-switch flags and an identifier string, shared across the whole process.
 */
using UnityEngine;

public class ThirdPlatformFlag
{
    public static bool s_bSwitchPlayer = false;
	public static bool s_bSwitchPlayer_VN = false;
	static public string s_PUID = string.Empty;
}
