/// <summary>
/// Amusement options, numbered 0 to 6 from ViewCard through Kick.
/// </summary>
public enum AmusementOption
{
    ViewCard = 0,
    AddFriend = 1,
    AddCouple = 2,
    AddBlack = 3,
    Chat = 4,
    SetHost = 5,
    Kick = 6,
}
