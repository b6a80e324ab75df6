using UnityEngine;

/// <summary>
/// The heart-beat marks of the two teams, shown once the partners are chosen.
/// </summary>
public class HeartBeatMark : MonoBehaviour
{
    [SerializeField]
    private UILabel[] m_TeamLabels;

    public void InitHeartBeatMark()
    {
        gameObject.SetActive(true);
        SetHeartBeatMark();
    }

    public void SetHeartBeatMark()
    {
        for (int team = (int)HeartBeatTeam.LEFT; team < m_TeamLabels.Length; team++)
        {
            HeartBeatMarkInfo info = RoomData.GetHeartBeatMark((byte)team);
            m_TeamLabels[team].text = (info != null ? info.m_HeartBeatMark : 0).ToString();
        }
    }
}
