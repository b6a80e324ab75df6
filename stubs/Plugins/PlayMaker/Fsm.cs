// Replacement for PlayMaker's Fsm: its name, variables, running state and the events sent to it.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        public string Name = "FSM";
        public bool Started;
        public List<string> m_SentEvents = new List<string>();

        private FsmVariables m_Variables = new FsmVariables();

        public FsmVariables Variables
        {
            get { return m_Variables; }
        }

        public void Start()
        {
            Started = true;
        }

        public void Stop()
        {
            Started = false;
        }

        public void Event(string eventName)
        {
            // Only records the name, whereas PlayMaker's Fsm would fire the transition for this
            // event.
            m_SentEvents.Add(eventName);
        }

        public FsmBool GetFsmBool(string name)
        {
            return m_Variables.GetFsmBool(name);
        }
    }
}
