/*
 * Checks start-up, the main menu's button groups, the death and level-complete dialogs, and a
 * single Button's click rules. Clicks go straight to each button's OnMouseButtonPressed with
 * screen coordinates. Level changes are read back from LevelManager's currentGameState and
 * stateChange, so no real window events are needed.
 */
using Game_Assets;
using GameButton;
using GameObjects;
using GameStates;
using Levels;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using WeaponTypes;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class MenuAndDialogTests
{
    private readonly GameFixture game;

    public MenuAndDialogTests(GameFixture game)
    {
        this.game = game;
    }

    [Fact]
    public void StartUpLoadsEveryAssetAndShowsTheMainMenu()
    {
        // Start-up is expected to have loaded 3 fonts, 12 sounds and the 1920 px wide map layer,
        // and to have mapped the grenade texture to its weapon type.
        Assert.True(game.Window.IsOpen);
        Assert.Equal(3, AssetManager.Instance.Fonts.Count);
        Assert.Equal(12, AssetManager.Instance.Sounds.Count);
        Assert.Equal(1920u, AssetManager.Instance.Textures["map1_layer1"].Size.X);
        Assert.Equal(WeaponType.Grenade, WeaponManager.Instance.WeaponTypes[AssetManager.Instance.Textures["german_at_grenade"]]);
        Assert.True(game.MainMenuLoadedAtStart);
        Assert.Equal(3, LevelManager.Instance.mainMenu.buttonsMain.Count);
    }

    [Fact]
    public void MainMenuButtonsSwitchGroupsAndStartALevel()
    {
        MainMenu menu = LevelManager.Instance.mainMenu;
        // Switching back to MainMenu and running a frame resets the menu, because the shared
        // fixture keeps whatever state the last test left.
        LevelManager.Instance.currentGameState = GameStateEnum.MainMenu;
        LevelManager.Instance.stateChange = true;
        game.Frame();

        // Each click point lies inside its button: y 640 for the first main button, 740 for the
        // second, and 940 for the back buttons.
        Click(menu.buttonsMain[0], 960, 640);
        Assert.All(menu.buttonsLevels, b => Assert.True(b.active));
        Assert.All(menu.buttonsMain, b => Assert.False(b.active));
        Assert.True(Field<Map>(menu, "levels").visible);

        Click(menu.buttonsLevels[3], 960, 940);
        Assert.All(menu.buttonsMain, b => Assert.True(b.active));
        Assert.False(Field<Map>(menu, "levels").visible);

        Click(menu.buttonsMain[1], 960, 740);
        Assert.True(menu.buttonsControls[0].active);
        Assert.True(Field<Map>(menu, "controls").visible);
        Assert.False(menu.buttonsLevels[1].active);
        Click(menu.buttonsControls[0], 960, 940);
        Assert.True(menu.buttonsMain[1].active);

        Click(menu.buttonsMain[0], 960, 640);
        // Choosing the second level button sets Level_2, raises the change flag and deactivates
        // every level button.
        Click(menu.buttonsLevels[1], 960, 740);
        Assert.Equal(GameStateEnum.Level_2, LevelManager.Instance.currentGameState);
        Assert.True(LevelManager.Instance.stateChange);
        Assert.All(menu.buttonsLevels, b => Assert.False(b.active));
    }

    [Fact]
    public void DeathOpensOneDialogWhoseYesRestartsAndNoLeavesToTheMenu()
    {
        Level level = game.StartLevel(GameStateEnum.Level_1);
        PlayerSoldier first = Field<PlayerSoldier>(level, "player");
        // 200 damage exceeds the player's 125 hit points. After two frames, exactly one dialog
        // must exist, not one per frame.
        first.TakeDamage(200);
        game.Frame();
        game.Frame();
        List<WindowDead> dialogs = Field<List<WindowDead>>(level, "windowsDead");
        Assert.Single(dialogs);

        // Yes replaces the player with a fresh one at 125, clears the dialogs and restores all 4
        // enemies without leaving Level_1.
        Click(dialogs[0].buttonYes, 760, 640);
        PlayerSoldier second = Field<PlayerSoldier>(level, "player");
        Assert.NotSame(first, second);
        Assert.Equal(125, second.hitPoints);
        Assert.Empty(Field<List<WindowDead>>(level, "windowsDead"));
        Assert.Equal(4, Field<List<Soldier>>(level, "soldierEnemies").Count);
        Assert.Equal(GameStateEnum.Level_1, LevelManager.Instance.currentGameState);

        second.TakeDamage(200);
        game.Frame();
        game.Frame();
        Click(Field<List<WindowDead>>(level, "windowsDead")[0].buttonNo, 1160, 640);
        Assert.Equal(GameStateEnum.MainMenu, LevelManager.Instance.currentGameState);
        Assert.True(LevelManager.Instance.stateChange);
    }

    [Fact]
    public void ReachingTheEndAreaOpensOneCompleteDialogWhoseOkLeavesToTheMenu()
    {
        Level level = game.StartLevel(GameStateEnum.Level_1);
        // (1870, 50), near the top right, is inside the end area. Over three frames, only one
        // complete dialog may appear.
        Field<PlayerSoldier>(level, "player").SetPosition(new Vector2f(1870, 50));
        game.Frame();
        game.Frame();
        game.Frame();
        List<WindowComplete> dialogs = Field<List<WindowComplete>>(level, "windowsComplete");
        Assert.Single(dialogs);

        Click(dialogs[0].button, 960, 640);
        Assert.Equal(GameStateEnum.MainMenu, LevelManager.Instance.currentGameState);
        Assert.True(LevelManager.Instance.stateChange);
    }

    [Fact]
    public void ButtonReactsOnlyToALeftPressInsideItWhileActive()
    {
        int clicks = 0;
        // The button is centred on (100, 100) and spans x 75 to 125 and y 90 to 110. So (124, 109)
        // is inside, while (126, 100) and (100, 111) are not. Button 1 is the right mouse button
        // and is ignored.
        Button button = new Button("Test", new Vector2f(100, 100), new Vector2f(50, 20), Color.White, Color.Black, Color.Black, 10, AssetManager.Instance.Fonts["arial"], game.Window);
        button.onClick = () => clicks++;

        Click(button, 124, 109);
        Assert.Equal(1, clicks);
        Click(button, 126, 100);
        Click(button, 100, 111);
        button.OnMouseButtonPressed(null, new MouseButtonEventArgs((Mouse.Button)1, 100, 100));
        Assert.Equal(1, clicks);
        button.active = false;
        Click(button, 100, 100);
        Assert.Equal(1, clicks);
        button.active = true;
        // With onClick null, a click must not throw; nothing else is checked.
        button.onClick = null;
        Click(button, 100, 100);
    }
}
