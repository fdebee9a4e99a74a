/*
 * Builds the second level by filling collections inherited from Level with four map layers, a med
 * pack, the player, five allies, nine enemies, a HUD, an end area, AABB shapes and line
 * boundaries. Everything happens in one Load override, and the order of steps matters. The player
 * must exist before it is added to soldierAllies and handed to the Hud. Both soldier lists must be
 * filled before soldierAll copies them, and boundriesAll is assembled last from boundries and
 * boundriesSpecial. Every position is a hand-placed Vector2f, so moving anything means editing the
 * matching numbers here.
 */
using GameObjects;
using SFML.System;
using System.Collections.Generic;

namespace GameStates
{
    /// <summary>
    /// Level subclass that adds only a Load override; the collections and fields it writes, such as
    /// maps, aabbs, player and boundriesAll, all come from Level.
    /// </summary>
    class Level_2 : Level
    {
        /// <summary>
        /// Each step uses Add or AddRange, so entries are appended to whatever the inherited
        /// collections already hold. The maps[1] to maps[3] lookups below assume maps was empty
        /// before this call; with earlier entries they would pick different layers.
        /// </summary>
        public override void Load()
        {
            // Maps
            maps.Add(new GameObjects.Map("map2_layer1", GameState.screenCenter));
            maps.Add(new GameObjects.Map("map2_layer2", GameState.screenCenter));
            maps.Add(new GameObjects.Map("map2_layer3", GameState.screenCenter));
            maps.Add(new GameObjects.Map("map2_layer4", GameState.screenCenter));

            // Layers 2 to 4 (indices 1 to 3) go into bulletBlock, and the first layer at index 0
            // is left out. Reordering the maps.Add calls above would change which layers land
            // here.
            bulletBlock.Add(maps[1]);
            bulletBlock.Add(maps[2]);
            bulletBlock.Add(maps[3]);

            // Med packs
            medPacks.Add(new Medpack(new Vector2f(200, 880)));

            // Soldiers
            player = new GameObjects.PlayerSoldier(125, "german_stormtrooper_mp18", soldierCollisionRadius, new Vector2f(125, 200), -160);
            // Must follow the constructor because it is called on the new player object.
            player.GiveGrenade(75, 4, "german_at_grenade"); // at grenade

            // The trailing numbers give each ally's position in soldierAllies and
            // soldierAlliesOnly, because both lists add them in the same ally1 to ally5 order. The
            // last constructor argument is a facing angle and ranges from -179 to 160 here.
            GameObjects.SoldierAlly ally1 = new GameObjects.SoldierAlly(125, "german_stormtrooper_mp18", soldierCollisionRadius, new Vector2f(40, 180), -100), // 0
                                    ally2 = new GameObjects.SoldierAlly(100, "german_infantry_gewehr98", soldierCollisionRadius, new Vector2f(125, 400), -179), // 1
                                    ally3 = new GameObjects.SoldierAlly(100, "german_infantry_gewehr98", soldierCollisionRadius, new Vector2f(200, 700), -179), // 2
                                    ally4 = new GameObjects.SoldierAlly(125, "german_stormtrooper_gewehr98", soldierCollisionRadius, new Vector2f(180, 800), 80), // 3
                                    ally5 = new GameObjects.SoldierAlly(100, "german_infantry_gewehr98", soldierCollisionRadius, new Vector2f(220, 1000), 160); // 4

            // soldierAllies gets the five allies first and the player last, so the player sits at
            // index 5 after the allies at 0 to 4.
            soldierAllies.Add(ally1);
            soldierAllies.Add(ally2);
            soldierAllies.Add(ally3);
            soldierAllies.Add(ally4);
            soldierAllies.Add(ally5);
            soldierAllies.Add(player);

            // soldierAlliesOnly holds the same five ally objects but not the player, giving code a
            // list of allies that excludes the player.
            soldierAlliesOnly.Add(ally1);
            soldierAlliesOnly.Add(ally2);
            soldierAlliesOnly.Add(ally3);
            soldierAlliesOnly.Add(ally4);
            soldierAlliesOnly.Add(ally5);

            // Enemies
            soldierEnemies.Add(new GameObjects.SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(1225, 250), -10));
            soldierEnemies.Add(new GameObjects.SoldierEnemy(100, "french_infantry_chauchat", soldierCollisionRadius, new Vector2f(1250, 50), -80));
            soldierEnemies.Add(new GameObjects.SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(1150, 350), -10));
            soldierEnemies.Add(new GameObjects.SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(1275, 450), 80));
            soldierEnemies.Add(new GameObjects.SoldierEnemy(100, "french_infantry_chauchat", soldierCollisionRadius, new Vector2f(1250, 620), 0));
            soldierEnemies.Add(new GameObjects.SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(1330, 720), -80));
            soldierEnemies.Add(new GameObjects.SoldierEnemy(100, "french_infantry_chauchat", soldierCollisionRadius, new Vector2f(1250, 920), 0));
            soldierEnemies.Add(new GameObjects.SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(1150, 1020), 0));
            soldierEnemies.Add(new GameObjects.SoldierEnemy(100, "french_infantry_lebel86", soldierCollisionRadius, new Vector2f(1360, 1030), 70));

            // AddRange copies the references present at this moment, so soldierAll ends with 15
            // entries: allies at 0 to 4, the player at 5, then enemies at 6 to 14. Soldiers added
            // to soldierAllies or soldierEnemies after these two calls do not show up here.
            soldierAll.AddRange(soldierAllies);
            soldierAll.AddRange(soldierEnemies);

            // Initialize After soldiers
            playerHud = new Hud(new Vector2f(10, 10), player);
            // playerHud is kept in its own field and also added to huds. The Hud above takes the
            // player reference, which is why it comes after the soldier setup.
            huds.Add(playerHud);

            // The end area sits at x 1870, to the right of every soldier, since all soldiers are
            // placed at x 1360 or less.
            endArea = new EndArea(new Vector2f(1870, 450));

            // Place AABBs
            aabbs.Add(new RayCast.AABB(310, 250, new Vector2f(390, 235), SFML.Graphics.Color.Green)); // 0
            aabbs.Add(new RayCast.AABB(20, 175, new Vector2f(225, 235), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(20, 100, new Vector2f(210, 210), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(275, 50, new Vector2f(400, 100), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(225, 60, new Vector2f(400, 40), SFML.Graphics.Color.Green));

            // Five boxes placed around x 425 to 475 and y 360 to 425, inside the area bounded by
            // the first boundary loop below.
            aabbs.Add(new RayCast.AABB(300, 40, new Vector2f(425, 360), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(225, 50, new Vector2f(450, 385), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(225, 40, new Vector2f(425, 385), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(175, 40, new Vector2f(450, 400), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(100, 20, new Vector2f(475, 425), SFML.Graphics.Color.Green));

            // Single box at (550, 285), also within the x 190 to 590 span of the first boundary
            // loop.
            aabbs.Add(new RayCast.AABB(10, 100, new Vector2f(550, 285), SFML.Graphics.Color.Green));

            // Three narrow boxes stepping from x 560 to 580 near y 330, close to the segment from
            // (590, 320) to (590, 360) in the first boundary loop.
            aabbs.Add(new RayCast.AABB(10, 110, new Vector2f(560, 330), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(10, 80, new Vector2f(570, 330), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(15, 80, new Vector2f(580, 335), SFML.Graphics.Color.Green));

            // Fifteen boxes whose positions run from (270, 860) to (400, 780). They fall inside
            // the x 246 to 430, y 705 to 965 span of the second boundary loop.
            aabbs.Add(new RayCast.AABB(30, 90, new Vector2f(270, 860), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(30, 90, new Vector2f(280, 830), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(30, 90, new Vector2f(290, 800), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(30, 90, new Vector2f(300, 775), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(110, 80, new Vector2f(360, 750), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(30, 90, new Vector2f(270, 890), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(60, 25, new Vector2f(300, 935), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(25, 50, new Vector2f(330, 915), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(25, 50, new Vector2f(340, 900), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(25, 50, new Vector2f(350, 885), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(25, 50, new Vector2f(360, 870), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(50, 50, new Vector2f(370, 855), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(50, 50, new Vector2f(380, 835), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 70, new Vector2f(390, 800), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 70, new Vector2f(400, 780), SFML.Graphics.Color.Green));

            // Fifteen boxes between x 1185 and 1275 spread from y 70 to 1055. They sit near the
            // four right-hand boundary groups and the enemy column, in four runs that follow those
            // groups' y ranges.
            aabbs.Add(new RayCast.AABB(55, 55, new Vector2f(1185, 70), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 55, new Vector2f(1190, 125), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 60, new Vector2f(1190, 155), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 60, new Vector2f(1200, 395), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 90, new Vector2f(1200, 465), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 50, new Vector2f(1230, 690), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 50, new Vector2f(1235, 710), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 50, new Vector2f(1240, 730), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 50, new Vector2f(1245, 750), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 50, new Vector2f(1250, 770), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(55, 50, new Vector2f(1255, 780), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(50, 50, new Vector2f(1275, 995), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(50, 50, new Vector2f(1270, 1015), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(50, 50, new Vector2f(1265, 1035), SFML.Graphics.Color.Green));
            aabbs.Add(new RayCast.AABB(50, 50, new Vector2f(1255, 1055), SFML.Graphics.Color.Green));

            // Last box, index 44, at (1820, 325), the only shape placed near the end area.
            aabbs.Add(new RayCast.AABB(140, 100, new Vector2f(1820, 325), SFML.Graphics.Color.Green));

            // Boundries
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(190, 190), new SFML.System.Vector2f(300, 50), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(300, 50), new SFML.System.Vector2f(520, 50), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(520, 50), new SFML.System.Vector2f(555, 250), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(555, 250), new SFML.System.Vector2f(590, 320), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(590, 320), new SFML.System.Vector2f(590, 360), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(590, 360), new SFML.System.Vector2f(490, 435), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(490, 435), new SFML.System.Vector2f(440, 435), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(440, 435), new SFML.System.Vector2f(235, 350), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(235, 350), new SFML.System.Vector2f(190, 190), SFML.Graphics.Color.Magenta));

            // Ten segments that start and end at (246, 858), forming a closed loop that spans x
            // 246 to 430 and y 705 to 965.
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(246, 858), new SFML.System.Vector2f(290, 730), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(290, 730), new SFML.System.Vector2f(340, 710), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(340, 710), new SFML.System.Vector2f(380, 705), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(380, 705), new SFML.System.Vector2f(410, 710), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(410, 710), new SFML.System.Vector2f(430, 740), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(430, 740), new SFML.System.Vector2f(430, 790), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(430, 790), new SFML.System.Vector2f(390, 880), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(390, 880), new SFML.System.Vector2f(300, 965), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(300, 965), new SFML.System.Vector2f(265, 950), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(265, 950), new SFML.System.Vector2f(246, 858), SFML.Graphics.Color.Magenta));

            // Nine segments closed at (1160, 50), spanning x 1160 to 1215 and y 35 to 188.
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1160, 50), new SFML.System.Vector2f(1190, 35), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1190, 35), new SFML.System.Vector2f(1210, 50), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1210, 50), new SFML.System.Vector2f(1215, 100), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1215, 100), new SFML.System.Vector2f(1215, 160), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1215, 160), new SFML.System.Vector2f(1210, 188), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1210, 188), new SFML.System.Vector2f(1190, 188), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1190, 188), new SFML.System.Vector2f(1170, 184), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1170, 184), new SFML.System.Vector2f(1165, 180), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1165, 180), new SFML.System.Vector2f(1160, 50), SFML.Graphics.Color.Magenta));

            // Seven segments closed at (1175, 375), spanning x 1175 to 1227 and y 360 to 510.
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1175, 375), new SFML.System.Vector2f(1190, 360), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1190, 360), new SFML.System.Vector2f(1210, 360), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1210, 360), new SFML.System.Vector2f(1220, 365), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1220, 365), new SFML.System.Vector2f(1227, 375), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1227, 375), new SFML.System.Vector2f(1225, 510), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1225, 510), new SFML.System.Vector2f(1175, 510), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1175, 510), new SFML.System.Vector2f(1175, 375), SFML.Graphics.Color.Magenta));

            // Five segments closed at (1200, 680), spanning x 1200 to 1285 and y 660 to 810.
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1200, 680), new SFML.System.Vector2f(1220, 660), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1220, 660), new SFML.System.Vector2f(1245, 660), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1245, 660), new SFML.System.Vector2f(1285, 790), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1285, 790), new SFML.System.Vector2f(1240, 810), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1240, 810), new SFML.System.Vector2f(1200, 680), SFML.Graphics.Color.Magenta));

            // Six segments running from (1220, 1080) to (1275, 1080). Unlike the groups above,
            // this chain does not return to its start point; both ends sit at y 1080.
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1220, 1080), new SFML.System.Vector2f(1250, 985), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1250, 985), new SFML.System.Vector2f(1257, 975), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1257, 975), new SFML.System.Vector2f(1281, 966), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1281, 966), new SFML.System.Vector2f(1301, 977), SFML.Graphics.Color.Red));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1301, 977), new SFML.System.Vector2f(1308, 990), SFML.Graphics.Color.Magenta));
            boundries.Add(new RayCast.Boundry(new SFML.System.Vector2f(1308, 990), new SFML.System.Vector2f(1275, 1080), SFML.Graphics.Color.Magenta));

            // This Load adds nothing to tanksEnemies, so the loop only covers tanks already in
            // that list. With no tanks, boundriesSpecial gains nothing here.
            foreach (var tank in tanksEnemies)
            {
                boundriesSpecial.AddRange(tank.tankBoundries);
            }

            // Built last so it includes the tank boundaries gathered above, with the static
            // boundries first and boundriesSpecial after them. Like soldierAll, it copies the
            // references present at this point.
            boundriesAll.AddRange(boundries);
            boundriesAll.AddRange(boundriesSpecial);
        }
    }
}
