/// <summary>
/// Where on a player an effect hangs.
/// </summary>
public enum EffectPart
{
    Body,
    Foot,
}
