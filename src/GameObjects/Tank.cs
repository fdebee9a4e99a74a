/*
 * Models a tank as a chassis sprite with a turret sprite pinned to it, plus its shells,
 * explosions, ammunition counters and the boundary segments of its hull. The constructor loads
 * both textures, centres their origins, places and rotates them, then builds the hull segments and
 * weapon stats. Afterwards, Update keeps the turret, its collision circle and the segments
 * following the chassis. Subclasses aim with the rotate methods, which report through
 * rotationDone, and call Shoot and Reload each frame. FindNearestSoldier reads RayProjector, which
 * is null until CreateRays has been called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameObjects
{
    using Game_Utils;
    using Game_Assets;
    using SFML.Audio;
    using SFML.Graphics;
    using SFML.System;
    using System.Numerics;
    using System.Runtime.CompilerServices;
    using System.Runtime.Intrinsics;
    using WeaponTypes;
    using CollisionTester = SyriLio.SFML.SimpleCollision.CollisionTester;

    internal class Tank : GameObject
    {
        
        /// <summary>
        /// Circle whose radius comes from the constructor; Update moves it to the turret position.
        /// </summary>
        public CircleShape collisionTurret { get; protected set; }
        protected float _collisionTurretRadius;
        public Sprite tankTurretSprite { get; protected set; }
        protected Texture _tankTurretTexture;
        /// <summary>
        /// Local offset from the chassis origin; zero places the turret on the chassis position.
        /// </summary>
        protected Vector2f _turretOffset;
        public bool isDead = false;
        /// <summary>
        /// Capped at 200 by the constructor and clamped at 0 by TakeDamage.
        /// </summary>
        protected float hitPoints;
        protected RayCast.RayProjector RayProjector;
        public List<RayCast.Boundry> tankBoundries = new List<RayCast.Boundry>();
        /// <summary>
        /// True when the last rotate call found the turret aligned; starts true.
        /// </summary>
        protected bool rotationDone = true;
        protected int bulletCounter = 0;
        protected int bulletCounterMax;
        /// <summary>
        /// Frame counter toward the next shot; Shoot fires when it reaches bulletCounterMax.
        /// </summary>
        protected int bulletCounterAI;
        protected int reloadCounter;
        protected int reloadCounterMax;
        protected bool reloading = false;
        public int magazine;
        protected int magazineMax;
        public int ammo;
        protected int damage;
        protected Sound reloadSound;
        protected List<TankShell> shells = new List<TankShell>();
        /// <summary>
        /// Soldier position at the latest shot, shared by all shells in flight.
        /// </summary>
        protected Vector2f target;
        protected List<Explosion> explosions = new List<Explosion>();
        /// <summary>
        /// Scale passed to every Explosion the tank creates.
        /// </summary>
        protected float expScale = 3f;



        public Tank(float hp, string chassisTexture, string turretTexture, float radius, Vector2f pos, float rotation)
        {
            // Hit points above 200 are cut to 200; lower values, including zero or negative ones,
            // pass unchanged.
            if(hp > 200)
            {
                hp = 200;
            }
            hitPoints = hp;
            _texture = AssetManager.Instance.Textures[chassisTexture];
            _tankTurretTexture = AssetManager.Instance.Textures[turretTexture];
            sprite = new Sprite(_texture);
            // Both origins are set to the texture centre, so position and rotation act about the
            // middle of each sprite.
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            tankTurretSprite = new Sprite(_tankTurretTexture);
            tankTurretSprite.Origin = new Vector2f(_tankTurretTexture.Size.X / 2, _tankTurretTexture.Size.Y / 2);
            tankTurretSprite.Scale = sprite.Scale;
            _collisionTurretRadius = radius;
            collisionTurret = new CircleShape(_collisionTurretRadius);
            sprite.Position = pos;
            // The turret starts on the chassis centre; Update later moves it to the stored offset.
            tankTurretSprite.Position = sprite.Position;
            // Rotation is set before SetBoundries because the segments are built from the chassis
            // transform.
            SetRotation(rotation);
            SetBoundries();
            // Must follow the texture assignment, since SetWeaponStats compares _texture.
            SetWeaponStats();

        }

        public virtual void Update(float deltaTime)
        {
            
            // Keeps the collision circle, turret and hull segments in step with the chassis after
            // it has moved or turned this frame.
            collisionTurret.Position = tankTurretSprite.Position;
            SetTurretOffset(_turretOffset);
            SetBoundries();
                
        }

        public virtual void Draw(RenderWindow window)
        {
            if(RayProjector != null)
            {
            }
            // Shells and explosions are drawn above the chassis, and the turret above all of them.
            window.Draw(sprite);


            foreach (var shell in shells) 
            {
                window.Draw(shell.sprite);
            }

            foreach (var explosion in explosions)
            {
                explosion.Draw(window);
            }
            window.Draw(tankTurretSprite);
        }

        /// <summary>
        /// SETS THE ROTATION OF THE TANK AS WELL AS THE TURRET! USE THIS IF YOU WANT TO SPAWN THE TANK IN A CERTAIN DIRECTION!
        /// </summary>
        public void SetRotation(float rotation)
        {
            sprite.Rotation = rotation;
            tankTurretSprite.Rotation = rotation;
        }

        public void SetTurretOffset(Vector2f turretOffset)
        {
            _turretOffset = turretOffset;
            // TransformPoint maps local chassis coordinates into the world using the chassis
            // rotation, and the origin maps to sprite.Position. For example, an offset of (10, 0)
            // on a chassis turned 90 degrees places the turret 10 pixels below the centre.
            tankTurretSprite.Position = sprite.Transform.TransformPoint(sprite.Origin + _turretOffset);
        }

        private void SetBoundries()
        {
            // Builds four segments around the chassis texture rectangle, corner to corner from
            // top-left to top-right, bottom-right, bottom-left and back. They are mapped through
            // the chassis transform so they follow its position and rotation. A new list replaces
            // the old one on every call.
            var rectTransform = sprite.Transform;
            var spriteBound = sprite.TextureRect;
            tankBoundries = new List<RayCast.Boundry>();
            tankBoundries.Add(new RayCast.Boundry(rectTransform.TransformPoint(0, 0), rectTransform.TransformPoint(spriteBound.Width, 0), Color.Magenta));
            tankBoundries.Add(new RayCast.Boundry(rectTransform.TransformPoint(spriteBound.Width, 0), rectTransform.TransformPoint(spriteBound.Width, spriteBound.Height), Color.Magenta));
            tankBoundries.Add(new RayCast.Boundry(rectTransform.TransformPoint(spriteBound.Width, spriteBound.Height), rectTransform.TransformPoint(0, spriteBound.Height), Color.Magenta));
            tankBoundries.Add(new RayCast.Boundry(rectTransform.TransformPoint(0, spriteBound.Height), rectTransform.TransformPoint(0, 0), Color.Magenta));
        }

        protected void RotatetowardsTarget(float deltaTime, Vector2f targetPos, float rotationSpeed)
        {
            // Turns the turret toward targetPos by one step and sets rotationDone; the target
            // angle is compared with the rotation shifted by 180 degrees.
            float angle = 0;
            float epsilon = 2;
            float difference = 0;

            Vector2f direction = targetPos - tankTurretSprite.Position;

            angle = Utils.ToDegrees(Utils.AngleBetweenAlt(tankTurretSprite.Position, tankTurretSprite.Position + direction));
            // A single 360-degree correction pulls the rotation back toward the range -360 to 360.
            if (tankTurretSprite.Rotation > 360) { tankTurretSprite.Rotation -= 360; }
            else if(tankTurretSprite.Rotation < -360) { tankTurretSprite.Rotation += 360; }
            if (angle < 0) 
            { 
                // Example: an angle of -90 with a rotation of 90 gives 90 - 180 + 90 = 0, so the
                // turn is done.
                difference = tankTurretSprite.Rotation - 180 - angle;
                // Stops within 2 degrees of the target angle. Otherwise the turret turns by
                // rotationSpeed times deltaTime this frame, toward the sign of the difference.
                if (Math.Abs(difference) < epsilon)
                {
                    rotationDone = true; 
                }
                else
                {
                    tankTurretSprite.Rotation += difference < 0 ? rotationSpeed * deltaTime : -rotationSpeed * deltaTime;
                    rotationDone = false;
                }
                

            }   
            else
            {
                // Example: an angle of 90 with a rotation of -90 gives -90 + 180 - 90 = 0, so the
                // turn is done. With a rotation of 0 the difference is 90, so the turret turns
                // back by one step.
                difference = tankTurretSprite.Rotation + 180 - angle;
                if (Math.Abs(difference) < epsilon)
                {
                    rotationDone = true;
                }
                else
                {
                    tankTurretSprite.Rotation += difference < 0 ? rotationSpeed * deltaTime : -rotationSpeed * deltaTime;
                    rotationDone = false;
                }
            }
        }

        protected void RotateTurretTowardsTargetOld(float deltaTime, Vector2f pos, float rotationSpeed)
        {
            float epsilon = 1;
            Vector2f direction = pos - tankTurretSprite.Position;
            // Adds one full turn; the loop below brings the value back down when that leaves a gap
            // over 180.
            float angleDegrees = Utils.AngleBetween(tankTurretSprite.Position, tankTurretSprite.Position + direction) + 360;
            // Resets the rotation to 0 once it passes 357 or -357, three times epsilon short of a
            // full turn.
            if(tankTurretSprite.Rotation > 360 - (epsilon *3) || tankTurretSprite.Rotation < -360 + (epsilon * 3))
            {
                tankTurretSprite.Rotation = 0;
            }

            // While the gap is over 180 degrees, the target is expressed a turn lower so the turret
            // turns the short way. For example, a target of 350 against a rotation of 10 becomes
            // -10, and a target of 455 against a rotation of -100 becomes -265.
            while (MathF.Abs(tankTurretSprite.Rotation - angleDegrees) > 180) { angleDegrees = -(360 - angleDegrees); }

            // Within 1 degree of angleDegrees the turn counts as done; otherwise the turret steps
            // rotationSpeed * deltaTime toward it. Example: with angleDegrees at 90, a rotation of
            // 89.5 is done and a rotation of 80 steps upward.
            if (MathF.Abs(tankTurretSprite.Rotation - angleDegrees) <= 180) { if (!(tankTurretSprite.Rotation < angleDegrees + epsilon && tankTurretSprite.Rotation > angleDegrees - epsilon)) { if (angleDegrees <= tankTurretSprite.Rotation) { tankTurretSprite.Rotation -= rotationSpeed * deltaTime; } else { tankTurretSprite.Rotation += rotationSpeed * deltaTime; }; rotationDone = false; } else { rotationDone = true; }; }
        }

        internal void SetWeaponStats()
        {
            // Stats are set only for the renault_ft_hull texture; any other chassis keeps the
            // field defaults of zero and a null reloadSound.
            if (_texture == AssetManager.Instance.Textures["renault_ft_hull"])
            {
                bulletCounterMax = WeaponManager.bulletCounterMax_FRA_tank;
                bulletCounterAI = WeaponManager.bulletCounterAI_FRA_tank;
                reloadCounterMax = WeaponManager.reloadCounterMax_FRA_tank;
                magazine = WeaponManager.magazine_FRA_tank;
                magazineMax = WeaponManager.magazineMax_FRA_tank;
                ammo = WeaponManager.ammo_FRA_tank;
                damage = WeaponManager.damage_FRA_tank;
                reloadSound = WeaponManager.Instance.reloadTank;
            }
        }

        internal void Shoot(float deltaTime, Soldier soldier)
        {
            // The shell direction runs from the chassis centre to the soldier, while the shell
            // itself starts at the turret.
            Vector2f distance = soldier.sprite.Position - sprite.Position;
            Vector2f direction = Utils.Normalize(distance);
            if (!reloading)
            {
                // Counts frames up to bulletCounterMax. A shell fires when the count reaches it,
                // and the count then resets to 0. Firing needs a shell in the magazine, and Reload
                // refills it once it reaches 0.
                if (bulletCounterAI < bulletCounterMax) { bulletCounterAI++; }
                if (bulletCounterAI >= bulletCounterMax && magazine != 0)
                {

                    // The spawn point is the turret origin moved by the collision radius along the
                    // turret's local negative X axis, then turned with the turret.
                    shells.Add(new TankShell(tankTurretSprite.Transform.TransformPoint(tankTurretSprite.Origin + new Vector2f(-collisionTurret.Radius, 0)), direction, damage));
                    // Each shot overwrites target, which TankEnemy uses to detonate its shells.
                    target = soldier.sprite.Position;
                    magazine--;
                    bulletCounterAI = 0;

                }
            }
        }

        internal void Reload()
        {
            // Reloading starts only with an empty magazine and spare ammo; once started, it runs
            // to the end.
            if (magazine == 0 && ammo > 0 && !reloading)
            {
                reloading = true;
            }
            if (reloading)
            {
                // The sound plays once, halfway through; for example at frame 45 when
                // reloadCounterMax is 90, using integer division.
                if (reloadCounter == reloadCounterMax / 2)
                {
                    reloadSound.Volume = 50;
                    reloadSound.Play();
                }
                // Counts reloadCounterMax frames, then refills on the next call.
                if (reloadCounter < reloadCounterMax) { reloadCounter++; }
                else
                {
                    // Example: magazineMax 5, magazine 0 and ammo 12 leave ammo at 7 and magazine
                    // at 5. With ammo 3 the else branch gives magazine 3 and ammo 0. Equal values
                    // also take the else branch, with the same result.
                    int ammoNeeded = magazineMax - magazine;
                    if (ammoNeeded < ammo)
                    {
                        ammo -= ammoNeeded;
                        magazine += ammoNeeded;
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
        }

        internal void TakeDamage(int damage)
        {
            // Hits after death keep hitPoints at 0 and repeat the texture steps.
            hitPoints -= damage;
            if (hitPoints <= 0)
            {
                hitPoints = 0;
                isDead = true;
                // Only the renault_ft turret has a wrecked texture; other turrets keep theirs.
                if(_tankTurretTexture == AssetManager.Instance.Textures["renault_ft_turret"])
                {
                    tankTurretSprite.Texture = AssetManager.Instance.Textures["renault_ft_turret_dead"];
                }
                tankTurretSprite.Origin = new Vector2f(_tankTurretTexture.Size.X / 2, _tankTurretTexture.Size.Y / 2);
                tankTurretSprite.Scale = sprite.Scale;
            }
        }

        internal void CreateRays(List<Soldier> soldiers)
        {
            // The projector starts at the turret position; TankEnemy moves and aims it each frame.
            RayProjector = new RayCast.RayProjector(tankTurretSprite.Position, soldiers, Color.Cyan);
        }

        internal Soldier FindNearestSoldier(List<Soldier> soldiers)
        {
            // Only soldiers that are alive and hit by a ray are considered. With none, the query
            // below has no entries to test, so distances[0] is never read and null is returned.
            Dictionary<Soldier, float> collisionDistances = new Dictionary<Soldier, float>();
            List<float> distances = new List<float>();
            // Distances are measured from the chassis centre. Each soldier may appear in the list
            // only once, since Dictionary.Add throws on a repeated key.
            for (int i = 0; i < soldiers.Count(); i++)
            {
                if (!soldiers[i].isDead)
                {
                    if (RayProjector.CastHit(soldiers[i]))
                    {
                        float distance = Utils.Distance(sprite.Position, soldiers[i].sprite.Position);
                        collisionDistances.Add(soldiers[i], distance);
                        distances.Add(distance);
                    }
                }
            }
            distances.Sort();
            // Sorting puts the smallest distance first. On a tie, the first matching entry the
            // dictionary yields is returned.
            return collisionDistances.Where(kvp => kvp.Value == distances[0]).Select(kvp => kvp.Key).FirstOrDefault();
        }

    }
}
