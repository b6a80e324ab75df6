using UnityEngine;

/// <summary>
/// The world camera keeps where it looked when the player left the world and looks there again on
/// return; the place is forgotten when the account leaves.
/// </summary>
public class WorldCameraControl : MonoBehaviour
{
    private static bool s_HasCache = false;
    private static Vector3 s_CachePosition = Vector3.zero;
    private static Quaternion s_CacheRotation = Quaternion.identity;

    private void Start()
    {
        if (s_HasCache)
        {
            transform.position = s_CachePosition;
            transform.rotation = s_CacheRotation;
        }
    }

    private void OnDestroy()
    {
        s_HasCache = true;
        s_CachePosition = transform.position;
        s_CacheRotation = transform.rotation;
    }

    public static void ClearCache()
    {
        s_HasCache = false;
        s_CachePosition = Vector3.zero;
        s_CacheRotation = Quaternion.identity;
    }
}
