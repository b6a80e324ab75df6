/*
 * Shows one score row: it writes a LiveRoomScoreInfo's place, role name, perfect and good counts,
 * m_Special and mark into labels, or blanks all of them.
 */
using UnityEngine;

public class LiveRoomUI_DScoreItem : MonoBehaviour
{
    [SerializeField]
	private UILabel m_LabelRank;

    [SerializeField]
    private UILabel m_LabelRoleName;

    [SerializeField]
    private UILabel m_LabelPerfectCount;

    [SerializeField]
    private UILabel m_LabelGoodCount;

    [SerializeField]
	private UILabel m_LabelComboCount;

    [SerializeField]
    private UILabel m_LabelScore;

    void Start()
    {
        // Applies the shared font to this row's labels when the row starts.
        GlobalFunc.SetFont(gameObject);
    }

	public void UpdateScore(LiveRoomScoreInfo roomInfo)
	{
		m_LabelRank.text = roomInfo.m_Place.ToString();
		m_LabelRoleName.text = roomInfo.m_RoleName;
		m_LabelPerfectCount.text = roomInfo.m_PerfectCount.ToString();
		m_LabelGoodCount.text = roomInfo.m_GoodCount.ToString();
		// The combo label takes its value from m_Special.
		m_LabelComboCount.text = roomInfo.m_Special.ToString();
		m_LabelScore.text = roomInfo.m_Mark.ToString();
	}

    public void ClearScore()
    {
        // Blanking every label lets a reused row show nothing before it is refilled or hidden.
        m_LabelRank.text = string.Empty;
        m_LabelRoleName.text = string.Empty;
        m_LabelPerfectCount.text = string.Empty;
        m_LabelGoodCount.text = string.Empty;
        m_LabelComboCount.text = string.Empty;
        m_LabelScore.text = string.Empty;
    }
}
