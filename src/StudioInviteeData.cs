/*
 * Holds a studio invite's room id, inviter name and role id.
 */
using UnityEngine;

public class StudioInviteeData
{
	public uint RoomID { get; set; }

    public string InviterName { get; set; }

    public uint RoleId { get; set; }
}
