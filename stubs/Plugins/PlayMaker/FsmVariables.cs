// Replacement for PlayMaker's FsmVariables: named variables of a state machine. With no graph
// data, a name asked for and not there is made and kept, so values set are read back.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public class FsmVariables
    {
        private Dictionary<string, FsmBool> m_Bools = new Dictionary<string, FsmBool>();
        private Dictionary<string, FsmInt> m_Ints = new Dictionary<string, FsmInt>();
        private Dictionary<string, FsmString> m_Strings = new Dictionary<string, FsmString>();
        private Dictionary<string, FsmVector3> m_Vector3s = new Dictionary<string, FsmVector3>();

        public FsmBool GetFsmBool(string name)
        {
            FsmBool v;
            if (!m_Bools.TryGetValue(name, out v))
            {
                v = new FsmBool();
                m_Bools[name] = v;
            }
            return v;
        }

        public FsmBool FindFsmBool(string name)
        {
            // Find creates the variable when it is absent, whereas PlayMaker's FindFsmBool returns
            // null for an unknown name.
            return GetFsmBool(name);
        }

        public FsmInt GetFsmInt(string name)
        {
            FsmInt v;
            if (!m_Ints.TryGetValue(name, out v))
            {
                v = new FsmInt();
                m_Ints[name] = v;
            }
            return v;
        }

        public FsmString GetFsmString(string name)
        {
            FsmString v;
            if (!m_Strings.TryGetValue(name, out v))
            {
                v = new FsmString();
                m_Strings[name] = v;
            }
            return v;
        }

        public FsmString FindFsmString(string name)
        {
            // Like FindFsmBool here, this never returns null, unlike PlayMaker.
            return GetFsmString(name);
        }

        public FsmVector3 GetFsmVector3(string name)
        {
            FsmVector3 v;
            if (!m_Vector3s.TryGetValue(name, out v))
            {
                v = new FsmVector3();
                m_Vector3s[name] = v;
            }
            return v;
        }
    }
}
