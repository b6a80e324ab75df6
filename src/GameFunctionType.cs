/// <summary>
/// "QuestFunction" ids beyond CompleteUseFunction.
/// </summary>
public enum GameFunctionType : ushort
{
    GFT_JoinDanceGroup = 22,
}
