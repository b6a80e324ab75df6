/*
 * Client request to enter a lantern stage. It writes the stage byte, a counted list of prop item
 * IDs, then the friend ID.
 */
using System.Collections.Generic;
public class GameMsg_C2S_RequestEnterStage : GameMsgBase
{
	public byte m_StageIndex;
	public uint m_FriendId;
	public List<ushort> m_PropItemList = new List<ushort>();
	public GameMsg_C2S_RequestEnterStage() : base(8223)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutByte(this.m_StageIndex);
		// The count is cast to ushort, so the list must hold at most 65535 items for the count to
		// match the items that follow.
		DataOut.PutUShort((ushort)this.m_PropItemList.Count);
		for (int i = 0; i < this.m_PropItemList.Count; i++)
		{
			DataOut.PutUShort(this.m_PropItemList[i]);
		}
		// The friend ID goes last on the wire, after the prop list, although it is declared before
		// it.
		DataOut.PutUInt(this.m_FriendId);
		return true;
	}
}
