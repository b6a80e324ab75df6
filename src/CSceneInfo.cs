/// <summary>
/// A dance stage of the static data: its id, its name and its icon in the music choice.
/// </summary>
public class CSceneInfo
{
    public byte m_nSceneID = 0;
    public string m_strSceneName = string.Empty;
    public string m_strChooseMusicIcon = string.Empty;
}
