/*
 * Runs one playable level: it holds every list of maps, soldiers, tanks, pickups, collision shapes
 * and popup windows, advances them each frame and draws them back to front. A subclass fills the
 * lists in Load. Update then lets the player and each side's units act against the opposing lists,
 * pushes overlapping soldiers apart, and opens a death or completion window at most once. The
 * window buttons call Restart, which empties every list, and then either call Load again or switch
 * to the main menu through LevelManager. Restart must run before Load, since Load only appends.
 */
using System;
using System.Linq;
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
    internal class Level : GameState
    {
        /// <summary>
        /// Set to true only by the completion window's button, just before the level is torn down.
        /// </summary>
        protected bool complete = false;
        protected PlayerSoldier player;
        protected Hud playerHud;

        protected EndArea endArea;
        
        protected List<Hud> huds = new List<Hud>();
        protected List<Map> maps = new List<Map>();

        /// <summary>
        /// A subset of the entries in maps that is handed to the player, soldier and tank updates;
        /// it is drawn only as part of maps.
        /// </summary>
        protected List<Map> bulletBlock = new List<Map>();
        
        protected List<Medpack> medPacks = new List<Medpack>();

        protected List<Ammopack> ammoPacks = new List<Ammopack>();
        
        protected List<Soldier> soldierEnemies = new List<Soldier>();
        
        protected List<Tank> tanksEnemies = new List<Tank>();
        protected List<Tank> tanksAllies = new List<Tank>();

        /// <summary>
        /// soldierAllies also holds the player, so enemies can target it. soldierAlliesOnly
        /// excludes the player and drives the ally AI updates. soldierAll holds both sides for AABB
        /// collision and blood drawing, and contains only what the two lists held when it was
        /// filled.
        /// </summary>
        protected List<Soldier> soldierAllies = new List<Soldier>();
        protected List<SoldierAlly> soldierAlliesOnly = new List<SoldierAlly>();
        protected List<Soldier> soldierAll = new List<Soldier>();
        
        /// <summary>
        /// boundries holds the fixed level segments and boundriesSpecial holds segments taken from
        /// tanks. Soldiers receive boundriesAll, which combines both, while tanks receive boundries
        /// alone.
        /// </summary>
        protected List<Boundry> boundries = new List<Boundry>();
        protected List<Boundry> boundriesSpecial = new List<Boundry>();
        protected List<Boundry> boundriesAll = new List<Boundry>();
        /// <summary>
        /// Rectangles that push living soldiers out during Update; Draw does not render them.
        /// </summary>
        protected List<AABB> aabbs = new List<AABB>();

        protected List<WindowComplete> windowsComplete = new List<WindowComplete>();
        protected List<WindowDead> windowsDead = new List<WindowDead>();
        
        /// <summary>
        /// A shared radius that the level subclasses give to each soldier's collision circle;
        /// soldierRotspeed is passed as the last argument of every soldier AI update.
        /// </summary>
        public static float soldierCollisionRadius = 33f;
        public static float soldierRotspeed = 140f;

        /// <summary>
        /// Turns off the buttons of any open popups, then replaces every list with a new empty one.
        /// player, playerHud, endArea and complete are left as they are, so the next Load must
        /// reassign them.
        /// </summary>
        protected void Restart()
        {
            foreach (var win in windowsDead)
            {
                win.buttonYes.active = false;
                win.buttonNo.active = false;
            }
            foreach (var win in windowsComplete)
            {
                win.button.active = false;
            }
            
            maps = new List<Map>();
            bulletBlock = new List<Map>();
            medPacks = new List<Medpack>();
            ammoPacks = new List<Ammopack>();
            soldierEnemies = new List<Soldier>();
            soldierAllies = new List<Soldier>();
            soldierAlliesOnly = new List<SoldierAlly>();
            soldierAll = new List<Soldier>();
            tanksEnemies = new List<Tank>();
            tanksAllies = new List<Tank>();
            huds = new List<Hud>();
            boundries = new List<Boundry>();
            boundriesSpecial = new List<Boundry>();
            boundriesAll = new List<Boundry>();
            aabbs = new List<AABB>();
            windowsDead = new List<WindowDead>();
            windowsComplete = new List<WindowComplete>();
        }
        public override void Update(float deltaTime)
        {

            // The handlers are reassigned every frame, on the first window only. That is enough,
            // because Update adds at most one death window and at most one completion window.
            if (windowsDead.Count() > 0)
            {
                windowsDead[0].buttonYes.onClick = delegate {
                    Restart();
                    // Restart has to come before Load: Load only appends, so without it every
                    // layer, shape and soldier would be doubled.
                    Load(); 
                };
                windowsDead[0].buttonNo.onClick = delegate {
                    Restart();
                    LevelManager.Instance.currentGameState = GameStateEnum.MainMenu;
                    LevelManager.Instance.stateChange = true;
                };
            }

            // Completion sets complete, tears down the lists and goes to the main menu; unlike the
            // death window's Yes button, it does not reload the level.
            if (windowsComplete.Count() > 0)
            {
                windowsComplete[0].button.onClick = delegate
                {
                    complete = true;
                    Restart();
                    LevelManager.Instance.currentGameState = GameStateEnum.MainMenu;
                    LevelManager.Instance.stateChange = true;
                };
            }

            // The player acts first, against enemy soldiers and tanks and the AI allies, and also
            // receives the bulletBlock, medpack and ammopack lists.
            player.UpdatePlayer(deltaTime, windowState, soldierEnemies, tanksEnemies, soldierAlliesOnly,bulletBlock, medPacks, ammoPacks);
            playerHud.Update(player);


            endArea.Update();

            foreach (var soldiers in soldierAlliesOnly)
            {
                soldiers.Update(deltaTime, soldierEnemies, tanksEnemies, boundriesAll, bulletBlock, soldierRotspeed);
            }
            
            foreach (SoldierEnemy soldiers in soldierEnemies)
            {
                // Enemies target soldierAllies, which includes the player, and the allied tanks,
                // while allies above target only the enemy lists.
                soldiers.Update(deltaTime, soldierAllies, tanksAllies, boundriesAll, bulletBlock, soldierRotspeed);
            }
            
            foreach (TankEnemy tanks in tanksEnemies)
            {
                // Tanks get only the fixed boundries, not boundriesAll, and a fixed value of 50 in
                // place of soldierRotspeed.
                tanks.Update(deltaTime, soldierAllies, tanksAllies, boundries, bulletBlock, 50f);
            }
            
            foreach (TankEnemy tanks in tanksAllies)
            {
                tanks.Update(deltaTime, soldierEnemies, tanksEnemies, boundries, bulletBlock, 50f);
            }
            
            // Popups are updated after the units, and the units keep acting while a popup is open.
            foreach (var win in windowsDead)
            {
                win.Update();
            }

            foreach (var win in windowsComplete)
            {
                win.Update();
            }

            

            // Collision resolution runs after every unit has moved this frame. In this pass only
            // the player is displaced, never the enemy it overlaps.
            foreach (SoldierEnemy soldiers in soldierEnemies)
            {
                if (CollisionTester.CircleShapeTest(player.collisionSoldier, soldiers.collisionSoldier) && !player.isDead && !soldiers.isDead)
                {
                    Vector2f distance = CollisionTester.CircleShapeResolve(player.collisionSoldier, soldiers.collisionSoldier);
                    player.SetPosition(player.sprite.Position + distance);
                }
            }

            foreach (SoldierAlly soldiers in soldierAllies)
            {
                if (CollisionTester.CircleShapeTest(player.collisionSoldier, soldiers.collisionSoldier) && !player.isDead && !soldiers.isDead)
                {
                    Vector2f distance = CollisionTester.CircleShapeResolve(player.collisionSoldier, soldiers.collisionSoldier);
                    player.SetPosition(player.sprite.Position + distance);
                }
            }

            // Each living soldier of either side is pushed out of every AABB it overlaps, one box
            // at a time, so a soldier touching two boxes moves twice in the same frame.
            foreach (var soldiers in soldierAll)
            {
                foreach (var aabb in aabbs)
                {
                    if (CollisionTester.Circle_AABB_CollisionTest(soldiers.collisionSoldier, aabb.rect) && !soldiers.isDead)
                    {
                        Vector2f distance = CollisionTester.Circle_AABB_CollisionResolve(soldiers.collisionSoldier,
                            aabb.rect);
                        soldiers.SetPosition(soldiers.sprite.Position += distance);
                    }
                }
            }
            
            // The nested loop visits each pair twice, once in each order, and moves only the outer
            // soldier each time, so each member of an overlapping pair gets its own push.
            foreach (var soldiers in soldierEnemies)
            {
                foreach (var soldiersOther in soldierEnemies)
                {
                    if (CollisionTester.CircleShapeTest(soldiers.collisionSoldier, soldiersOther.collisionSoldier) && !soldiersOther.isDead && !soldiers.isDead)
                    {
                        Vector2f distance = CollisionTester.CircleShapeResolve(soldiers.collisionSoldier, soldiersOther.collisionSoldier);
                        soldiers.SetPosition(soldiers.sprite.Position + distance);
                    }
                }
            }
            
            foreach (Soldier soldiers in soldierAlliesOnly)
            {
                foreach (Soldier soldiersOther in soldierAlliesOnly)
                {
                    if (CollisionTester.CircleShapeTest(soldiers.collisionSoldier, soldiersOther.collisionSoldier) && !soldiersOther.isDead && !soldiers.isDead)
                    {
                        Vector2f distance = CollisionTester.CircleShapeResolve(soldiers.collisionSoldier, soldiersOther.collisionSoldier);
                        soldiers.SetPosition(soldiers.sprite.Position + distance);
                    }
                }
            }

            // The Count check makes the death window appear once. Its button handlers are attached
            // at the top of the next Update, and Restart clears the list so a later run can add a
            // new one.
            if (player.isDead && windowsDead.Count() == 0)
            {
                windowsDead.Add(new WindowDead(windowState, screenCenter));
            }

            // Only a living player completes the level by standing in the exit area.
            if (CollisionTester.Circle_AABB_CollisionTest(player.collisionSoldier, endArea.box) && !player.isDead &&
                windowsComplete.Count() == 0)
            {
                windowsComplete.Add(new WindowComplete(windowState, screenCenter));
            }

        }

        /// <summary>
        /// SFML paints later draws over earlier ones, so the order sets the layering: map layers,
        /// blood marks, exit area, packs, units, player, cursor circle, HUD, and finally the popups
        /// on top.
        /// </summary>
        public override void Draw()
        {
            foreach (var map in maps)
            {
                map.Draw(windowState);
            }

            foreach (var bulletMarks in soldierAll)
            {
                foreach (var mark in bulletMarks.bloodSplatter)
                {
                    windowState.Draw(mark);
                }
            }

            endArea.Draw(windowState);
            
            foreach (var packs in medPacks)
            {
                packs.Draw(windowState);
            }
            
            foreach (var packs in ammoPacks)
            {
                packs.Draw(windowState);
            }
            
            foreach (SoldierEnemy soldiers in soldierEnemies)
            {
                soldiers.Draw(windowState); 
            }
            
            foreach (SoldierAlly soldiers in soldierAllies)
            {
                soldiers.Draw(windowState); 
            }
            
            foreach (TankEnemy tanks in tanksEnemies)
            {
                tanks.Draw(windowState);
            }

            foreach (TankEnemy tanks in tanksAllies)
            {
                tanks.Draw(windowState);
            }

            player.Draw(windowState);
            
            // Draws a red and transparent circle, with 20 passed as its size, at the mouse
            // position in window coordinates, after the units so it stays visible over them.
            Utils.DrawCircle(windowState, (Vector2f)Mouse.GetPosition(windowState), 20,  Color.Transparent, Color.Red);

            foreach (var hud in huds)
            {
                hud.Draw(windowState);
            }



            foreach (var win in windowsDead)
            {
                win.Draw(windowState);
            }            

            foreach (var win in windowsComplete)
            {
                win.Draw(windowState);
            }
        }
    }
}
