// Replacement for PlayMaker's FsmVector3: a Vector3 variable of a state machine.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmVector3
    {
        public Vector3 Value = Vector3.zero;
    }
}
