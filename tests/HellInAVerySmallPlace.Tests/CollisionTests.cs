/*
 * Checks how bullets, pickups, explosions and the CollisionTester shape tests decide contact and
 * damage, using objects each test builds itself rather than a loaded level. Bullets advance
 * through the shooter's HandleBullets via Fly, pickups through one UpdatePlayer call, and blasts
 * through Explode. Textures are looked up by name in AssetManager, so the shared GameFixture
 * start-up has to run first.
 */
using Game_Assets;
using GameObjects;
using SFML.Graphics;
using SFML.System;
using SyriLio.SFML.SimpleCollision;
using Xunit;
using static GameFixture;

/// <summary>
/// Every class in the "Game" collection shares one GameFixture instance, and xUnit runs those
/// classes one after another rather than in parallel.
/// </summary>
[Collection("Game")]
public class CollisionTests
{
    private readonly GameFixture game;

    public CollisionTests(GameFixture game)
    {
        this.game = game;
    }

    /// <summary>
    /// Steps only the shooter's own bullets, 1/60 s per frame, against the same lists each time; 30
    /// frames is half a second of flight.
    /// </summary>
    private static void Fly(Soldier shooter, List<Soldier> targets, List<Tank> tanks, List<Map> blocks, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            shooter.HandleBullets(1f / 60, targets, tanks, blocks);
        }
    }

    [Fact]
    public void BulletHitsTheFirstLivingSoldierOtherThanItsShooter()
    {
        // The player is also in the target list and the bullet starts on the player's position.
        // The player keeping 125 therefore shows that the shooter is skipped. The enemy going from
        // 100 to 75 matches the 25 passed to the bullet.
        PlayerSoldier player = new PlayerSoldier(125, "german_stormtrooper_gewehr98", 33, new Vector2f(500, 500), 0);
        SoldierEnemy enemy = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(800, 500), 0);
        player.bullets.Add(new RifleBullet(new Vector2f(500, 500), new Vector2f(1, 0), 25));

        Fly(player, new List<Soldier> { player, enemy }, new List<Tank>(), new List<Map> { new Map("map1_layer3", GameStates.GameState.screenCenter) }, 30);

        Assert.Empty(player.bullets);
        Assert.Equal(125, player.hitPoints);
        Assert.Equal(75, enemy.hitPoints);
        Assert.Single(enemy.bloodSplatter);
    }

    [Fact]
    public void BulletStopsAtABlockingLayerATankAndTheScreenEdge()
    {
        PlayerSoldier player = new PlayerSoldier(125, "german_stormtrooper_gewehr98", 33, new Vector2f(500, 500), 0);
        SoldierEnemy enemy = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(800, 500), 0);
        List<Soldier> targets = new List<Soldier> { enemy };
        player.bullets.Add(new RifleBullet(new Vector2f(600, 500), new Vector2f(1, 0), 25));
        Fly(player, targets, new List<Tank>(), new List<Map> { new Map("map1_layer1", GameStates.GameState.screenCenter) }, 1);
        Assert.Empty(player.bullets);

        // The tank at x 700 lies between the bullet's start at 600 and the enemy at 800. The enemy
        // keeping 100 shows that the tank stopped the bullet.
        Tank tank = new TankEnemy(200, "renault_ft_hull", "renault_ft_turret", 40, new Vector2f(700, 500), 0);
        player.bullets.Add(new RifleBullet(new Vector2f(600, 500), new Vector2f(1, 0), 25));
        Fly(player, targets, new List<Tank> { tank }, new List<Map>(), 30);
        Assert.Empty(player.bullets);
        Assert.Equal(100, enemy.hitPoints);

        // From x 1910, one frame carries the bullet past the right edge of the screen, and it is
        // expected to be removed with nothing hit.
        player.bullets.Add(new RifleBullet(new Vector2f(1910, 100), new Vector2f(1, 0), 25));
        Fly(player, targets, new List<Tank>(), new List<Map>(), 1);
        Assert.Empty(player.bullets);
    }

    [Fact]
    public void MedpackHealsAndAmmopackResuppliesTheirTaker()
    {
        PlayerSoldier player = new PlayerSoldier(125, "german_stormtrooper_mp18", 33, new Vector2f(500, 500), 0);
        // After 100 damage the player has 25 left. The medpack 20 px away brings it to 75, while
        // the one 400 px away stays in the list.
        player.GiveGrenade(75, 4, "german_at_grenade");
        player.TakeDamage(100);
        List<Medpack> medPacks = new List<Medpack> { new Medpack(new Vector2f(520, 500)), new Medpack(new Vector2f(900, 500)) };
        List<Ammopack> ammoPacks = new List<Ammopack> { new Ammopack(new Vector2f(480, 500)) };

        player.UpdatePlayer(1f / 60, game.Window, new List<Soldier>(), new List<Tank>(), new List<SoldierAlly>(), new List<Map>(), medPacks, ammoPacks);

        Assert.Equal(75, player.hitPoints);
        Assert.Single(medPacks);
        Assert.Empty(ammoPacks);
        // The ammopack is expected to add 64 to a reserve of 128 and raise the grenade reserve to
        // 6.
        Assert.Equal(128 + 64, player.ammo);
        Assert.Equal(6, player.grenadeAmmo);
    }

    [Fact]
    public void ExplosionDamagesOnlyWhatIsInsideItsRadius()
    {
        SoldierEnemy near = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(600, 500), 0);
        SoldierEnemy far = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(700, 500), 0);
        Tank tank = new TankEnemy(200, "renault_ft_hull", "renault_ft_turret", 40, new Vector2f(500, 560), 0);
        tank.Update(1f / 60);
        Explosion explosion = new Explosion(new Vector2f(500, 500), 50, 2);

        // Explode is called twice, yet each target inside is expected to lose 50 in total. The
        // near soldier at 100 px and the tank 60 px below lose it, while the far one at 200 px
        // keeps 100.
        explosion.Explode(1f / 60, new List<Soldier> { near, far }, new List<Tank> { tank });
        explosion.Explode(1f / 60, new List<Soldier> { near, far }, new List<Tank> { tank });

        Assert.Equal(50, near.hitPoints);
        Assert.Equal(100, far.hitPoints);
        Assert.Equal(150, Field<float>(tank, "hitPoints"));
    }

    [Fact]
    public void CollisionRules()
    {
        // These expectations treat each circle's Position as its centre. a and b are 15 apart
        // against radii summing to 20, so they overlap by 5 and a is pushed (-5, 0). apart is 25
        // away and misses. A circle tested against itself has no direction and gets a zero push.
        CircleShape a = new CircleShape(10) { Position = new Vector2f(0, 0) };
        CircleShape b = new CircleShape(10) { Position = new Vector2f(15, 0) };
        CircleShape apart = new CircleShape(10) { Position = new Vector2f(25, 0) };
        Assert.True(CollisionTester.CircleShapeTest(a, b));
        Assert.False(CollisionTester.CircleShapeTest(a, apart));
        Assert.Equal(new Vector2f(-5, 0), CollisionTester.CircleShapeResolve(a, b));
        Assert.Equal(new Vector2f(0, 0), CollisionTester.CircleShapeResolve(a, a));

        // The box is centred on (0, 18) and spans x -10 to 10 and y 8 to 28. Circle a, centred on
        // (0, 0), reaches 2 past the top edge and is pushed (0, -2). Circle inside, centred on (6,
        // 18), is 4 from the right edge, so it is pushed 4 + 10 = 14 to the right.
        RectangleShape box = new RectangleShape(new Vector2f(20, 20)) { Origin = new Vector2f(10, 10), Position = new Vector2f(0, 18) };
        Assert.True(CollisionTester.Circle_AABB_CollisionTest(a, box));
        Assert.False(CollisionTester.Circle_AABB_CollisionTest(apart, box));
        Vector2f push = CollisionTester.Circle_AABB_CollisionResolve(a, box);
        Assert.Equal(0, push.X, 3);
        Assert.Equal(-2, push.Y, 3);
        CircleShape inside = new CircleShape(10) { Position = new Vector2f(6, 18) };
        Assert.Equal(new Vector2f(14, 0), CollisionTester.Circle_AABB_CollisionResolve(inside, box));

        Texture circle = AssetManager.Instance.Textures["soldierCircle"];
        Sprite first = new Sprite(circle) { Origin = new Vector2f(33, 33), Position = new Vector2f(100, 100) };
        Sprite second = new Sprite(circle) { Origin = new Vector2f(33, 33), Position = new Vector2f(150, 100) };
        Sprite corner = new Sprite(circle) { Origin = new Vector2f(33, 33), Position = new Vector2f(155, 155) };
        Assert.True(CollisionTester.PixelPerfectTest(first, second));
        Assert.False(CollisionTester.PixelPerfectTest(first, corner));
        Assert.False(CollisionTester.PixelPerfectTest(first, new Sprite(AssetManager.Instance.Textures["map1_layer3"])));

        // Unrotated, the shell lies clear of the circle 40 px below it. Rotated 90 degrees, it
        // reaches down into that circle, so the pixel test must take each sprite's rotation into
        // account.
        Sprite shell = new Sprite(AssetManager.Instance.Textures["BulletTankShell"]) { Origin = new Vector2f(12, 4), Position = new Vector2f(100, 100) };
        Sprite below = new Sprite(circle) { Origin = new Vector2f(33, 33), Position = new Vector2f(100, 140) };
        Assert.False(CollisionTester.PixelPerfectTest(shell, below));
        shell.Rotation = 90;
        Assert.True(CollisionTester.PixelPerfectTest(shell, below));
    }
}
