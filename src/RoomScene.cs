using UnityEngine;

public class RoomScene : MonoBehaviour
{
}
