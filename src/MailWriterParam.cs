/// <summary>
/// Groups a role id, a role name and a default title into one object.
/// </summary>
public class MailWriterParam
{
    public uint m_RoleId = 0;
    public string m_RoleName;
    public string m_DefaultTitle;
}
