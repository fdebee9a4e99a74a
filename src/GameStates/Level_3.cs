/*
 * Builds the third level by filling the collections of its Level base with map layers, pickups,
 * soldiers, a tank, a HUD, an end area and two kinds of collision geometry. Load adds objects in a
 * fixed order because several lists are built from others with AddRange, which copies only the
 * items present at the moment of the call. Allies, the player and enemies first go into their own
 * lists and are then merged into soldierAll. The walls are described twice, as boxes in aabbs and
 * as line segments in boundries. The static segments and the tank's own segments end up together
 * in boundriesAll.
 */
using GameObjects;
using RayCast;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;


namespace GameStates
{
    /// <summary>
    /// Level subclass whose only content is the data set up in Load; every list and field it writes
    /// to comes from Level, so this class holds no state of its own.
    /// </summary>
    class Level_3 : Level
    {
        /// <summary>
        /// Only appends to the inherited lists and never clears them; player, playerHud and endArea
        /// are plain assignments, so they are replaced rather than added to.
        /// </summary>
        public override void Load()
        {
            // The four layers are named resources, each built with screenCenter. Their insertion
            // order fixes the indices 0 to 3 used just below, so reordering these lines changes
            // which layers go into bulletBlock.
            maps.Add(new Map("map3_layer1", screenCenter));
            maps.Add(new Map("map3_layer2", screenCenter));
            maps.Add(new Map("map3_layer3", screenCenter));
            maps.Add(new Map("map3_layer4", screenCenter));

            // Layers at indices 1, 2 and 3 go into bulletBlock, and index 0, the first layer, is
            // left out. Both lists refer to the same Map objects.
            bulletBlock.Add(maps[1]);
            bulletBlock.Add(maps[2]);
            bulletBlock.Add(maps[3]);

            // One medpack and one ammo pack, each at a fixed position in the same coordinate space
            // as the soldiers and walls.
            medPacks.Add(new Medpack(new Vector2f(1200f, 1050f)));
            ammoPacks.Add(new Ammopack(new Vector2f(700f, 50f)));

            // The player is created before the allies list and the HUD because both take this
            // reference. Its first argument, 125, matches the allies, while every enemy soldier
            // below gets 100.
            player = new PlayerSoldier(125, "german_stormtrooper_mg08", soldierCollisionRadius, new Vector2f(250f, 100f), 50f);
            // GiveGrenade is called only on the player, so none of the allies built below receive
            // this item.
            player.GiveGrenade(75, 4, "german_at_grenade");

            // Three allies, two sharing one sprite name and the third using another. They are kept
            // in locals because each one goes into two lists below.
            SoldierAlly ally1 = new SoldierAlly(125, "german_stormtrooper_mp18", soldierCollisionRadius, new Vector2f(230f, 200f), 150f);
            SoldierAlly ally2 = new SoldierAlly(125, "german_stormtrooper_mp18", soldierCollisionRadius, new Vector2f(130f, 220f), 150f);
            SoldierAlly ally3 = new SoldierAlly(125, "german_stormtrooper_gewehr98", soldierCollisionRadius, new Vector2f(155f, 125f), 180f);

            // One enemy tank with separate hull and turret resource names, where 40f sits in the
            // slot that soldiers fill with soldierCollisionRadius. The turret offset is set before
            // the tank goes into tanksEnemies and before its tankBoundries are read at the end of
            // Load.
            TankEnemy tank1 = new TankEnemy(200, "renault_ft_hull", "renault_ft_turret", 40f, new Vector2f(1700f, 200f), -30f);
            tank1.SetTurretOffset(new Vector2f(-65f, 0));

            // soldierAllies holds the three allies plus the player, who is added last. That gives
            // 4 entries with the player at index 3.
            soldierAllies.Add(ally1);
            soldierAllies.Add(ally2);
            soldierAllies.Add(ally3);
            soldierAllies.Add(player);

            // soldierAlliesOnly has the same three allies without the player. Both lists reference
            // the same objects, so a change to an ally through one list is visible through the
            // other.
            soldierAlliesOnly.Add(ally1);
            soldierAlliesOnly.Add(ally2);
            soldierAlliesOnly.Add(ally3);

            // tanksEnemies must be filled before the loop at the end of Load, which reads each
            // tank's tankBoundries.
            tanksEnemies.Add(tank1);

            // Ten enemy soldiers in all: two near y 900 at x 300 and 450, and eight in the right
            // half between x 1050 and 1475. Apart from the sprite name, only the position and the
            // last argument differ between them.
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(300, 900), 180));
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(450, 890), 0));

            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_chauchat", soldierCollisionRadius, new Vector2f(1225f, 50f), -90f));
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_chauchat", soldierCollisionRadius, new Vector2f(1425f, 250f), -160f));
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_chauchat", soldierCollisionRadius, new Vector2f(1475f, 350f), 60f));
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_chauchat", soldierCollisionRadius, new Vector2f(1455f, 750f), 60f));
            soldierEnemies.Add(new SoldierEnemy(100, "british_infantry_lee_enfield", soldierCollisionRadius, new Vector2f(1255f, 850f), 60f));
            soldierEnemies.Add(new SoldierEnemy(100, "british_infantry_lee_enfield", soldierCollisionRadius, new Vector2f(1050f, 950f), 30f));
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_chauchat", soldierCollisionRadius, new Vector2f(1300f, 1000f), 60f));
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(1100f, 870f), 30f));

            // soldierAll is built only after both source lists are complete, allies first. The 4
            // allies plus 10 enemies give 14 soldiers, with the player at index 3 and the enemies
            // from index 4 on. A soldier added to soldierAllies or soldierEnemies after this point
            // would not appear in soldierAll.
            soldierAll.AddRange(soldierAllies);
            soldierAll.AddRange(soldierEnemies);

            // The HUD takes the player reference, so it must be built after player is assigned. It
            // is also stored in huds.
            playerHud = new Hud(new Vector2f(10f, 10f), player);

            huds.Add(playerHud);

            // A single end area at (1870, 350), near the right edge where the last two boundary
            // chains run out to x 1920.
            endArea = new EndArea(new Vector2f(1870f, 350f));

            // Wall boxes: 132 AABBs in total, all green, each made from two size values and a
            // position. This first run of 32 boxes steps around the region x 195–585, y 250–475.
            // That is the same area as the first closed nine-segment outline added to boundries.
            aabbs.Add(new AABB(50f, 50f, new Vector2f(290f, 320f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(310f, 310f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(340f, 300f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(365f, 290f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(380f, 280f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(400f, 270f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(420f, 260f), Color.Green));
            aabbs.Add(new AABB(75f, 50f, new Vector2f(450f, 250f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(480f, 260f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(500f, 270f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(520f, 280f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(540f, 290f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(555f, 300f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(565f, 310f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(575f, 320f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(585f, 330f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(580f, 345f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(575f, 360f), Color.Green));
            aabbs.Add(new AABB(50f, 50f, new Vector2f(570f, 375f), Color.Green));
            aabbs.Add(new AABB(40f, 50f, new Vector2f(565f, 385f), Color.Green));
            aabbs.Add(new AABB(40f, 50f, new Vector2f(555f, 395f), Color.Green));
            aabbs.Add(new AABB(40f, 50f, new Vector2f(545f, 405f), Color.Green));
            aabbs.Add(new AABB(40f, 50f, new Vector2f(520f, 415f), Color.Green));
            aabbs.Add(new AABB(40f, 50f, new Vector2f(510f, 425f), Color.Green));
            aabbs.Add(new AABB(40f, 50f, new Vector2f(500f, 435f), Color.Green));
            aabbs.Add(new AABB(40f, 50f, new Vector2f(480f, 445f), Color.Green));
            aabbs.Add(new AABB(40f, 50f, new Vector2f(460f, 455f), Color.Green));
            aabbs.Add(new AABB(100f, 50f, new Vector2f(400f, 465f), Color.Green));
            aabbs.Add(new AABB(250f, 50f, new Vector2f(300f, 475f), Color.Green));
            aabbs.Add(new AABB(50f, 100f, new Vector2f(250f, 375f), Color.Green));
            aabbs.Add(new AABB(50f, 100f, new Vector2f(220f, 415f), Color.Green));
            aabbs.Add(new AABB(50f, 70f, new Vector2f(195f, 425f), Color.Green));

            // Two boxes on x 645, at y 65 and y 300, with a vertical gap between them. The
            // boundries segments on x 645 likewise break between y 125 and 225.
            aabbs.Add(new AABB(16f, 120f, new Vector2f(645f, 65f), Color.Green));
            aabbs.Add(new AABB(16f, 150f, new Vector2f(645f, 300f), Color.Green));

            // Two thin strips near y 368 that match the boundries runs along y 375, from x 645 to
            // 789 and from x 1010 to 1180.
            aabbs.Add(new AABB(190f, 16f, new Vector2f(730f, 368f), Color.Green));
            aabbs.Add(new AABB(212f, 16f, new Vector2f(1065f, 368f), Color.Green));

            // Two boxes on x 1176 with a gap between them. They match the segments on x 1180 that
            // cover y 0–62 and y 155–375, leaving y 62–155 open.
            aabbs.Add(new AABB(16f, 60f, new Vector2f(1176f, 30f), Color.Green));
            aabbs.Add(new AABB(16f, 220f, new Vector2f(1176f, 265f), Color.Green));

            // Two pillars at x 805 and 985 that match the two narrow rectangles outlined in
            // boundries around x 789–825 and x 963–1010.
            aabbs.Add(new AABB(40f, 140f, new Vector2f(805f, 445f), Color.Green));
            aabbs.Add(new AABB(40f, 140f, new Vector2f(985f, 445f), Color.Green));

            // Four overlapping boxes around x 880–920, y 940–1090. They cover the area of the
            // five-segment boundries chain that rises from (860, 1080) to (915, 860) and comes
            // back down to (930, 1080).
            aabbs.Add(new AABB(50f, 140f, new Vector2f(880f, 1090f), Color.Green));
            aabbs.Add(new AABB(50f, 140f, new Vector2f(900f, 1010f), Color.Green));
            aabbs.Add(new AABB(50f, 140f, new Vector2f(920f, 970f), Color.Green));
            aabbs.Add(new AABB(30f, 140f, new Vector2f(920f, 940f), Color.Green));

            // Four boxes stepping up from (1065, 775) to (1135, 745), inside the closed
            // five-segment outline that runs from (1023, 775) to (1160, 720).
            aabbs.Add(new AABB(75f, 40f, new Vector2f(1065f, 775f), Color.Green));
            aabbs.Add(new AABB(75f, 40f, new Vector2f(1095f, 765f), Color.Green));
            aabbs.Add(new AABB(75f, 40f, new Vector2f(1125f, 755f), Color.Green));
            aabbs.Add(new AABB(70f, 40f, new Vector2f(1135f, 745f), Color.Green));

            // Thirteen boxes curving from (1300, 755) down to (1465, 970), following the closed
            // ten-segment outline that starts and ends at (1280, 750).
            aabbs.Add(new AABB(50f, 40f, new Vector2f(1300f, 755f), Color.Green));
            aabbs.Add(new AABB(50f, 40f, new Vector2f(1335f, 765f), Color.Green));
            aabbs.Add(new AABB(50f, 40f, new Vector2f(1360f, 775f), Color.Green));
            aabbs.Add(new AABB(50f, 40f, new Vector2f(1390f, 785f), Color.Green));
            aabbs.Add(new AABB(40f, 40f, new Vector2f(1410f, 800f), Color.Green));
            aabbs.Add(new AABB(40f, 40f, new Vector2f(1420f, 810f), Color.Green));
            aabbs.Add(new AABB(40f, 40f, new Vector2f(1430f, 820f), Color.Green));
            aabbs.Add(new AABB(40f, 40f, new Vector2f(1435f, 830f), Color.Green));
            aabbs.Add(new AABB(40f, 40f, new Vector2f(1440f, 840f), Color.Green));
            aabbs.Add(new AABB(50f, 40f, new Vector2f(1445f, 850f), Color.Green));
            aabbs.Add(new AABB(50f, 40f, new Vector2f(1455f, 865f), Color.Green));
            aabbs.Add(new AABB(50f, 100f, new Vector2f(1460f, 920f), Color.Green));
            aabbs.Add(new AABB(30f, 40f, new Vector2f(1465f, 970f), Color.Green));


            // This box and the eight below form a band around y 465–505 from x 1585 to 1885. The
            // band lies between the two boundries chains that both start at (1555, 500) and run
            // right to x 1920.
            aabbs.Add(new AABB(60f, 60f, new Vector2f(1585f, 490f), Color.Green));

            aabbs.Add(new AABB(100f, 60f, new Vector2f(1665f, 500f), Color.Green));
            aabbs.Add(new AABB(100f, 60f, new Vector2f(1705f, 505f), Color.Green));
            aabbs.Add(new AABB(100f, 60f, new Vector2f(1765f, 505f), Color.Green));
            aabbs.Add(new AABB(60f, 60f, new Vector2f(1805f, 495f), Color.Green));
            aabbs.Add(new AABB(60f, 60f, new Vector2f(1815f, 485f), Color.Green));
            aabbs.Add(new AABB(80f, 60f, new Vector2f(1835f, 485f), Color.Green));
            aabbs.Add(new AABB(60f, 60f, new Vector2f(1865f, 475f), Color.Green));
            aabbs.Add(new AABB(60f, 60f, new Vector2f(1885f, 465f), Color.Green));

            // A chain of 23 narrow boxes rising diagonally from (1500, 250) to (1850, 30). No
            // boundries segment lies in this area, so only the AABB list covers it.
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1500f, 250f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1515f, 240f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1535f, 230f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1555f, 220f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1570f, 210f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1580f, 200f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1595f, 190f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1615f, 180f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1635f, 170f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1655f, 160f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1670f, 150f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1685f, 140f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1705f, 130f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1720f, 120f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1735f, 110f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1750f, 100f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1765f, 90f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1780f, 80f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1800f, 70f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1820f, 60f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1840f, 50f), Color.Green));
            aabbs.Add(new AABB(50f, 20f, new Vector2f(1850f, 40f), Color.Green));
            aabbs.Add(new AABB(30f, 20f, new Vector2f(1850f, 30f), Color.Green));

            // A second chain of 39 boxes runs right from (1505, 265) to (1895, 150), then back up
            // to (1870, 50). Near x 1705 this chain sits at y 265 and the chain above at y 130, so
            // the tank's start at (1700, 200) lies between them.
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1505f, 265f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1510f, 275f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1515f, 285f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1520f, 295f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1525f, 305f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1530f, 315f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1535f, 325f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1540f, 335f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1550f, 345f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1555f, 355f), Color.Green));
            aabbs.Add(new AABB(30f, 20f, new Vector2f(1550f, 365f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1565f, 345f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1575f, 340f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1585f, 330f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1600f, 325f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1615f, 320f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1630f, 310f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1645f, 300f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1660f, 290f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1675f, 280f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1690f, 275f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1705f, 265f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1715f, 260f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1730f, 250f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1750f, 240f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1765f, 230f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1785f, 220f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1805f, 210f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1820f, 200f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1835f, 190f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1850f, 180f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1865f, 170f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1880f, 160f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1895f, 150f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1890f, 130f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1885f, 110f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1880f, 90f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1875f, 70f), Color.Green));
            aabbs.Add(new AABB(60f, 20f, new Vector2f(1870f, 50f), Color.Green));

            // Each segment is a pair of endpoints, and all are magenta. Consecutive segments share
            // endpoints, so each group forms a chain. A chain whose last end equals its first
            // start, like this nine-segment one from (170, 430) back to (170, 430), is a closed
            // outline. boundries receives 50 segments in total.
            boundries.Add(new Boundry(new Vector2f(170, 430), new Vector2f(250, 310), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(250, 310), new Vector2f(455, 210), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(455, 210), new Vector2f(600, 300), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(600, 300), new Vector2f(610, 350), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(610, 350), new Vector2f(570, 420), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(570, 420), new Vector2f(440, 490), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(440, 490), new Vector2f(390, 500), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(390, 500), new Vector2f(185, 500), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(185, 500), new Vector2f(170, 430), Color.Magenta));

            // Walls on x 645 with a gap between y 125 and 225, then a turn along y 375 to x 789
            // and down x 789 to y 510.
            boundries.Add(new Boundry(new Vector2f(645, 0), new Vector2f(645, 125), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(645, 225), new Vector2f(645, 375), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(645, 375), new Vector2f(789, 375), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(789, 375), new Vector2f(789, 510), Color.Magenta));

            // Continues from (789, 515) across to x 825 and back up to y 375, forming the second
            // side of the narrow rectangle.
            boundries.Add(new Boundry(new Vector2f(789, 515), new Vector2f(825, 515), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(825, 515), new Vector2f(825, 375), Color.Magenta));

            // Four segments forming a closed rectangle spanning x 963–1010 and y 375–520.
            boundries.Add(new Boundry(new Vector2f(963, 375), new Vector2f(963, 520), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(963, 520), new Vector2f(1010, 520), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1010, 520), new Vector2f(1010, 375), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1010, 375), new Vector2f(963, 375), Color.Magenta));

            // Runs from (1010, 375) along y 375 to x 1180, then up to y 155. The separate segment
            // below covers x 1180 from y 62 to 0, so y 62–155 stays open.
            boundries.Add(new Boundry(new Vector2f(1010, 375), new Vector2f(1180, 375), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1180, 375), new Vector2f(1180, 155), Color.Magenta));

            boundries.Add(new Boundry(new Vector2f(1180, 62), new Vector2f(1180f, 0), Color.Magenta));

            // A five-segment chain that starts and ends on y 1080 at two different x values, 860
            // and 930, so it is not closed.
            boundries.Add(new Boundry(new Vector2f(860, 1080), new Vector2f(900, 900), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(900, 900), new Vector2f(915, 860), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(915, 860), new Vector2f(935, 870), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(935, 870), new Vector2f(960, 950), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(960, 950), new Vector2f(930, 1080), Color.Magenta));

            // A closed five-segment outline spanning roughly x 1023–1170 and y 720–805.
            boundries.Add(new Boundry(new Vector2f(1023, 775), new Vector2f(1160, 720), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1160, 720), new Vector2f(1170, 755), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1170, 755), new Vector2f(1050, 805), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1050, 805), new Vector2f(1030, 795), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1030, 795), new Vector2f(1023, 775), Color.Magenta));

            // A closed ten-segment outline that starts and ends at (1280, 750).
            boundries.Add(new Boundry(new Vector2f(1280, 750), new Vector2f(1290, 730), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1290, 730), new Vector2f(1420, 770), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1420, 770), new Vector2f(1470, 860), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1470, 860), new Vector2f(1485, 980), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1485, 980), new Vector2f(1460, 990), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1460, 990), new Vector2f(1450, 980), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1450, 980), new Vector2f(1430, 880), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1430, 880), new Vector2f(1380, 790), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1380, 790), new Vector2f(1280, 770), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1280, 770), new Vector2f(1280, 750), Color.Magenta));

            // Two chains both start at (1555, 500). This three-segment one runs along the top to
            // (1920, 430), and the next five-segment one runs along the bottom to (1920, 490).
            boundries.Add(new Boundry(new Vector2f(1555, 500), new Vector2f(1565, 460), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1565, 460), new Vector2f(1765, 480), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1765, 480), new Vector2f(1920, 430), Color.Magenta));

            boundries.Add(new Boundry(new Vector2f(1555, 500), new Vector2f(1575, 510), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1575, 510), new Vector2f(1650, 530), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1650, 530), new Vector2f(1750, 535), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1750, 535), new Vector2f(1800, 530), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1800, 530), new Vector2f(1920, 490), Color.Magenta));

            // Each tank contributes its own tankBoundries segments, so this loop must run after
            // tanksEnemies is filled. With one tank here, boundriesSpecial holds only tank1's
            // segments.
            foreach (Tank tank in tanksEnemies)
            {
                boundriesSpecial.AddRange(tank.tankBoundries);
            }


            // boundriesAll is a combined list built last: the 50 static segments first, then the
            // tank segments. It holds the same Boundry objects as its sources, but only membership
            // is copied, so segments added to either source list later are not included.
            boundriesAll.AddRange(boundries);
            boundriesAll.AddRange(boundriesSpecial);
        }
    }
}
