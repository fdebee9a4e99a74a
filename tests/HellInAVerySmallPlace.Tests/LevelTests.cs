using GameObjects;
using GameStates;
using RayCast;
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

    [Theory]
    [InlineData(GameStateEnum.Level_1, 6, 2, 1, 4, 1, 0, 0)]
    [InlineData(GameStateEnum.Level_2, 4, 3, 6, 9, 1, 0, 0)]
    [InlineData(GameStateEnum.Level_3, 4, 3, 4, 10, 1, 1, 1)]
    public void LevelLoadsAndPlaysWithoutLosingItsParts(GameStateEnum state, int maps, int blocks, int allies, int enemies, int medpacks, int ammopacks, int tanks)
    {
        Level level = game.StartLevel(state);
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
        Assert.Equal(allies + enemies, Field<List<Soldier>>(level, "soldierAll").Count);
        Assert.Equal(medpacks, Field<List<Medpack>>(level, "medPacks").Count);
        Assert.Equal(ammopacks, Field<List<Ammopack>>(level, "ammoPacks").Count);
        Assert.Equal(tanks, Field<List<Tank>>(level, "tanksEnemies").Count);
        Assert.Equal(aabbs, Field<List<AABB>>(level, "aabbs").Count);
        Assert.Equal(walls, Field<List<Boundry>>(level, "boundriesAll").Count);
        Assert.Contains(Field<PlayerSoldier>(level, "player"), Field<List<Soldier>>(level, "soldierAllies"));
    }
}
