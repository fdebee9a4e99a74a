using System;
using System.Linq;
using System.Collections.Generic;

using Game_Assets;
using Game_Utils;
using Game_Input;

using SFML.System;
using SFML.Window;
using SFML.Graphics;
using SyriLio.SFML.SimpleCollision;

namespace GameObjects
{
    /// <summary>
    /// Player-controlled soldier: input drives movement, aiming, firing, reloading, grenades and
    /// ally orders, while bullets, grenades and pickups update every frame even after death.
    /// </summary>
    class PlayerSoldier : SoldierAlly
    {
        PlayerMarker marker;

        private Vector2f orderTarget;
        public PlayerSoldier(int hitPoints, string texture, float radius, Vector2f position, float rotation) : base(hitPoints, texture, radius, position, rotation)
        {
            // The marker is placed once at the spawn position and does not follow the player
            // afterwards.
            marker = new PlayerMarker(sprite.Position);
        }

        public void UpdatePlayer(float deltaTime, RenderWindow window, List<Soldier> soldiers, List<Tank> tanks, List<SoldierAlly> soldierAllies, List<Map> bulletBlock, List<Medpack> medPacks, List<Ammopack> ammoPacks)
        {
            // Rotation and fade stop once alpha drops below zero, so the marker costs nothing
            // after it has faded.
            if(marker.a >= 0)
            {
                marker.sprite.Rotation += 50 * deltaTime;
                marker.FadeOut();
            }
           
            
            if (!isDead)
            {
                // The collision circle is moved to the sprite before anything else so movement and
                // pickups this frame test against the current position.
                collisionSoldier.Position = sprite.Position;

                PlayerMovement(deltaTime);

                //Calculates the direction the sprite is currently facing and makes it look towards the mouse cursor
                LookAtMouse(window);

                //Calculates the direction from the playerSoldier to the mouse and shoots the designated weapon type there
                Shoot(deltaTime, window);

                if (hasGrenade)
                {
                    ThrowGrenade(window);

                }

                //Only works if there are currently SoldierAllies spawned
                if (soldierAllies.Count() > 0)
                {
                    CommandAllies(deltaTime, soldierAllies, window);
                }

                Reload();

            }

            //Updates all bullets in the current magazine and checks for collision and deletes bullets
            HandleBullets(deltaTime, soldiers, tanks, bulletBlock);

            // Bullets and grenades keep updating after death so shots already in flight still
            // travel, hit and get removed.
            HandleGrenades(deltaTime, soldiers, tanks, bulletBlock);


            //Player related collisions
            for (int i = 0; i < medPacks.Count(); i++)
            {
                if (CollisionTester.Circle_AABB_CollisionTest(collisionSoldier, medPacks[i].rect))
                {
                    Heal(medPacks[i].healing);
                    // Removing at index i shifts the next pack into i, and the loop then
                    // increments past it, so two packs touched in the same frame need two frames
                    // to collect.
                    medPacks.Remove(medPacks[i]);

                }
            }

            for (int i = 0; i < ammoPacks.Count(); i++)
            {
                if (CollisionTester.Circle_AABB_CollisionTest(collisionSoldier, ammoPacks[i].rect))
                {
                    ResupplyAmmo();
                    ammoPacks.Remove(ammoPacks[i]);
                }
            }
        }

