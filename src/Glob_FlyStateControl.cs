using UnityEngine;

/// <summary>
/// The fly state panel a room window shows when it opens.
/// </summary>
public class Glob_FlyStateControl : MonoBehaviour
{
	public void AttachFlyState()
	{
		gameObject.SetActive(true);
	}
}
