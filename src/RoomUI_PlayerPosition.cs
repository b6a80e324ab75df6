/*
 * Marks a seat in the room scene with its role type, seat index and head offset, all set in the
 * Inspector and exposed read-only.
 */
using UnityEngine;

public class RoomUI_PlayerPosition : MonoBehaviour
{
	[SerializeField]
	private RoleRoomType m_Type;

	[SerializeField]
	private int m_Pos;

	[SerializeField]
	private Vector3 m_HeadOffset = Vector3.zero;

	public RoleRoomType PlayerType
	{
		get
		{
			return this.m_Type;
		}
	}

	public int PlayerPos
	{
		get
		{
			return this.m_Pos;
		}
	}

	public Vector3 HeadOffset
	{
		get
		{
			return this.m_HeadOffset;
		}
	}
}
