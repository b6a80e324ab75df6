// Replacement for the mobile bloom image effect the world scene carries: a plain Behaviour whose
// enabled state is all the scripts read; nothing is drawn.
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
}
