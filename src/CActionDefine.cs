/// <summary>
/// Holds ActionType, whose Pose and UseItem values tag room actions when decoded.
/// </summary>
public class CActionDefine
{
    public enum ActionType
    {
        ActionType_None,
        ActionType_Pose,
        ActionType_UseItem,
    }
}
