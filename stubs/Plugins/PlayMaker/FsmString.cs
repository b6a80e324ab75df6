// Replacement for PlayMaker's FsmString: a string variable of a state machine.
namespace HutongGames.PlayMaker
{
    public class FsmString
    {
        public string Value = "";
    }
}
