using System.Collections;
using UnityEngine;

/// <summary>
/// The switching overlay of the start scene that covers the screen while scenes and windows are
/// torn down and built again.
/// </summary>
public class SwitchingControl : MonoBehaviour
{
	private static SwitchingControl s_Switching = null;

	void Awake()
	{
		s_Switching = this;
		DontDestroyOnLoad(gameObject);
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		s_Switching = null;
	}

	/// <summary>
	/// Ends one frame after the overlay is shown, so it is on screen before the caller goes on.
	/// </summary>
	public static IEnumerator ShowSwitching()
	{
		if (s_Switching != null)
		{
			s_Switching.gameObject.SetActive(true);
		}
		yield return null;
	}

	public static void HideSwitching()
	{
		if (s_Switching != null)
		{
			s_Switching.gameObject.SetActive(false);
		}
	}
}
