/*
 * Drives an allied soldier one frame at a time. After the base update it builds its ray projectors
 * once and refreshes them every frame, even when dead. While alive it either engages or searches.
 * Engaging needs both projectors of the diagonal pair that faces the nearest soldier to hit it;
 * after 30 such frames the soldier stands idle, turns toward the target and shoots once
 * rotationDone is set. Without sight it turns and walks toward lastKnownPosition. Bullets are
 * handled whether or not the soldier is dead.
 */
using Game_Utils;
using SFML.System;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;
using WeaponTypes;

namespace GameObjects
{
    internal class SoldierAlly : Soldier
    {
        /// <summary>
        /// Cleared at the start of every living frame and set only while both facing projectors hit
        /// the nearest soldier, so it reflects the current frame alone.
        /// </summary>
        public bool engaging = false;
        /// <summary>
        /// Counts sighted frames; turning and firing start once it reaches 30.
        /// </summary>
        private int detectTime = 0;
        /// <summary>
        /// Set after the first Update so CreateRays runs only once, with the soldiers list passed
        /// on that frame.
        /// </summary>
        private bool rays = false;

        public SoldierAlly(int hitPoints, string texture, float radius, Vector2f position, float rotation): base(hitPoints, texture, radius, position, rotation)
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
                engaging = false;
                
                // Picks the projector pair from where the nearest soldier lies. Strictly left and
                // above, or strictly right and below (SFML's Y grows downward), uses projectors 1
                // and 2; any other spot, including an equal X or Y, uses 3 and 4.
                if((FindNearestSoldier(soldiers).sprite.Position.X < sprite.Position.X && FindNearestSoldier(soldiers).sprite.Position.Y < sprite.Position.Y ) || (FindNearestSoldier(soldiers).sprite.Position.X > sprite.Position.X && FindNearestSoldier(soldiers).sprite.Position.Y > sprite.Position.Y))
                {
                    if (RayProjector1.CastHit(FindNearestSoldier(soldiers)) && RayProjector2.CastHit(FindNearestSoldier(soldiers)))
                    {
                        engaging = true;
                        orderIssued = false;
                        // Counts sighted frames, not only consecutive ones: starting from 0, the
                        // first turn needs 30 of them.
                        detectTime++;
                        if (detectTime >= 30)
                        {
                            currentAnimation = AnimationType.Idle;
                            RotateTowardsPosition(deltaTime, FindNearestSoldier(soldiers).sprite.Position, rotationSpeed);
                            if (rotationDone)
                            {
                                Shoot(deltaTime, FindNearestSoldier(soldiers));

                            }
                        }
                        searching = false;
                    }
                    else if (searching && lastKnownPosition != new Vector2f(0,0))
                    {
                        // Each search frame sets detectTime to 20, so regaining sight needs only
                        // 10 sighted frames to reach 30 instead of 30.
                        bulletCounterAI = 30;
                        detectTime = 20;
                        RotateTowardsPosition(deltaTime, lastKnownPosition, rotationSpeed);
                        MoveToPosition(deltaTime, lastKnownPosition);

                    }

                }
                else
                {
                    // Same steps as above, using the projectors for the other diagonal.
                    if (RayProjector3.CastHit(FindNearestSoldier(soldiers)) && RayProjector4.CastHit(FindNearestSoldier(soldiers)))
                    {
                        engaging = true;
                        orderIssued = false;
                        detectTime++;
                        if (detectTime >= 30)
                        {
                            currentAnimation = AnimationType.Idle;
                            RotateTowardsPosition(deltaTime, FindNearestSoldier(soldiers).sprite.Position, rotationSpeed);
                            if (rotationDone)
                            {
                                Shoot(deltaTime, FindNearestSoldier(soldiers));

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
                

                

                // Reload and animation run only while alive; the animation plays whatever
                // currentAnimation holds, which is Idle once firing has begun.
                Reload();
                SpriteAnimation(deltaTime, currentAnimation);
            }

            // Runs for a dead soldier too, after this frame's shots.
            HandleBullets(deltaTime, soldiers, tanks, bulletBlock);
        }
    }

}
