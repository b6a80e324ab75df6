/// <summary>
/// Mall condition ids the festival windows open the mall cart with.
/// </summary>
public enum eMallCube_MallCondition
{
    MALLCONDITION_FESTIVALWISH = 1,
    MALLCONDITION_FESTIVALBLESS = 2,
}
