using UnityEngine;

/// <summary>
/// Sent with OnPlayerTeleport: the player object to move and the point it is moved to.
/// </summary>
public class TeleportParam
{
    public GameObject m_Player;
    public Transform m_Trans;
}
