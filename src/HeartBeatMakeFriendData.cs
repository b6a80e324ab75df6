/// <summary>
/// Data about the proposed friend, passed to the make-friend window.
/// </summary>
public class HeartBeatMakeFriendData
{
	public uint m_FriendID;

	public string m_FriendName = string.Empty;

	public byte m_FriendSex;

	public bool m_IsVip;

	public ushort m_VipLev;
}