        void PlayerMovement(float deltaTime)
        {
            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.W))
            {
                currentAnimation = AnimationType.Run;
                // Bounds are checked before moving, so the player can overshoot the edge by up to
                // one frame's step (SPEED * deltaTime) and then stops.
                if (this.sprite.Position.Y - _collisionSoldierRadius >= 0) this.sprite.Position += new Vector2f(0f, -1f) * SPEED * deltaTime;
            }

            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.A))
            {
                currentAnimation = AnimationType.Run;
                if (this.sprite.Position.X - _collisionSoldierRadius >= 0) this.sprite.Position += new Vector2f(-1f, 0f) * SPEED * deltaTime;
            }

            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.D))
            {
                currentAnimation = AnimationType.Run;
                // The window's size bounds the movement, as it bounds the checks in LookAtMouse.
                if (this.sprite.Position.X + _collisionSoldierRadius <= Game_Data.Game.WIDTH) this.sprite.Position += new Vector2f(1f, 0f) * SPEED * deltaTime;
            }

            if (InputManager.Instance.GetKeyPressed(Keyboard.Key.S))
            {
                currentAnimation = AnimationType.Run;
                if (this.sprite.Position.Y + _collisionSoldierRadius <= Game_Data.Game.HEIGHT) this.sprite.Position += new Vector2f(0f, 1f) * SPEED * deltaTime;
            }


            // Releasing any one key switches to Idle even if another movement key is still held,
            // until the next frame sets Run again.
            if (InputManager.Instance.GetKeyUp(Keyboard.Key.W) || InputManager.Instance.GetKeyUp(Keyboard.Key.A) || InputManager.Instance.GetKeyUp(Keyboard.Key.D) || InputManager.Instance.GetKeyUp(Keyboard.Key.S))
            {
                currentAnimation = AnimationType.Idle;
            }

            SpriteAnimation(deltaTime, currentAnimation);
        }

        void LookAtMouse(RenderWindow window)
        {
            // Aiming only updates while the cursor is inside the 1920x1080 area, so the last
            // rotation is kept when the mouse leaves it.
            if(Mouse.GetPosition(window).X >= 0 && Mouse.GetPosition(window).X <= Game_Data.Game.WIDTH && Mouse.GetPosition(window).Y >= 0 && Mouse.GetPosition(window).Y <= Game_Data.Game.HEIGHT) 
                this.sprite.Rotation = Utils.AngleBetween(this.sprite.Position, (Vector2f)Mouse.GetPosition(window));
        }

        void Shoot(float deltaTime, RenderWindow window)
        {
            Vector2f towardsMouse = (Vector2f)Mouse.GetPosition(window) - this.sprite.Position;
            // The direction is computed each frame even without firing, and it is also used when
            // the cursor sits on the player, where the vector is zero.
            Vector2f direction = Utils.Normalize(towardsMouse);

            //Shooting cooldown
            if (bulletCounter < bulletCounterMax)
            {
                // The cooldown counts frames, not seconds, so fire rate depends on frame rate;
                // bulletCounterMax frames must pass between shots.
                bulletCounter += 1;
            }

            // Firing uses a held-button check, so holding the button fires on every frame the
            // cooldown allows.
            if (InputManager.Instance.GetMouseButtonPressed(Mouse.Button.Left))
            {

                //Doesn't allow shooting when reloading
                if (!reloading)
                {
                    //Allows shooting when shooting cooldown is over
                    if (bulletCounter >= bulletCounterMax && magazine != 0)
                    {
                        //Spawning Bullet only at right magazine tube and according to weapon type
                        if (weaponType == WeaponType.Rifle)
                        {
                            // The muzzle offset (-radius, -radius/3) from the origin is
                            // transformed by the sprite, so it rotates with the aim.
                            bullets.Add(new RifleBullet(this.sprite.Transform.TransformPoint(this.sprite.Origin + new Vector2f(-collisionSoldier.Radius, -collisionSoldier.Radius / 3)), direction, damage));
                        }
                        if (weaponType == WeaponType.SMG)
                        {
                            bullets.Add(new SMGBullet(this.sprite.Transform.TransformPoint(this.sprite.Origin + new Vector2f(-collisionSoldier.Radius, -collisionSoldier.Radius / 3)), direction, damage));
                        }
                        if (weaponType == WeaponType.LMG)
                        {
                            bullets.Add(new LMGBullet(this.sprite.Transform.TransformPoint(this.sprite.Origin + new Vector2f(-collisionSoldier.Radius, -collisionSoldier.Radius / 3)), direction, damage));
                        }


                        //Decrement on shooting
                        magazine -= 1;

                        //Resets shooting cooldown
                        bulletCounter = 0;
                    }

                }
            }

            //Empty Gun Sound
            if (InputManager.Instance.GetMouseButtonDown(Mouse.Button.Left))
            {
                // The click sound uses the pressed-this-frame check, so it plays once per click
                // rather than every frame while the button is held.
                if (magazine == 0 && !reloading)
                {
                    AssetManager.Instance.Sounds["EmptyGunShot"].Play();
                }
            }
        }

        void ThrowGrenade(RenderWindow window)
        {
            Vector2f towardsMouse = (Vector2f)Mouse.GetPosition(window) - this.sprite.Position;
            Vector2f direction = Utils.Normalize(towardsMouse);

            // Only grenadeMag limits throws here; the grenade is given the cursor point as its
            // target.
            if (InputManager.Instance.GetKeyDown(Keyboard.Key.G) && grenadeAmmo >= 0 && grenadeMag > 0)
            {
                grenades.Add(new Grenade(this.sprite.Position, direction, grenadeTextureCode, grenadeDamage, (Vector2f)Mouse.GetPosition(window)));
                grenadeMag--;
            }



        }

        void Reload()
        {

            //Checks for key input, if reload is possible (only if magazine isnt full and reloadcooldown is over) and starts reloading process
            if (InputManager.Instance.GetKeyDown(Keyboard.Key.R) && magazine < magazineMax && ammo > 0 && !reloading)
            {

                // Reloading blocks firing in Shoot until the counter completes.
                reloading = true;

                reloadSound.Volume = 30f;
                reloadSound.Play();
            }

            if (reloading)
            {
                // The reload delay is reloadCounterMax frames, so it is also frame-rate dependent.
                if (reloadCounter < reloadCounterMax)
                {
                    reloadCounter += 1;
                }
                else
                {

                    //Refreshes the magazine with current ammo left and doesnt take from nonexistent normal ammo
                    int remaining = magazineMax - magazine;

                    //Works too if player has partial ammo left in magazine
                    if (remaining < ammo)
                    {
                        ammo -= remaining;
                        magazine += remaining;
                    }
                    else
                    {
                        magazine += ammo;
                        ammo = 0;
                    }

                    reloading = false;

                    reloadCounter = 0;
                }
            }


            // Grenade reloading runs every frame, independent of the R key.
            ReloadGrenade();


        }

        void CommandAllies(float deltaTime, List<SoldierAlly> soldiers, RenderWindow window)
        {
            //Player issues point where soldiers are supposed to go
            if (InputManager.Instance.GetKeyDown(Keyboard.Key.Q))
            {
                // One shared target is used for all allies, so a new Q press redirects every ally,
                // including those currently engaging.
                orderTarget = (Vector2f)Mouse.GetPosition(window);

                for (int i = 0; i < soldiers.Count(); i++)
                {
                    soldiers[i].orderIssued = true;
                }
            }

            //Handles rotation and moving of SoldierAlly
            for (int i = 0; i < soldiers.Count(); i++)
            {
                // Engaging allies skip movement, and SoldierAlly.Update drops the order of an ally
                // that engages.
                if (soldiers[i].orderIssued && !soldiers[i].isDead && !soldiers[i].engaging)
                {
                    soldiers[i].RotateTowardsPosition(deltaTime, orderTarget, GameStates.Level.soldierRotspeed);
                    soldiers[i].MoveToPosition(deltaTime, orderTarget);
                }
            }
        }

        public override void Draw(RenderWindow window)
        {
            base.Draw(window);

            // The same alpha check as in the update keeps the faded marker from being drawn.
            if(marker.a >= 0)
            {
                marker.Draw(window);
            }

            //Instructs grenades to draw themselves
            grenades.ForEach(g => g.Draw(window));

            //Instructs Explosions to draw themselves
            explosions.ForEach(e => window.Draw(e.sprite));
        }
    }
}
