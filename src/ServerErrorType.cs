/// <summary>
/// Error codes from the server, where InMatching is 1.
/// </summary>
public enum ServerErrorType
{
    InMatching = 1,
}
