/// <summary>
/// Render layers of the game objects; NONE stands for any layer where a source layer is asked.
/// </summary>
public enum GameLayer
{
    NONE = -1,
    Default = 0,
    UI = 5,
    Scene = 8,
    Player = 9,
    Player_Title = 10,
    StudioPlayer = 11,
    StudioPlayer_Title = 12,
    Player_UI = 13,
    Scene_UI = 14,
}
