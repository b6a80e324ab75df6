/// <summary>
/// Whether a compensation is waiting for the player; the world window shows its button while it
/// is.
/// </summary>
public class RecompenstateData
{
    public static bool m_IsOpen = false;

    /// <summary>
    /// The sync carries no fields: its arrival means a compensation waits.
    /// </summary>
    public static void SerializeRecompenstateData(GameMsg_S2C_SyncRecompenstateData msg)
    {
        m_IsOpen = msg != null;
    }
}
