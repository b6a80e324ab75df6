/// <summary>
/// Holds base ids for network message groups, one constant per feature area, such as account, chat,
/// room, mall or ranking. Each value is a multiple of 256 (for example 1280 = 5 × 256), and
/// neighbouring groups are spaced 256 or more apart.
/// </summary>
internal class NetMsgTypeDef
{
	public const uint MSG_TYPE_SYSTEM = 0u;
	public const uint MSG_TYPE_ACCOUNT = 256u;
	public const uint MSG_TYPE_LOGIN = 512u;
	public const uint MSG_TYPE_CHAT = 768u;
	public const uint MSG_TYPE_SERVER = 1024u;
	public const uint MSG_TYPE_PLAYER = 1280u;
	public const uint MSG_TYPE_QUEST = 1536u;
	public const uint MSG_TYPE_EXCHANGE = 2048u;
	public const uint MSG_TYPE_FRIEND = 2304u;
	/// <summary>
	/// The sequence jumps here from 2304 to 4096 (16 × 256), so the multiples in between are not
	/// assigned.
	/// </summary>
	public const uint MSG_TYPE_FAMILY = 4096u;
	public const uint MSG_TYPE_MAIL = 4608u;
	public const uint MSG_TYPE_MALL = 4864u;
	public const uint MSG_TYPE_ROOM = 5120u;
	public const uint MSG_TYPE_COUPLE = 5376u;
	public const uint MSG_TYPE_RANKING = 5632u;
	public const uint MSG_TYPE_ACHIEVEMENT = 5888u;
	public const uint MSG_TYPE_VIP = 6144u;
	public const uint MSG_TYPE_CHECKIN = 6400u;
	public const uint MSG_TYPE_ACTIVITY = 6656u;
	public const uint MSG_TYPE_DANCEGROUP = 6912u;
	public const uint MSG_TYPE_STUDIO = 7168u;
	public const uint MSG_TYPE_AMUSEMENT = 7424u;
	public const uint MSG_TYPE_LIVEROOM = 7680u;
	public const uint MSG_TYPE_PLATFORMPRIVILEGE = 7936u;
	public const uint MSG_TYPE_LANTERN = 8192u;
}
