/// <summary>
/// A guest's part in a wedding; the minister (5) is the local NPC.
/// </summary>
public enum PlayerType
{
    PT_Common = 0,
    PT_Groom = 1,
    PT_Bride = 2,
    PT_BestMan = 3,
    PT_BrideMaid = 4,
    PT_Minister = 5,
}
