/*
 * Drives an enemy soldier per frame in the same way as the ally: rays are built once and refreshed
 * every frame, then, while alive, it either engages the nearest soldier seen by both projectors of
 * the facing diagonal or walks toward lastKnownPosition. It checks the opposite diagonals to the
 * ally. Instead of waiting for rotationDone, it fires when its rotation is within 3 degrees of the
 * target direction. While engaging a PlayerSoldier after the 30-frame delay, it also records that
 * soldier's position, which later drives the search. It keeps no engaging flag.
 */
using System.Collections.Generic;
using WeaponTypes;
using SyriLio.SFML.SimpleCollision;
using System.Numerics;
using Game_Utils;
using SFML.System;

namespace GameObjects
{
    internal class SoldierEnemy : Soldier
    {
        /// <summary>
        /// Sighted-frame counter; turning and firing start at 30.
        /// </summary>
        private int detectTime = 0;
        /// <summary>
        /// Makes CreateRays run only on the first Update.
        /// </summary>
        private bool rays = false;
        public SoldierEnemy(int hitPoints, string texture, float radius, Vector2f position, float rotation) : base(hitPoints, texture, radius, position, rotation)
        {
        }

        public void Update(float deltaTime, List<Soldier> soldiers, List<Tank> tanks, List<RayCast.Boundry> boundries, List<Map> bulletBlock, float rotationSpeed)
        {
            base.Update(deltaTime);
            if (!rays)
            {
                CreateRays(soldiers);
                rays = true;
            }
            UpdateRays(soldiers, boundries);
            if (!isDead)
            {
                bool searching = true;
                // Uses projectors 1 and 2 when the nearest soldier is strictly left and below, or
                // strictly right and above, since Y grows downward. Other spots, including an
                // equal X or Y, use 3 and 4. This is the opposite diagonal to the ally's choice.
                if ((FindNearestSoldier(soldiers).sprite.Position.X < sprite.Position.X && FindNearestSoldier(soldiers).sprite.Position.Y > sprite.Position.Y) || (FindNearestSoldier(soldiers).sprite.Position.X > sprite.Position.X && FindNearestSoldier(soldiers).sprite.Position.Y < sprite.Position.Y))
                {
                    if (RayProjector1.CastHit(FindNearestSoldier(soldiers)) && RayProjector2.CastHit(FindNearestSoldier(soldiers))) {

                        detectTime++;
                        if (detectTime >= 30)
                        {
                            currentAnimation = AnimationType.Idle;
                            RotateTowardsPosition(deltaTime, FindNearestSoldier(soldiers).sprite.Position, rotationSpeed);
                            // Fires while the sprite rotation is within 3 degrees of the direct
                            // angle to the target, for example at 87 to 93 when the angle is 90.
                            // The comparison wraps, so 359 and -1 count as the same direction.
                            if (MathF.Abs(((sprite.Rotation - Utils.AngleBetween(sprite.Position, FindNearestSoldier(soldiers).sprite.Position)) % 360 + 540) % 360 - 180) < 3)
                            {
                                Shoot(deltaTime, FindNearestSoldier(soldiers));
                            }
                            // Only a PlayerSoldier target is remembered, so other targets leave
                            // lastKnownPosition unchanged and the search heads to where the player
                            // was last seen.
                            if (FindNearestSoldier(soldiers) is PlayerSoldier)
                            {
                                lastKnownPosition = FindNearestSoldier(soldiers).sprite.Position;
                            }
                           
                        }
                        searching = false;
                    }
                    else if (searching && lastKnownPosition != new Vector2f(0, 0))
                    {
                        // Setting detectTime to 20 on each search frame means 10 sighted frames
                        // bring it back to 30.
                        bulletCounterAI = 30;
                        detectTime = 20;
                        RotateTowardsPosition(deltaTime, lastKnownPosition, rotationSpeed);
                        MoveToPosition(deltaTime, lastKnownPosition);

                    }
                }
                else
                {
                    // Same steps as the branch above, using projectors 3 and 4.
                    if (RayProjector3.CastHit(FindNearestSoldier(soldiers)) && RayProjector4.CastHit(FindNearestSoldier(soldiers)))
                    {
                        detectTime++;
                        if (detectTime >= 30)
                        {
                            currentAnimation = AnimationType.Idle;
                            RotateTowardsPosition(deltaTime, FindNearestSoldier(soldiers).sprite.Position, rotationSpeed);
                            if (MathF.Abs(((sprite.Rotation - Utils.AngleBetween(sprite.Position, FindNearestSoldier(soldiers).sprite.Position)) % 360 + 540) % 360 - 180) < 3)
                            {
                                Shoot(deltaTime, FindNearestSoldier(soldiers));
                            }
                            if (FindNearestSoldier(soldiers) is PlayerSoldier)
                            {
                                lastKnownPosition = FindNearestSoldier(soldiers).sprite.Position;
                            }

                        }
                        searching = false;
                    }
                    else if (searching && lastKnownPosition != new Vector2f(0, 0))
                    {
                        bulletCounterAI = 30;
                        detectTime = 20;
                        RotateTowardsPosition(deltaTime, lastKnownPosition, rotationSpeed);
                        MoveToPosition(deltaTime, lastKnownPosition);

                    }
                    
                }




                Reload();
                SpriteAnimation(deltaTime, currentAnimation);
            }

            // Called for dead soldiers too, after this frame's shots.
            HandleBullets(deltaTime, soldiers, tanks, bulletBlock);
        }
    }
}
