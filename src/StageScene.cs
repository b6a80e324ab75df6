using UnityEngine;

public class StageScene : MonoBehaviour
{
}
