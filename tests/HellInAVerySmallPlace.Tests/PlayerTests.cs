/*
 * Drives PlayerSoldier.UpdatePlayer by feeding keys and mouse buttons into the InputManager
 * singleton, as the window's event handlers would. Frames calls UpdatePlayer and then
 * InputManager.Update, so a one-frame down or up state lasts exactly one player update. The cursor
 * is the real mouse position relative to the window, so the tests place objects around wherever it
 * happens to be.
 */
using Game_Input;
using Game_Utils;
using GameObjects;
using SFML.System;
using SFML.Window;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class PlayerTests
{
    private readonly GameFixture game;
    /// <summary>
    /// These lists are passed to every UpdatePlayer call. xUnit builds a new instance for each
    /// test, so each test starts with them empty.
    /// </summary>
    private readonly List<Soldier> enemies = new List<Soldier>();
    private readonly List<SoldierAlly> allies = new List<SoldierAlly>();
    private readonly List<Medpack> medPacks = new List<Medpack>();
    private readonly List<Ammopack> ammoPacks = new List<Ammopack>();

    public PlayerTests(GameFixture game)
    {
        this.game = game;
    }

    private void Frames(PlayerSoldier player, int count, float deltaTime = 1f / 60)
    {
        for (int i = 0; i < count; i++)
        {
            player.UpdatePlayer(deltaTime, game.Window, enemies, new List<Tank>(), allies, new List<Map>(), medPacks, ammoPacks);
            InputManager.Instance.Update();
        }
    }

    private static void Mouse(bool down)
    {
        MouseButtonEventArgs e = new MouseButtonEventArgs(SFML.Window.Mouse.Button.Left, 0, 0);
        if (down) InputManager.Instance.OnMouseButtonPressed(null, e);
        else InputManager.Instance.OnMouseButtonReleased(null, e);
    }

    private Vector2f Cursor => (Vector2f)SFML.Window.Mouse.GetPosition(game.Window);

    [Fact]
    public void HeldKeyMovesThePlayerInsideTheScreenFacingTheCursor()
    {
        // Holding D for 30 frames, half a second, moves the player 100 px, about 200 px a second.
        // Meanwhile the run animation plays and the sprite faces the cursor.
        PlayerSoldier player = new PlayerSoldier(125, "german_stormtrooper_gewehr98", 33, new Vector2f(500, 700), 0);
        Key(Keyboard.Key.D, true);
        Frames(player, 30);
        Assert.Equal(600, player.sprite.Position.X, 1);
        Assert.Equal(Soldier.AnimationType.Run, player.currentAnimation);
        Assert.Equal(Utils.AngleBetween(player.sprite.Position, Cursor), player.sprite.Rotation, 3);

        Key(Keyboard.Key.D, false);
        Frames(player, 10);
        Assert.Equal(600, player.sprite.Position.X, 1);
        Assert.Equal(Soldier.AnimationType.Idle, player.currentAnimation);

        // At x 1900, holding D moves the player no further right.
        player.SetPosition(new Vector2f(1900, 700));
        Key(Keyboard.Key.D, true);
        Frames(player, 10);
        Key(Keyboard.Key.D, false);
        Assert.Equal(1900, player.sprite.Position.X);
    }

    [Fact]
    public void HeldButtonFiresFromTheMagazineAndRReloadsIt()
    {
        // Holding fire for half a second uses 3 rounds, and releasing stops all firing. Holding R
        // for 62 frames refills the magazine to 32 by taking those 3 rounds from the 128 reserve,
        // leaving 125.
        PlayerSoldier player = new PlayerSoldier(125, "german_stormtrooper_mp18", 33, new Vector2f(500, 700), 0);
        Mouse(true);
        Frames(player, 30);
        Mouse(false);
        Assert.Equal(29, player.magazine);
        Assert.NotEmpty(player.bullets);
        Frames(player, 30);
        Assert.Equal(29, player.magazine);

        Key(Keyboard.Key.R, true);
        Frames(player, 62);
        Key(Keyboard.Key.R, false);
        Assert.Equal(32, player.magazine);
        Assert.Equal(125, player.ammo);
    }

    [Fact]
    public void GrenadeStopsAtTheCursorExplodesAndTheMagazineRefills()
    {
        // The player stands 300 px before the cursor and the enemy 60 px beyond it, on a side
        // chosen by whether the cursor is past x 400. Frames here last 1/25 s.
        Vector2f cursor = Cursor;
        Vector2f away = new Vector2f(cursor.X > 400 ? 1 : -1, 0);
        PlayerSoldier player = new PlayerSoldier(125, "german_stormtrooper_mp18", 33, cursor - away * 300, 0);
        player.GiveGrenade(75, 4, "german_at_grenade");
        SoldierEnemy beyond = new SoldierEnemy(100, "french_infantry_lebel86", 33, cursor + away * 60, 0);
        enemies.Add(beyond);

        Key(Keyboard.Key.G, true);
        Frames(player, 1, 1f / 25);
        Key(Keyboard.Key.G, false);
        // Pressing G throws at once and empties grenadeMag. After one second, the grenade rests
        // exactly on the cursor and the enemy is untouched. 1.6 seconds later it has exploded,
        // taking 75 from the enemy. After 1.6 more seconds, one grenade has moved from the reserve
        // of 4 into the magazine.
        Assert.Equal(0, player.grenadeMag);
        Frames(player, 25, 1f / 25);
        Grenade grenade = Assert.Single(Field<List<Grenade>>(player, "grenades"));
        Assert.Equal(cursor, grenade.sprite.Position);
        Assert.Equal(100, beyond.hitPoints);

        Frames(player, 40, 1f / 25);
        Assert.Empty(Field<List<Grenade>>(player, "grenades"));
        Assert.Equal(25, beyond.hitPoints);
        Frames(player, 40, 1f / 25);
        Assert.Equal(1, player.grenadeMag);
        Assert.Equal(3, player.grenadeAmmo);
    }

    [Fact]
    public void QSendsAlliesToTheCursorUnlessTheyAreEngaging()
    {
        Vector2f cursor = Cursor;
        PlayerSoldier player = new PlayerSoldier(125, "german_stormtrooper_mp18", 33, new Vector2f(100, 100), 0);
        SoldierAlly ally = new SoldierAlly(100, "german_infantry_gewehr98", 33, cursor + new Vector2f(cursor.X > 400 ? -300 : 300, 0), 0);
        allies.Add(ally);

        // Pressing Q for one frame orders the ally toward the cursor. While engaging, the ally
        // must not move at all. Once that flag is cleared, it arrives within 25 px in five seconds
        // and clears orderIssued.
        Key(Keyboard.Key.Q, true);
        Frames(player, 1);
        Key(Keyboard.Key.Q, false);
        Assert.True(ally.orderIssued);
        ally.engaging = true;
        Vector2f held = ally.sprite.Position;
        Frames(player, 30);
        Assert.Equal(held, ally.sprite.Position);

        ally.engaging = false;
        Frames(player, 300);
        Assert.False(ally.orderIssued);
        Assert.True(Utils.Distance(ally.sprite.Position, cursor) < 25);
    }

    [Fact]
    public void InputIsHeldUntilReleasedAndDownOrUpForOneFrame()
    {
        InputManager input = InputManager.Instance;
        // A press stays held until release. GetKeyDown and GetKeyUp are true only until the next
        // InputManager.Update, and pressing again while the key is held does not count as a new
        // down.
        Key(Keyboard.Key.W, true);
        Assert.True(input.GetKeyPressed(Keyboard.Key.W));
        Assert.True(input.GetKeyDown(Keyboard.Key.W));
        input.Update();
        Key(Keyboard.Key.W, true);
        Assert.True(input.GetKeyPressed(Keyboard.Key.W));
        Assert.False(input.GetKeyDown(Keyboard.Key.W));
        Key(Keyboard.Key.W, false);
        Assert.False(input.GetKeyPressed(Keyboard.Key.W));
        Assert.True(input.GetKeyUp(Keyboard.Key.W));
        input.Update();
        Assert.False(input.GetKeyUp(Keyboard.Key.W));

        Mouse(true);
        Assert.True(input.GetMouseButtonDown(SFML.Window.Mouse.Button.Left));
        input.Update();
        Assert.False(input.GetMouseButtonDown(SFML.Window.Mouse.Button.Left));
        Assert.True(input.GetMouseButtonPressed(SFML.Window.Mouse.Button.Left));
        Mouse(false);
        Assert.False(input.GetMouseButtonPressed(SFML.Window.Mouse.Button.Left));
    }
}
