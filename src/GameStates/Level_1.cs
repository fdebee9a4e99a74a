/*
 * Fills the lists inherited from Level with the first stage's content: six map layers, one
 * medpack, the player, four enemy soldiers, the exit area, the soldier collision rectangles and
 * the boundary segments. Load only appends to those lists and reassigns player, playerHud and
 * endArea, so Level calls Restart before calling it again. Order inside Load matters where one
 * list is copied from another: soldierAll and boundriesAll are filled only after their sources are
 * complete. No tanks, AI allies or ammopacks are created, so those loops in Level run over empty
 * lists.
 */
using SyriLio.SFML.SimpleCollision;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System.Collections.Generic;
using Levels;
using GameObjects;
using Game_Utils;
using RayCast;


namespace GameStates
{
    internal class Level_1 : Level
    {
        public override void Load()
        {
            // Layers are added in a fixed order, because Draw paints maps first to last and
            // bulletBlock below picks two of them by index.
            maps.Add(new Map("map1_layer1", screenCenter));
            
            maps.Add(new Map("map1_layer2", screenCenter));

            maps.Add(new Map("map1_layer3", screenCenter));
            
            maps.Add(new Map("map1_layer4", screenCenter));
            
            maps.Add(new Map("map1_layer5", screenCenter));
            
            maps.Add(new Map("map1_layer6", screenCenter));

            // Indices 2 and 3 are map1_layer3 and map1_layer4. Inserting or reordering a layer
            // above would change which layers go into bulletBlock.
            bulletBlock.Add(maps[2]);
            bulletBlock.Add(maps[3]);

            medPacks.Add(new Medpack(new Vector2f(50f, 380f)));
            
            // The player is built with 125 as its first argument, against 100 for each enemy, and
            // starts at (500, 700).
            player = new PlayerSoldier(125, "german_stormtrooper_gewehr98", soldierCollisionRadius, new Vector2f(500, 700), 160);
            
            // Adding the player to soldierAllies makes it a target for the enemy soldiers and puts
            // it into soldierAll below, for AABB collision and blood drawing.
            soldierAllies.Add(player);
            
            // All enemies share the static soldierCollisionRadius; the last argument differs per
            // soldier, ranging from -175 to 80.
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(230f,100), 80));
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(1125,250), -175));
            soldierEnemies.Add(new SoldierEnemy(100, "british_infantry_lee_enfield", soldierCollisionRadius, new Vector2f(1275,275), 5));
            soldierEnemies.Add(new SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(1650,100), -70));
            
            // These AddRange calls copy the current contents. A soldier added to soldierAllies or
            // soldierEnemies after this point would miss the AABB pass and blood drawing in Level.
            soldierAll.AddRange(soldierAllies);
            soldierAll.AddRange(soldierEnemies);

            // playerHud is kept separately so that Update can refresh it from the player, while
            // Draw walks the huds list.
            playerHud = new Hud(new Vector2f(10, 10), player);
            huds.Add(playerHud);
            // Update completes the level when the living player's circle overlaps this area's box.
            endArea = new EndArea(new Vector2f(1870, 50));
            
     // Each call passes two sizes, a position and Green. These rectangles are tested only against
     // soldier circles in Level.Update, while the boundary segments below go to the unit AI and
     // tanks.
     aabbs.Add(new AABB(130, 350, new Vector2f(66f, 176f), Color.Green));
            aabbs.Add(new AABB(100, 200, new Vector2f(105f, 101f), Color.Green));
            aabbs.Add(new AABB(100, 120, new Vector2f(105f, 260f), Color.Green));
            aabbs.Add(new AABB(50, 50, new Vector2f(125f, 310f), Color.Green));
            
            aabbs.Add(new AABB(1225, 130, new Vector2f(925f, 70f), Color.Green));
            aabbs.Add(new AABB(1240, 90, new Vector2f(920f, 150f), Color.Green));
            aabbs.Add(new AABB(740, 130, new Vector2f(667f, 260f), Color.Green));
            aabbs.Add(new AABB(730, 60, new Vector2f(667f, 310f), Color.Green));
            aabbs.Add(new AABB(710, 20, new Vector2f(667f, 345f), Color.Green));
            aabbs.Add(new AABB(400, 20, new Vector2f(667f, 350f), Color.Green));
            aabbs.Add(new AABB(210, 120, new Vector2f(1440f, 250f), Color.Green));
            aabbs.Add(new AABB(200, 20, new Vector2f(1440f, 320f), Color.Green));
            aabbs.Add(new AABB(170, 20, new Vector2f(1440f, 335f), Color.Green));
            aabbs.Add(new AABB(230, 245, new Vector2f(1810f, 235f), Color.Green));
            
            aabbs.Add(new AABB(425, 145, new Vector2f(215f, 575f), Color.Green));
            aabbs.Add(new AABB(100, 20, new Vector2f(120f, 500f), Color.Green));
            aabbs.Add(new AABB(100, 100, new Vector2f(450f, 560f), Color.Green));
            aabbs.Add(new AABB(45, 40, new Vector2f(500f, 600f), Color.Green));
            aabbs.Add(new AABB(90, 60, new Vector2f(655f, 610f), Color.Green));
            aabbs.Add(new AABB(460, 90, new Vector2f(895f, 605f), Color.Green));
            aabbs.Add(new AABB(200, 10, new Vector2f(890f, 555f), Color.Green));
            aabbs.Add(new AABB(415, 80, new Vector2f(925f, 655f), Color.Green));
            aabbs.Add(new AABB(60, 30, new Vector2f(1090f, 565f), Color.Green));
            aabbs.Add(new AABB(60, 30, new Vector2f(1115f, 555f), Color.Green));
            aabbs.Add(new AABB(45, 60, new Vector2f(1120f, 535f), Color.Green));
            aabbs.Add(new AABB(675, 125, new Vector2f(1580f, 575f), Color.Green));
            aabbs.Add(new AABB(690, 40, new Vector2f(1580f, 515f), Color.Green));
            aabbs.Add(new AABB(400, 10, new Vector2f(1580f, 495f), Color.Green));
            aabbs.Add(new AABB(400, 10, new Vector2f(1580f, 495f), Color.Green));
            aabbs.Add(new AABB(400, 50, new Vector2f(1800f, 625f), Color.Green));
            

            // Each segment starts where the previous one ended, so the group forms one connected
            // line. This first line runs from the left edge at y 353 to the top edge at (165, 0).
            boundries.Add(new Boundry(new Vector2f(0, 353), new Vector2f(125, 352), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(125, 352), new Vector2f(135, 347), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(135, 347), new Vector2f(143, 340), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(143, 340), new Vector2f(146, 335), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(146, 335), new Vector2f(165, 0), Color.Magenta));

            // Starts at the top edge at x 310, runs down and along y 355 to 365, rises to y 195
            // between x 1040 and 1340, and returns to the top edge at x 1540.
            boundries.Add(new Boundry(new Vector2f(310, 0), new Vector2f(300, 150), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(300, 150), new Vector2f(302, 315), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(302, 315), new Vector2f(310, 345), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(310, 345), new Vector2f(390, 355), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(390, 355), new Vector2f(650, 365), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(650, 365), new Vector2f(1020, 355), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1020, 355), new Vector2f(1030, 345), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1030, 345), new Vector2f(1040, 195), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1040, 195), new Vector2f(1340, 195), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1340, 195), new Vector2f(1340, 315), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1340, 315), new Vector2f(1350, 330), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1350, 330), new Vector2f(1390, 345), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1390, 345), new Vector2f(1510, 345), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1510, 345), new Vector2f(1530, 325), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1530, 325), new Vector2f(1543, 255), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1543, 255), new Vector2f(1540, 0), Color.Magenta));
            
            // Leaves the right edge at (1920, 120), runs west to x 1700, down to y 350, and back
            // east to the right edge at (1920, 360).
            boundries.Add(new Boundry(new Vector2f(1920, 120), new Vector2f(1740, 110), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1740, 110), new Vector2f(1700, 120), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1700, 120), new Vector2f(1700, 350), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1700, 350), new Vector2f(1920, 360), Color.Magenta));

            // This chain breaks twice. One segment ends at (525, 580) and the next starts at (610,
            // 580); another ends at (1145, 505) and the next starts at (1233, 505).
            boundries.Add(new Boundry(new Vector2f(0, 510), new Vector2f(120, 490), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(120, 490), new Vector2f(250, 510), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(250, 510), new Vector2f(350, 500), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(350, 500), new Vector2f(500, 520), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(500, 520), new Vector2f(490, 570), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(490, 570), new Vector2f(525, 580), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(610, 580), new Vector2f(665, 580), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(665, 580), new Vector2f(665, 565), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(665, 565), new Vector2f(700, 560), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(700, 560), new Vector2f(800, 550), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(800, 550), new Vector2f(950, 550), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(950, 550), new Vector2f(1060, 560), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1060, 560), new Vector2f(1105, 535), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1105, 535), new Vector2f(1105, 515), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1105, 515), new Vector2f(1120, 505), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1120, 505), new Vector2f(1145, 505), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1233, 505), new Vector2f(1360, 505), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1360, 505), new Vector2f(1380, 495), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1380, 495), new Vector2f(1500, 500), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1500, 500), new Vector2f(1600, 495), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1600, 495), new Vector2f(1700, 505), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1700, 505), new Vector2f(1750, 495), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1750, 495), new Vector2f(1920, 505), Color.Magenta));

            // The lower chain reaches those same break points: (525, 580) from (515, 640), (610,
            // 580) from (600, 640), (1145, 505) from (1150, 570), and (1233, 505) from (1235,
            // 555).
            boundries.Add(new Boundry(new Vector2f(0, 560), new Vector2f(20, 660), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(20, 660), new Vector2f(420, 640), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(420, 640), new Vector2f(435, 605), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(435, 605), new Vector2f(515, 640), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(515, 640), new Vector2f(525, 580), Color.Magenta));
            // This segment and the next both start at (600, 640), so the line branches from that
            // point instead of running end to start.
            boundries.Add(new Boundry(new Vector2f(600, 640), new Vector2f(610, 580), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(600, 640), new Vector2f(710, 640), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(710, 640), new Vector2f(715, 710), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(715, 710), new Vector2f(1135, 690), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1135, 690), new Vector2f(1125, 580), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1125, 580), new Vector2f(1150, 570), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1150, 570), new Vector2f(1145, 505), Color.Magenta));
            // The only Red segment; it runs from (1235, 555) back up to (1233, 505), and the next
            // segment starts again at (1235, 555).
            boundries.Add(new Boundry(new Vector2f(1235, 555), new Vector2f(1233, 505), Color.Red));
            boundries.Add(new Boundry(new Vector2f(1235, 555), new Vector2f(1250, 635), Color.Magenta));
            boundries.Add(new Boundry(new Vector2f(1250, 635), new Vector2f(1920, 660), Color.Magenta));

            // tanksEnemies is still empty here, so boundriesSpecial stays empty and boundriesAll
            // ends up holding exactly the segments of boundries. Enemy tanks' tankBoundries reach
            // the soldiers only if those tanks are added before this loop.
            foreach (var tank in tanksEnemies)
            {
                boundriesSpecial.AddRange(tank.tankBoundries);
            }
            
            // boundriesAll goes to the soldier updates, while tanks receive boundries alone, so
            // tank segments collected here affect soldiers but not tanks.
            boundriesAll.AddRange(boundries);
            boundriesAll.AddRange(boundriesSpecial);
          
            
        }
    }
}
