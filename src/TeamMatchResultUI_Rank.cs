/*
 * Fills one team result row with a player's role name and total mark; the team result control
 * calls it for each ranked dancer.
 */
using UnityEngine;

public class TeamMatchResultUI_Rank : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelName;
    [SerializeField]
    private UILabel m_LabelScore;

	void Start () 
    {
	    
	}
	
    public void RefreshResult(RoomPlayer playerInfo)
    {
        m_LabelName.text = playerInfo.RoleName;
        m_LabelScore.text = playerInfo.MarkInfo.Mark.ToString();
    }
}
