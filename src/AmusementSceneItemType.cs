/// <summary>
/// Amusement scene item types; only the time egg, value 9, is defined.
/// </summary>
public enum AmusementSceneItemType
{
    AmusementSceneItemType_TimeEgg = 9,
}
