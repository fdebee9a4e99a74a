/*
 * Runs an enemy tank each frame. After the base update it creates its ray projector once, then
 * moves it to the turret, aims it at the soldiers and casts it against the boundaries. While
 * alive, a soldier seen by the projector for 30 frames makes the turret turn toward it and fire
 * once the turn is done; with nobody seen, the fire counter is primed. Shells and explosions are
 * then advanced whether or not the tank is dead.
 */
using WeaponTypes;
using Game_Utils;
using SyriLio.SFML.SimpleCollision;
using SFML.Graphics;
using RayCast;
using SFML.System;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameObjects
{
    internal class TankEnemy : Tank
    {
        /// <summary>
        /// Sighted-frame counter; turning and firing start once it reaches 30.
        /// </summary>
        private int detectTime = 0;
        /// <summary>
        /// Makes CreateRays run only on the first Update, before RayProjector is used below.
        /// </summary>
        private bool rays = false;
        public TankEnemy(float hitPoints, string chassisTexture, string turretTexture, float radius, Vector2f pos, float rotation) : 
            base(hitPoints, chassisTexture, turretTexture,  radius, pos, rotation)
        {
        }

        public void Update(float deltaTime, List<Soldier> soldiers, List<Tank> tanks, List<Boundry> boundries, List<Map> bulletBlock, float rotationSpeed)
        {
            base.Update(deltaTime);
            if (!rays)
            {
                CreateRays(soldiers);
                rays = true;
            }

            // The projector is refreshed before the FindNearestSoldier calls below, which test it.
            RayProjector.Set(tankTurretSprite.Position);
            RayProjector.LookAt(soldiers);
            RayProjector.Cast(boundries);

            if (!isDead)
            {
                // FindNearestSoldier returns null when no live soldier is hit, so this check
                // guards the branch that uses its result.
                if(FindNearestSoldier(soldiers) != null)
                {
                    if (RayProjector.CastHit(FindNearestSoldier(soldiers)))
                    {
                        detectTime++;
                        if (detectTime >= 30)
                        {
                            // Uses the older turret rotation, with its 1-degree tolerance.
                            RotateTurretTowardsTargetOld(deltaTime, FindNearestSoldier(soldiers).sprite.Position, rotationSpeed);
                            if (rotationDone)
                            {
                                Shoot(deltaTime, FindNearestSoldier(soldiers));
                            }
                        }
                    }
                }
                else
                {
                    // With no soldier seen, the counter climbs no higher than bulletCounterMax -
                    // 50. For example, with a max of 200 it stops at 150, so Shoot needs 50 more
                    // counts after a target appears.
                    if (bulletCounterAI < bulletCounterMax - 50) { bulletCounterAI++; }
                }
                Reload();
            }
            for (int i = 0; i < shells.Count(); i++)
            {
                // Each shell moves by its velocity times deltaTime before the detonation checks.
                shells[i].sprite.Position += shells[i].currVelocity * deltaTime;
                Vector2f distance = target - shells[i].sprite.Position;
                // Detonates within 25 pixels of the stored target.
                if (Utils.Magnitude(distance) <= 25)
                {
                    // Every detonation spawns an Explosion with the tank's damage and expScale;
                    // the shell itself applies no damage here.
                    explosions.Add(new Explosion(shells[i].sprite.Position, damage, expScale));
                    // Stepping i back keeps the shell that moves into slot i in this frame.
                    shells.Remove(shells[i]);
                    i--;
                    continue;
                }
                // Leaving the area from 0 to Game.WIDTH and 0 to Game.HEIGHT also detonates the
                // shell.
                if (shells[i].sprite.Position.X < 0 || shells[i].sprite.Position.X > Game_Data.Game.WIDTH || shells[i].sprite.Position.Y < 0|| shells[i].sprite.Position.Y > Game_Data.Game.HEIGHT)
                {
                    explosions.Add(new Explosion(shells[i].sprite.Position, damage, expScale));
                    shells.Remove(shells[i]);
                    i--;
                    continue;
                }
                bool blockFound = false;
                for (int j = 0; j < bulletBlock.Count(); j++)
                { 
                    // Pixel-perfect test against each block sprite; the first hit ends the block
                    // search.
                    if (CollisionTester.PixelPerfectTest(shells[i].sprite, bulletBlock[j].sprite))
                    {
                        explosions.Add(new Explosion(shells[i].sprite.Position, damage, expScale));
                        shells.Remove(shells[i]);
                        i--;
                        blockFound = true;
                        break;
                    }
                }
                // A shell already removed by a block hit must not be tested against soldiers,
                // because shells[i] would then be another shell.
                if (!blockFound)
                {
                    for (int j = 0; j < soldiers.Count(); j++)
                    {
                        // Only live soldiers detonate a shell.
                        if (CollisionTester.PixelPerfectTest(shells[i].sprite, soldiers[j].soldierCircle) && !soldiers[j].isDead)
                        {
                            explosions.Add(new Explosion(shells[i].sprite.Position, damage, expScale));
                            shells.Remove(shells[i]);
                            i--;
                            break;
                        }
                    }
                }
                
            }

            // Each explosion counts its own frames and is removed after expCounterMax of them.
            for (int i = 0; i < explosions.Count(); i++)
            {
                // Explode receives the soldiers and tanks lists on every frame the explosion
                // lives.
                explosions[i].Explode(deltaTime, soldiers, tanks);
                explosions[i].expCounter++;
                if (explosions[i].expCounter >= explosions[i].expCounterMax)
                {
                    explosions.Remove(explosions[i]);
                    i--;
                }
            }
        }

        public override void Draw(RenderWindow window)
        {
            base.Draw(window);
        }
    }
}
