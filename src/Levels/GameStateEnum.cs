/// <summary>
/// The screens the game can show. LevelManager holds the current one.
/// </summary>
public enum GameStateEnum
{
    MainMenu,
    Level_1,
    Level_2,
    Level_3
}
