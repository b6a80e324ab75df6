/// <summary>
/// Switch ids as ushort keys of SystemManager.m_functionSwitchDic.
/// </summary>
public class FunctionType
{
    public const ushort EFT_LBS = (ushort)FunctionSwitch.LBS;
}
