using UnityEngine;

/// <summary>
/// The sounds of the heart-beat match's traditional rounds.
/// </summary>
public class CHeartBeatSound : MonoBehaviour
{
}
