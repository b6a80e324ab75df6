// Replacement for PlayMaker's FsmInt: a int variable of a state machine.
namespace HutongGames.PlayMaker
{
    public class FsmInt
    {
        public int Value = 0;
    }
}
