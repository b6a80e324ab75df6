/*
 * Fills one leaderboard row from a LiveRoomAuditionScoreInfo: rank, role name, score, and one of
 * three trend markers. UpdateData writes the three labels and passes the trend value to SetTide.
 * ClearData blanks the labels and hides every marker, leaving a row with no trend shown, a state
 * UpdateData never produces.
 */
using UnityEngine;

public class LiveRoomAuditionScoreItem : MonoBehaviour {

	[SerializeField]
	private UILabel m_LabelRank;
	[SerializeField]
	private UILabel m_LabelRoleName;
	[SerializeField]
	private UILabel m_LabelAuditionScore;
	[SerializeField]
	private GameObject m_TideDown;
	[SerializeField]
	private GameObject m_TideUp;
	[SerializeField]
	private GameObject m_TideNoChange;
	
	// Use this for initialization
	private void Start () {
		// Applies the shared font to the whole row hierarchy once, when the row first starts.
		GlobalFunc.SetFont(gameObject);
	}
	
	public void UpdateData(LiveRoomAuditionScoreInfo info)
	{
		m_LabelRank.text = info.m_Place.ToString();
		m_LabelRoleName.text = info.m_RoleName;
		m_LabelAuditionScore.text = info.m_Score.ToString();
		SetTide(info.m_bTide);
	}

	/// <summary>
	/// Exactly one marker ends up active; any value other than Down or Up falls through to the
	/// no-change marker.
	/// </summary>
	void SetTide(LiveRoomAuditionScoreTide tide)
	{
		if (tide == LiveRoomAuditionScoreTide.Down)
		{
			m_TideDown.SetActive(true);
			m_TideUp.SetActive(false);
			m_TideNoChange.SetActive(false);
		}
		else if (tide == LiveRoomAuditionScoreTide.Up)
		{
			m_TideUp.SetActive(true);
			m_TideDown.SetActive(false);
			m_TideNoChange.SetActive(false);
		}
		else
		{
			m_TideNoChange.SetActive(true);
			m_TideDown.SetActive(false);
			m_TideUp.SetActive(false);
		}
	}
	
	public void ClearData()
	{
		m_LabelRank.text = string.Empty;
		m_LabelRoleName.text = string.Empty;
		m_LabelAuditionScore.text = string.Empty;
		m_TideNoChange.SetActive(false);
		m_TideDown.SetActive(false);
		m_TideUp.SetActive(false);
	}
}
