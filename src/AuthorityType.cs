/// <summary>
/// Authority kinds numbered 0 to 8, with Auth_None as zero meaning none.
/// </summary>
public enum AuthorityType
{
    Auth_None = 0,
    Auth_Briefing = 1,
    Auth_ChangeInfo = 2,
    Auth_MemberControl = 3,
    Auth_Application = 4,
    Auth_ChangeLeader = 5,
    Auth_Dismiss = 6,
    Auth_Upgrade = 7,
    Auth_Records = 8,
}
