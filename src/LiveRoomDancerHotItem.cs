/*
 * Fills one row of the dancer popularity board: UpdateData writes place, role name and hot count
 * from a LiveRoomHotInfo into labels, and ClearData blanks them.
 */
using UnityEngine;

public class LiveRoomDancerHotItem : MonoBehaviour {

	[SerializeField]
	private UILabel m_LabelPlace;
	[SerializeField]
	private UILabel m_LabelRoleName;
	[SerializeField]
	private UILabel m_LabelHotCount;

	// Use this for initialization
	private void Start () {
		GlobalFunc.SetFont(gameObject);
	}

	public void UpdateData(LiveRoomHotInfo info)
	{
		m_LabelPlace.text = info.m_Place.ToString();
		m_LabelRoleName.text = info.m_RoleName;
		m_LabelHotCount.text = info.m_Hot.ToString();
	}
	
	public void ClearData()
	{
		m_LabelPlace.text = string.Empty;
		m_LabelRoleName.text = string.Empty;
		m_LabelHotCount.text = string.Empty;
	}
}
