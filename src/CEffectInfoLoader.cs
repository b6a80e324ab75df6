/// <summary>
/// Reads the effect tables (effects, chat bubbles, room badges, horns, dance group badges and
/// effects).
/// </summary>
public class CEffectInfoLoader : StaticDataLoader
{
    protected override void Read(XQFileStream file)
    {
        StaticData.EffectInfoMgr.Load(file);
    }
}
