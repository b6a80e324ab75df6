/// <summary>
/// Parameters for opening the chat window for a role, channel and horn type.
/// </summary>
public class ChatWndParam
{
    public uint m_RoleId;       // 角色ID
    public string m_Name;       // 名字
    public string m_Text;       // 初始聊天内容
    public ChatChannel m_Channel;   // 频道
    public byte m_HornType;     // 喇叭类型

    public ChatWndParam()
    {
    }
}
