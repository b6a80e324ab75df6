/// <summary>
/// The ids of the feature switches in SystemManager.m_functionSwitchDic.
/// </summary>
public enum FunctionSwitch : ushort
{
    LBS = 1,
    Share = 2,
    Transfrom = 3,
    BuffBar = 4,
}
