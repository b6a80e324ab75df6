// Replacement for PlayMaker's FsmBool: a bool variable of a state machine.
namespace HutongGames.PlayMaker
{
    public class FsmBool
    {
        public bool Value = false;
    }
}
