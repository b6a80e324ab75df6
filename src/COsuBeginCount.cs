/*
 * Writes a round label into a PlayMaker state machine and fires its round-count event.
 */
using UnityEngine;

public class COsuBeginCount : MonoBehaviour
{
	[SerializeField]
	private PlayMakerFSM m_FSM;

	public void ReBeginRoundCount(int nRound, bool IsSpecial)
	{
		HutongGames.PlayMaker.FsmString fsmString = m_FSM.FsmVariables.GetFsmString("RoundInfo");
		if (fsmString != null)
		{
			// -1 selects "Final Round"; any other value shows its number, so 2 gives "Round 2".
			// The event is sent even when the variable is absent.
			if (nRound != -1)
			{
				fsmString.Value = "Round " + nRound;
			}
			else
			{
				fsmString.Value = "Final Round";
			}
		}
		m_FSM.SendEvent("finalround");
	}
}
