using UnityEngine;

public class WorldCameraControl : MonoBehaviour
{
}
