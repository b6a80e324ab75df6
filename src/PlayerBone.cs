using UnityEngine;

/// <summary>
/// The skeleton of an avatar body; the root bone moves with the dance clips.
/// </summary>
public class PlayerBone : MonoBehaviour
{
    public Transform m_RootBone;
}
