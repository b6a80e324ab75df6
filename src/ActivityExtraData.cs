/// <summary>
/// Holds the last scene ID passed to SerializeExtraData and a flag that it was set.
/// </summary>
public class ActivityExtraData
{
    public static bool m_HasSerialize = false;

    public static byte m_AmuseSceneID;

    public static void SerializeExtraData( byte sceneID )
    {
        m_AmuseSceneID = sceneID;
        m_HasSerialize = true;
    }
}
