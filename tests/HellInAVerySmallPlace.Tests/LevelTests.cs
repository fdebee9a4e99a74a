/*
 * Checks level loading and the behaviour of soldiers, tanks, the HUD and rays. Level tests go
 * through GameFixture.StartLevel and Frame, and they read the level's private lists by reflection
 * with Field. The AI tests instead call each soldier's or tank's Update directly with hand-built
 * target, wall and block lists. TankProbe and HudProbe subclass game types to record a Draw call
 * and to expose the HUD's shape colours.
 */
using Game_Assets;
using Game_Utils;
using GameObjects;
using GameStates;
using RayCast;
using SFML.Graphics;
using SFML.System;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class LevelTests
{
    private readonly GameFixture game;

    public LevelTests(GameFixture game)
    {
        this.game = game;
    }

    /// <summary>
    /// Each row gives a level's expected counts of maps, bullet-blocking layers, allies, enemies,
    /// medpacks, ammopacks and enemy tanks after 400 frames, about 6.7 seconds of play.
    /// </summary>
    [Theory]
    [InlineData(GameStateEnum.Level_1, 6, 2, 1, 4, 1, 0, 0)]
    [InlineData(GameStateEnum.Level_2, 4, 3, 6, 9, 1, 0, 0)]
    [InlineData(GameStateEnum.Level_3, 4, 3, 4, 10, 1, 1, 1)]
    public void LevelLoadsAndPlaysWithoutLosingItsParts(GameStateEnum state, int maps, int blocks, int allies, int enemies, int medpacks, int ammopacks, int tanks)
    {
        Level level = game.StartLevel(state);
        // Collision boxes and wall segments have no fixed expected count. Their counts right after
        // loading serve as the baseline that must still hold after the run.
        int aabbs = Field<List<AABB>>(level, "aabbs").Count;
        int walls = Field<List<Boundry>>(level, "boundriesAll").Count;

        for (int frame = 0; frame < 400; frame++)
        {
            game.Frame();
        }

        Assert.Equal(maps, Field<List<Map>>(level, "maps").Count);
        Assert.Equal(blocks, Field<List<Map>>(level, "bulletBlock").Count);
        Assert.Equal(allies, Field<List<Soldier>>(level, "soldierAllies").Count);
        Assert.Equal(enemies, Field<List<Soldier>>(level, "soldierEnemies").Count);
        // soldierAll must hold exactly the allies and enemies together, and the player must be one
        // of the allies.
        Assert.Equal(allies + enemies, Field<List<Soldier>>(level, "soldierAll").Count);
        Assert.Equal(medpacks, Field<List<Medpack>>(level, "medPacks").Count);
        Assert.Equal(ammopacks, Field<List<Ammopack>>(level, "ammoPacks").Count);
        Assert.Equal(tanks, Field<List<Tank>>(level, "tanksEnemies").Count);
        Assert.Equal(aabbs, Field<List<AABB>>(level, "aabbs").Count);
        Assert.Equal(walls, Field<List<Boundry>>(level, "boundriesAll").Count);
        Assert.Contains(Field<PlayerSoldier>(level, "player"), Field<List<Soldier>>(level, "soldierAllies"));
    }

    [Fact]
    public void LevelPushesThePlayerOutOfWallsAndOtherSoldiers()
    {
        Level level = game.StartLevel(GameStateEnum.Level_1);
        PlayerSoldier player = Field<PlayerSoldier>(level, "player");
        // Placed at (530, 560) in level 1, the player is expected to be pushed to x 533 or beyond
        // within one frame, with 0.01 of tolerance.
        player.SetPosition(new Vector2f(530, 560));
        game.Frame();
        Assert.True(player.sprite.Position.X >= 533 - 0.01f);

        // Set 40 px to the right of an enemy, the player must end at least 66 px from it after one
        // frame. 66 is twice the 33 passed to each soldier's constructor.
        Soldier enemy = Field<List<Soldier>>(level, "soldierEnemies")[1];
        player.SetPosition(enemy.sprite.Position + new Vector2f(40, 0));
        game.Frame();
        Assert.True(player.sprite.Position.X - enemy.sprite.Position.X >= 66 - 0.01f);
    }

    private class TankProbe : TankEnemy
    {
        public bool drawn;

        public TankProbe(Vector2f position) : base(200, "renault_ft_hull", "renault_ft_turret", 40, position, 0)
        {
        }

        /// <summary>
        /// Records that the level called Draw, then draws as the base tank does.
        /// </summary>
        public override void Draw(RenderWindow window)
        {
            drawn = true;
            base.Draw(window);
        }
    }

    [Fact]
    public void EnemyBulletsStopAtAlliedTanksButNotTheirOwnAndAlliedTanksAreDrawn()
    {
        Level level = game.StartLevel(GameStateEnum.Level_3);
        // Both bullets start 20 px left of a tank and fly right. After one frame, the bullet aimed
        // at the added allied tank must be gone, while the one aimed at the enemies' own tank is
        // still in flight. Draw is called separately because Frame skips drawing.
        TankProbe allied = new TankProbe(new Vector2f(960, 540));
        Field<List<Tank>>(level, "tanksAllies").Add(allied);
        Tank own = Field<List<Tank>>(level, "tanksEnemies")[0];
        Soldier enemy = Field<List<Soldier>>(level, "soldierEnemies")[0];
        Bullet atAlliedTank = new RifleBullet(allied.sprite.Position - new Vector2f(20, 0), new Vector2f(1, 0), 25);
        Bullet atOwnTank = new RifleBullet(own.sprite.Position - new Vector2f(20, 0), new Vector2f(1, 0), 25);
        enemy.bullets.Add(atAlliedTank);
        enemy.bullets.Add(atOwnTank);

        game.Frame();
        game.Call("Draw");

        Assert.DoesNotContain(atAlliedTank, enemy.bullets);
        Assert.Contains(atOwnTank, enemy.bullets);
        Assert.True(allied.drawn);
    }

    /// <summary>
    /// Builds a diagonal segment spanning 400 px on each axis, centred on the midpoint of a and b.
    /// The sight line from a to b passes through that midpoint and is not parallel to the segment,
    /// so the two cross there.
    /// </summary>
    private static Boundry WallBetween(Vector2f a, Vector2f b)
    {
        Vector2f middle = (a + b) / 2;
        return new Boundry(middle + new Vector2f(-200, 200), middle + new Vector2f(200, -200), Color.Magenta);
    }

    [Fact]
    public void EnemyFiresAtAVisiblePlayerAfterItsReactionDelayButNotThroughAWall()
    {
        // All four enemies share a target list holding only the player, and no separate bullet
        // step is called, so the player's lost hit points come from within Update. blind has the
        // wall across its sight line, and empty has no rounds at all. turnedAway starts below the
        // player at rotation -100, yet it is still expected to fire.
        PlayerSoldier player = new PlayerSoldier(125, "german_stormtrooper_gewehr98", 33, new Vector2f(500, 600), 0);
        SoldierEnemy seeing = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(900, 300), 0);
        SoldierEnemy blind = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(900, 300), 0);
        SoldierEnemy empty = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(900, 300), 0) { magazine = 0, ammo = 0 };
        SoldierEnemy turnedAway = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(470, 900), -100);
        List<Soldier> targets = new List<Soldier> { player };
        List<Boundry> walls = new List<Boundry> { WallBetween(player.sprite.Position, blind.sprite.Position) };

        for (int frame = 0; frame < 200; frame++)
        {
            seeing.Update(1f / 60, targets, new List<Tank>(), new List<Boundry>(), new List<Map>(), Level.soldierRotspeed);
            blind.Update(1f / 60, targets, new List<Tank>(), walls, new List<Map>(), Level.soldierRotspeed);
            empty.Update(1f / 60, targets, new List<Tank>(), new List<Boundry>(), new List<Map>(), Level.soldierRotspeed);
            turnedAway.Update(1f / 60, targets, new List<Tank>(), new List<Boundry>(), new List<Map>(), Level.soldierRotspeed);
            // seeing must keep all 8 rounds for the first 29 frames, just under half a second,
            // before it fires.
            if (frame < 29)
            {
                Assert.Equal(8, seeing.magazine);
            }
        }

        Assert.True(seeing.magazine < 8);
        Assert.True(player.hitPoints < 125);
        Assert.Equal(8, blind.magazine);
        Assert.Equal(0, empty.magazine);
        Assert.Empty(empty.bullets);
        Assert.True(turnedAway.magazine < 8);
    }

    [Fact]
    public void AllyEngagesAVisibleEnemy()
    {
        SoldierAlly ally = new SoldierAlly(100, "german_infantry_gewehr98", 33, new Vector2f(500, 600), 0);
        SoldierEnemy enemy = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(900, 300), 0);

        for (int frame = 0; frame < 200; frame++)
        {
            ally.Update(1f / 60, new List<Soldier> { enemy }, new List<Tank>(), new List<Boundry>(), new List<Map>(), Level.soldierRotspeed);
        }

        Assert.True(ally.engaging);
        Assert.True(ally.magazine < 5);
        Assert.True(enemy.hitPoints < 100);
    }

    [Fact]
    public void TankShellsExplodeOnAVisibleSoldierAndADestroyedTankIsDead()
    {
        // The tank gets a rotation speed of 50 and 300 frames, five seconds, to kill the soldier
        // 500 px to its left.
        TankEnemy tank = new TankEnemy(200, "renault_ft_hull", "renault_ft_turret", 40, new Vector2f(1200, 500), 0);
        SoldierAlly soldier = new SoldierAlly(100, "german_infantry_gewehr98", 33, new Vector2f(700, 500), 0);

        for (int frame = 0; frame < 300; frame++)
        {
            tank.Update(1f / 60, new List<Soldier> { soldier }, new List<Tank>(), new List<Boundry>(), new List<Map>(), 50f);
        }

        Assert.True(soldier.isDead);

        // With no shells, the second tank never fires and the soldier survives. Its turret must
        // still end within one degree of AngleBetween minus 360, so it turns toward the target
        // even without ammunition.
        TankEnemy empty = new TankEnemy(200, "renault_ft_hull", "renault_ft_turret", 40, new Vector2f(1200, 800), -100) { magazine = 0, ammo = 0 };
        SoldierAlly above = new SoldierAlly(100, "german_infantry_gewehr98", 33, new Vector2f(1250, 300), 0);
        for (int frame = 0; frame < 300; frame++)
        {
            empty.Update(1f / 60, new List<Soldier> { above }, new List<Tank>(), new List<Boundry>(), new List<Map>(), 50f);
        }
        Assert.Equal(0, empty.magazine);
        Assert.False(above.isDead);
        float aboveTurnLower = Utils.AngleBetween(empty.tankTurretSprite.Position, above.sprite.Position) - 360;
        Assert.InRange(empty.tankTurretSprite.Rotation, aboveTurnLower - 1, aboveTurnLower + 1);

        // Damage equal to the tank's 200 hit points kills it and swaps the turret to the _dead
        // texture.
        tank.TakeDamage(200);
        Assert.True(tank.isDead);
        Assert.Same(AssetManager.Instance.Textures["renault_ft_turret_dead"], tank.tankTurretSprite.Texture);
    }

    [Fact]
    public void SoldierDamageHealingAndReloadRules()
    {
        SoldierEnemy soldier = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(500, 500), 0);
        // Starting from 100, 60 damage leaves 40, healing 50 gives 90, and healing 100 gives 150,
        // so healing is not capped at the starting value. 200 damage then stops at 0 and switches
        // to the dead texture with a 175 by 175 frame.
        soldier.TakeDamage(60);
        soldier.Heal(50);
        Assert.Equal(90, soldier.hitPoints);
        soldier.Heal(100);
        Assert.Equal(150, soldier.hitPoints);
        soldier.TakeDamage(200);
        Assert.Equal(0, soldier.hitPoints);
        Assert.True(soldier.isDead);
        Assert.Same(AssetManager.Instance.Textures["french_infantry_dead"], soldier.sprite.Texture);
        Assert.Equal(new IntRect(0, 0, 175, 175), soldier.sprite.TextureRect);

        // 102 calls are enough for a reload to finish. The first reload moves all 5 reserve rounds
        // into the empty magazine, and with the reserve at 0 the second leaves the magazine empty.
        soldier.magazine = 0;
        soldier.ammo = 5;
        for (int i = 0; i < 102; i++) soldier.Reload();
        Assert.Equal(5, soldier.magazine);
        Assert.Equal(0, soldier.ammo);
        soldier.magazine = 0;
        for (int i = 0; i < 102; i++) soldier.Reload();
        Assert.Equal(0, soldier.magazine);

        // A tank reload moves a single shell into the magazine, leaving 19 in reserve.
        Tank tank = new TankEnemy(200, "renault_ft_hull", "renault_ft_turret", 40, new Vector2f(1200, 500), 0);
        tank.magazine = 0;
        for (int i = 0; i < 102; i++) tank.Reload();
        Assert.Equal(1, tank.magazine);
        Assert.Equal(19, tank.ammo);
    }

    private class HudProbe : Hud
    {
        public HudProbe(Soldier soldier) : base(new Vector2f(10, 10), soldier)
        {
        }

        public Color Health => _hitPoints.FillColor;
        public Color Ammo => _magazine.FillColor;
        public Color Grenades => _grenade.FillColor;
    }

    [Fact]
    public void HudColoursFollowHealthAmmoAndGrenades()
    {
        PlayerSoldier player = new PlayerSoldier(150, "german_stormtrooper_mp18", 33, new Vector2f(500, 500), 0);
        player.GiveGrenade(75, 4, "german_at_grenade");
        HudProbe hud = new HudProbe(player);
        (int damage, Color expected)[] steps = { (0, Color.Green), (50, Color.White), (50, Color.Yellow), (25, Color.Red) };
        foreach (var (damage, expected) in steps)
        {
            if (damage > 0) player.TakeDamage(damage);
            hud.Update(player);
            Assert.Equal(expected, hud.Health);
        }

        Assert.Equal(Color.White, hud.Ammo);
        Assert.Equal(Color.White, hud.Grenades);
        // Cutting the reserve to one magazine's worth and the grenades to 1 is expected to turn
        // both the ammo and grenade shapes red.
        player.ammo = player.magazineMax;
        player.grenadeAmmo = 1;
        hud.Update(player);
        Assert.Equal(Color.Red, hud.Ammo);
        Assert.Equal(Color.Red, hud.Grenades);
    }

    [Fact]
    public void RaysStopAtTheNearestWallAndOnlyUnblockedRaysSeeASoldier()
    {
        // The ray runs from the origin toward (10, 0). A parallel wall and a wall exactly at the
        // end point do not count as hits, but walls at 8 and then at 5 do. Each hit shortens the
        // ray to that point, so afterwards the wall at 8 lies beyond the new end at (5, 0) and
        // misses.
        Ray ray = new Ray(new Vector2f(0, 0), Color.Yellow);
        ray.LookAt(new Vector2f(10, 0));
        Assert.False(ray.Cast(new Boundry(new Vector2f(0, 5), new Vector2f(10, 5), Color.Magenta)));
        Assert.False(ray.Cast(new Boundry(new Vector2f(10, -5), new Vector2f(10, 5), Color.Magenta)));
        Assert.True(ray.Cast(new Boundry(new Vector2f(8, -5), new Vector2f(8, 5), Color.Magenta)));
        Assert.True(ray.Cast(new Boundry(new Vector2f(5, -5), new Vector2f(5, 5), Color.Magenta)));
        Assert.False(ray.Cast(new Boundry(new Vector2f(8, -5), new Vector2f(8, 5), Color.Magenta)));
        Assert.Equal(new Vector2f(5, 0), ray.rayline[1].Position);

        // The soldier is 300 px along the x axis. A wall running alongside the sight line at y 50
        // leaves it seen, while one crossing that line at x 150 hides it. LookAt re-aims the rays
        // before each cast.
        SoldierEnemy soldier = new SoldierEnemy(100, "french_infantry_lebel86", 33, new Vector2f(300, 0), 0);
        List<Soldier> soldiers = new List<Soldier> { soldier };
        RayProjector projector = new RayProjector(new Vector2f(0, 0), soldiers, Color.Yellow);
        projector.LookAt(soldiers);
        projector.Cast(new List<Boundry> { new Boundry(new Vector2f(0, 50), new Vector2f(300, 50), Color.Magenta) });
        Assert.True(projector.CastHit(soldier));
        projector.LookAt(soldiers);
        projector.Cast(new List<Boundry> { new Boundry(new Vector2f(150, -50), new Vector2f(150, 50), Color.Magenta) });
        Assert.False(projector.CastHit(soldier));
    }
}
