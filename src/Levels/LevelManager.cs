/*
 * Holds the game's current state, a state-change flag and one ready-made object for the main menu
 * and each of the three levels. The single instance is created on first access to Instance.
 */
using SFML.Graphics;
using SFML.System;

namespace Levels;
class LevelManager
{
    private static LevelManager instance;

    public static LevelManager Instance

    {
        get
        {
            if (instance == null)
            {
                instance = new LevelManager();
            }
            return instance;
        }
    }

    public GameStateEnum currentGameState = GameStateEnum.MainMenu;

    /// <summary>
    /// All four state objects are built when the manager is, so each state keeps its data while the
    /// game switches between them.
    /// </summary>
    public GameStates.MainMenu mainMenu = new GameStates.MainMenu();
    public GameStates.Level_1 level_1 = new GameStates.Level_1();
    public GameStates.Level_2 level_2 = new GameStates.Level_2();
    public GameStates.Level_3 level_3 = new GameStates.Level_3();
    public bool stateChange;
    private LevelManager()
    {
    }
}
