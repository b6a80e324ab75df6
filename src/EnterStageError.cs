/// <summary>
/// Stage entry error codes; only InviteRefuse, with value 1, is declared.
/// </summary>
public enum EnterStageError
{
    Error_InviteRefuse = 1,
}
