using System.Reflection;
using Game_Data;
using Game_Input;
using GameObjects;
using GameStates;
using Levels;
using SFML.Graphics;
using SFML.Window;
using Xunit;

/// <summary>
/// The game's own start-up, run once for every test: Game's constructor, Initialize, and a first
/// Update and Draw of the main menu. Its window, assets and weapon map are then shared.
/// </summary>
public class GameFixture
{
    internal Game Game = new Game();
    internal RenderWindow Window => Game.window;
    internal bool MainMenuLoadedAtStart;

    public GameFixture()
    {
        Call("Initialize");
        Call("Update", 1f / 60);
        Call("Draw");
        MainMenuLoadedAtStart = LevelManager.Instance.currentGameState == GameStateEnum.MainMenu && !LevelManager.Instance.stateChange;
    }

    internal void Call(string method, params object[] args)
    {
        typeof(Game).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Game, args);
    }

    /// <summary>Puts a fresh level in LevelManager, switches to it and lets Game load and update it.</summary>
    internal Level StartLevel(GameStateEnum state)
    {
        Level level = state switch
        {
            GameStateEnum.Level_1 => LevelManager.Instance.level_1 = new Level_1(),
            GameStateEnum.Level_2 => LevelManager.Instance.level_2 = new Level_2(),
            _ => LevelManager.Instance.level_3 = new Level_3(),
        };
        level.Initialize(Window);
        LevelManager.Instance.currentGameState = state;
        LevelManager.Instance.stateChange = true;
        Frame();
        return level;
    }

    /// <summary>One frame of the game loop without its event dispatch and drawing.</summary>
    internal void Frame()
    {
        Call("Update", 1f / 60);
        InputManager.Instance.Update();
    }

    internal static T Field<T>(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (field != null)
            {
                return (T)field.GetValue(target);
            }
        }
        throw new MissingFieldException(name);
    }

    internal static void Key(Keyboard.Key key, bool down)
    {
        if (down) InputManager.Instance.OnKeyPressed(null, new KeyEventArgs(key));
        else InputManager.Instance.OnKeyReleased(null, new KeyEventArgs(key));
    }

    internal static void Click(GameButton.Button button, int x, int y)
    {
        button.OnMouseButtonPressed(null, new MouseButtonEventArgs(Mouse.Button.Left, x, y));
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
