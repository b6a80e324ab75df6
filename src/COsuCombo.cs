/*
 * Shows a colored combo counter once the combo reaches m_DisplayerThreshold. Setting ComboCount
 * calls SetComboNum, which sends "effectin" to the state machine when the combo first reaches the
 * threshold, "count" on each later value, and "effectout" once it drops below. m_bdisplayer tracks
 * which of these applies.
 */
using UnityEngine;


/// <summary>
/// Note-combo record
/// </summary>
public class COsuCombo : MonoBehaviour {

	[SerializeField]
	PlayMakerFSM m_FSM;
	[SerializeField]
	UILabel m_Lable;
	[SerializeField]
	int m_DisplayerThreshold=5;
	string m_ConstText="[00a7d8]C[5add45]O[ffe805]M[ffa243]B[ff575e]O [ff1cac]";

	int m_ComboCount=0;

	bool m_bdisplayer=false;
	public int ComboCount {
		get { 
			return m_ComboCount;
		}
		set{
			m_ComboCount=value;
			SetComboNum(m_ComboCount);
		}
	}



	private void SetComboNum(int nCombo){
		if (nCombo<m_DisplayerThreshold) {
			if(m_bdisplayer){
				m_FSM.SendEvent("effectout");
				m_bdisplayer=false;
			}
		} 
		else {
			if (!m_bdisplayer) {
				m_FSM.SendEvent("effectin");
				m_bdisplayer=true;
			} else {
				m_FSM.SendEvent("count");
			}
			// The label is updated and the object reactivated only at or above the threshold;
			// below it, hiding is left to the "effectout" event.
			m_Lable.text=m_ConstText+nCombo.ToString();
			gameObject.SetActive(true);
		}

	}
}
