// Replacement for PlayMaker's PlayMakerFSM: the component holding one state machine. No graphs
// exist here: the machine keeps its variables and records the events it is sent.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	private Fsm m_Fsm = new Fsm();

	public Fsm Fsm
	{
		get { return m_Fsm; }
	}

	public FsmVariables FsmVariables
	{
		get { return m_Fsm.Variables; }
	}

	public string FsmName
	{
		get { return m_Fsm.Name; }
	}

	public void SendEvent(string eventName)
	{
		m_Fsm.Event(eventName);
	}
}
