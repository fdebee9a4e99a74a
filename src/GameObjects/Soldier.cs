/*
 * Models a single soldier unit. It holds a sprite cut from a sprite sheet, health, weapon and ammo
 * counters, grenade state, its own bullets, grenades and explosions, blood decals, and four ray
 * projectors. The texture passed to the constructor selects the weapon type and stats, and later
 * the death image. A caller drives it once per frame: move or rotate toward a point, update the
 * rays, pick a target, shoot and reload, then advance bullets and grenades. Soldiers affect each
 * other through TakeDamage, which another soldier's HandleBullets calls when its bullet touches
 * this soldier's soldierCircle. CreateRays must run before UpdateRays or FindNearestSoldier,
 * because both use the projectors it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using WeaponTypes;
using SyriLio.SFML.SimpleCollision;

namespace GameObjects;

/// <summary>
/// The constructor and SetWeaponStats compare the sprite's texture against textures from
/// AssetManager, so the same loaded Texture object also decides the weapon, the stats and the
/// corpse image.
/// </summary>
class Soldier : GameObject
{
    /// <summary>
    /// The collision circle, the offsets of the ray origins and the distance of blood decals from
    /// the centre are all derived from this radius.
    /// </summary>
    protected float _collisionSoldierRadius;
    protected WeaponType weaponType;

    /// <summary>
    /// The sprite sheet is split into 6 columns of frames and 2 rows, one row per AnimationType
    /// (Idle is row 0, Run is row 1).
    /// </summary>
    protected const int PLAYER_TILING_X = 6;
    protected const int PLAYER_TILING_Y = 2;
    /// <summary>
    /// This is a speed in pixels per second. MoveToPosition multiplies it by deltaTime, so at 0.016
    /// s per frame a soldier moves 3.2 pixels.
    /// </summary>
    protected const int SPEED = 200;
    /// <summary>
    /// _animationTime grows by 8 per second, so the frame index advances 8 times a second.
    /// </summary>
    protected const int ANIMATIONSPEED = 8;
    protected float _animationTime;
    protected int _animationFrame;
    protected int _maxFrames;

    public CircleShape collisionSoldier { get; protected set; }
    public Sprite soldierCircle { get; protected set; }
    public List<Bullet> bullets = new List<Bullet>();
    public List<Sprite> bloodSplatter = new List<Sprite>();
    public int hitPoints { get; protected set; }
    public bool isDead = false;
    /// <summary>
    /// The frame counts are indexed by the AnimationType value. Run uses all 6 columns of its row,
    /// and Idle only the first column.
    /// </summary>
    protected int[] _animationTypeFramesCount =
    {
            1, // Idle animation framecount 
            6 // Run animation framecount 
        };

    public AnimationType currentAnimation = AnimationType.Idle;

    // Rays
    protected RayCast.RayProjector RayProjector1;
    protected RayCast.RayProjector RayProjector2;
    protected RayCast.RayProjector RayProjector3;
    protected RayCast.RayProjector RayProjector4;

    // AI
    protected Vector2f lastKnownPosition; // Last Known Position
    /// <summary>
    /// This is the number of Shoot calls between two shots. bulletCounterAI counts up toward it.
    /// </summary>
    protected int bulletCounterMax;
    protected int bulletCounter = 0; // For Player
    /// <summary>
    /// SetWeaponStats sets the starting value per weapon, so a soldier may not need to wait a full
    /// bulletCounterMax calls before its first shot.
    /// </summary>
    protected int bulletCounterAI; // For AI
    protected int reloadCounter; // Makes Wait Before Reload
    protected int reloadCounterMax; // Reload Speed
    public int magazine; // Bullets In Magazine
    public int magazineMax; // Max Bullets In Magazine
    public int ammo; // Overall Ammo
    protected int damage; // Bullet Damage
    protected bool reloading = false;
    protected Sound reloadSound;

    // Grenadier
    protected List<Grenade> grenades = new List<Grenade>();
    protected List<Explosion> explosions = new List<Explosion>();
    protected string grenadeTextureCode;
    public bool hasGrenade = false;
    public int grenadeAmmo;
    /// <summary>
    /// The grenade magazine holds one grenade. ReloadGrenade refills it from grenadeAmmo only after
    /// it reaches 0 and after grenadeReloadCounterMax counting calls.
    /// </summary>
    public int grenadeMag = 1;
    protected int grenadeMagMax = 1;
    protected int grenadeDamage;
    protected int grenadeReloadCounter = 0;
    protected int grenadeReloadCounterMax = 100;
    /// <summary>
    /// MoveToPosition clears this flag once the soldier comes close to its destination.
    /// </summary>
    public bool orderIssued;


    // Rotation
    protected bool rotationDone = true;
    /// <summary>
    /// Ray origins sit a third of the collision radius off the centre on each axis. For example, a
    /// radius of 30 gives offsets of 10 pixels.
    /// </summary>
    private int rayDivider = 3;
    protected float expScale = 2.0f;
    
    /// <summary>
    /// Health above 150 is cut to 150, the same cap that Heal keeps. The texture key must exist in
    /// AssetManager, and the loaded texture must be a key of WeaponManager.WeaponTypes.
    /// </summary>
    public Soldier(int health, string texture, float radius, Vector2f position, float rotation)
    {
        if (health > 150)
        {
            health = 150;
        }
        hitPoints = health;
        _texture = Game_Assets.AssetManager.Instance.Textures[texture];
        sprite = new Sprite(_texture);

        
        sprite.Position = position;
        // Integer division turns the rect into one sheet cell. For example, a 600x200 sheet gives
        // a 100x100 frame at column 0, row 0.
        sprite.TextureRect = new IntRect(0, 0, sprite.TextureRect.Width / PLAYER_TILING_X, sprite.TextureRect.Height / PLAYER_TILING_Y); // Setting Texture Rect With Tiling
        // The origin is set to the cell centre, so rotation and TransformPoint work around the
        // middle of the soldier.
        sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2, sprite.TextureRect.Height / 2);
        sprite.Rotation = rotation;
        sprite.Scale = new Vector2f(1.1f, 1.1f);
        
        currentAnimation = AnimationType.Idle;

       _collisionSoldierRadius = radius;
        collisionSoldier = new CircleShape(_collisionSoldierRadius);
        collisionSoldier.Position = sprite.Position;

        // soldierCircle is centred on the soldier and is the shape that bullets and grenades test
        // against.
        soldierCircle = new Sprite(Game_Assets.AssetManager.Instance.Textures["soldierCircle"]);
        soldierCircle.Origin = new Vector2f(Game_Assets.AssetManager.Instance.Textures["soldierCircle"].Size.X / 2, Game_Assets.AssetManager.Instance.Textures["soldierCircle"].Size.Y / 2);
        soldierCircle.Position = sprite.Position;
        weaponType = WeaponManager.Instance.WeaponTypes[_texture];
        SetWeaponStats();
    }

    /// <summary>
    /// The method is empty here. Per-frame behaviour comes from overrides.
    /// </summary>
    public virtual void Update(float deltaTime)
    {

    }
    public enum AnimationType : int
    {
        Idle = 0,
        Run = 1,
    }


    /// <summary>
    /// soldierCircle and collisionSoldier are moved to the sprite only here. Hit tests in other
    /// soldiers' HandleBullets therefore use the position from this soldier's last Draw. Only the
    /// body and its bullets are drawn.
    /// </summary>
    public virtual void Draw(RenderWindow window)
    {
        soldierCircle.Position = sprite.Position;
        collisionSoldier.Position = sprite.Position;
        window.Draw(sprite);
        foreach (Bullet b in bullets)
        {
            window.Draw(b.sprite);
        }
    }

    public void SetPosition(Vector2f position)
    {
        sprite.Position = position;
    }
    public void SetRotation(float rotation)
    {
        sprite.Rotation = rotation;
    }
    /// <summary>
    /// The frame count comes from currentAnimation, while the row comes from the animation
    /// argument. _animationTime is never reset, and the modulo wraps it. For example, during Run
    /// after 0.5 s, 0.5 * 8 = 4, so the frame is 4 and the rect starts at 4 * width.
    /// </summary>
    protected void SpriteAnimation(float deltaTime, AnimationType animation)
    {
        _maxFrames = _animationTypeFramesCount[(int)currentAnimation];
        _animationTime += deltaTime * ANIMATIONSPEED;
        _animationFrame = (int)_animationTime % _maxFrames;
        int xTiling = _animationFrame * sprite.TextureRect.Width;
        int yTiling = (int)animation * sprite.TextureRect.Height;
        sprite.TextureRect = new IntRect(xTiling, yTiling, sprite.TextureRect.Width, sprite.TextureRect.Height);
    }
    /// <summary>
    /// Each call moves the soldier straight toward the point by at most SPEED * deltaTime. Without
    /// an active order, it stops and idles within 5 pixels of the point.
    /// </summary>
    internal void MoveToPosition(float deltaTime, Vector2f position)
    {
        Vector2f moveDir = position - sprite.Position;

        // Coming within 25 pixels ends an issued order and clears orderIssued.
        if ((Game_Utils.Utils.Magnitude(moveDir) < 25.0f) && orderIssued)
        {
            currentAnimation = AnimationType.Idle;
            orderIssued = false;
        }
        else if ((Game_Utils.Utils.Magnitude(moveDir) < 5.0f))
        {
            currentAnimation = AnimationType.Idle;
        }
        else
        {
            currentAnimation = AnimationType.Run;
            Vector2f currVelocity = Game_Utils.Utils.Normalize(moveDir) * SPEED * deltaTime;
            sprite.Position = sprite.Position + currVelocity;
        }
    }
    /// <summary>
    /// The goal is the direction angle shifted by 180 degrees. The sign of the shift depends on the
    /// sign of the angle, and each call turns by rotationSpeed * deltaTime toward the goal until
    /// the gap is under 2 degrees. For example, angle -90 and rotation 90 give a difference of (90
    /// - 180) - (-90) = 0, so the turn is done.
    /// </summary>
    internal void RotatetowardsTarget(float deltaTime, Vector2f targetPos, float rotationSpeed)
    {

        float angle = 0.0f;
        float epsilon = 2.0f;
        float difference = 0;

        //------ Diff of angle

        Vector2f dir = targetPos - sprite.Position;
        angle = Game_Utils.Utils.ToDegrees(Game_Utils.Utils.AngleBetweenAlt(sprite.Position, sprite.Position + dir));

        //------ Rotation

        if (sprite.Rotation > 360)
            sprite.Rotation -= 360;
        else if (sprite.Rotation < -360)
            sprite.Rotation += 360;

        if (angle < 0)
        {
            difference = (sprite.Rotation - 180) - (angle);
            if (Math.Abs(difference) < epsilon)
            {
                rotationDone = true;
            }
            else
            {
                rotationDone = false;
                sprite.Rotation += difference < 0.0f ? rotationSpeed * deltaTime : -rotationSpeed * deltaTime;
            }
        }
        else
        {
            difference = (sprite.Rotation + 180) - (angle);
            if (Math.Abs(difference) < epsilon)
            {
                rotationDone = true;
            }
            else
            {
                rotationDone = false;
                sprite.Rotation += difference < 0.0f ? rotationSpeed * deltaTime : -rotationSpeed * deltaTime;
            }
        }

    }

    /// <summary>
    /// The target angle is taken in degrees plus 360. Each call turns by rotationSpeed * deltaTime
    /// and stops within a 1 degree band either side of the target.
    /// </summary>
    internal void RotateTowardsPosition(float deltaTime, Vector2f position, float rotationSpeed)
    {
        float epsilon = 1.0f;
        float angleDegrees = Game_Utils.Utils.AngleBetween(sprite.Position, position) + 360;

        // A rotation within 3 degrees of plus or minus 360 is snapped to 0, so it does not keep
        // growing across frames.
        if ((sprite.Rotation > 360 - epsilon * 3) || (sprite.Rotation < -360 + epsilon * 3))
        {
            sprite.Rotation = 0;
        }

        // While the gap is more than half a turn, the same direction is expressed a turn lower, so
        // the soldier turns the shorter way. For example, rotation 10 and target 350 become target
        // -10, and rotation -100 and target 455 become target -265.
        while (MathF.Abs(sprite.Rotation - angleDegrees) > 180)
        {
            angleDegrees = -(360 - angleDegrees);
        }

        if (MathF.Abs(sprite.Rotation - angleDegrees) <= 180)
        {
            if (sprite.Rotation < angleDegrees + epsilon && sprite.Rotation > angleDegrees - epsilon)
            {
                rotationDone = true;
            }
            else
            {
                // For example, rotation 10 and target -10: the target is lower, so rotation
                // decreases toward it.
                if (angleDegrees <= sprite.Rotation)
                {
                    sprite.Rotation -= rotationSpeed * deltaTime;
                }
                else
                {
                    sprite.Rotation += rotationSpeed * deltaTime;
                }
                rotationDone = false;
            }

        }

    }


    /// <summary>
    /// The four projectors are placed diagonally around the centre. Projectors 1 and 2 sit on
    /// opposite corners, and so do 3 and 4. FindNearestSoldier later asks projectors 1 and 2
    /// whether a soldier is hit.
    /// </summary>
    internal void CreateRays(List<Soldier> soldiers)
    {
        RayProjector1 = new RayCast.RayProjector(sprite.Position + new Vector2f(-_collisionSoldierRadius / rayDivider, -_collisionSoldierRadius / rayDivider), soldiers, Color.Yellow);
        RayProjector2 = new RayCast.RayProjector(sprite.Position + new Vector2f(_collisionSoldierRadius / rayDivider, _collisionSoldierRadius / rayDivider), soldiers, Color.Yellow);
        // RayProjector 3
        RayProjector3 = new RayCast.RayProjector(sprite.Position + new Vector2f(-_collisionSoldierRadius / rayDivider, _collisionSoldierRadius / rayDivider), soldiers, Color.Cyan);
        RayProjector4 = new RayCast.RayProjector(sprite.Position + new Vector2f(_collisionSoldierRadius / 4, -_collisionSoldierRadius / rayDivider), soldiers, Color.Cyan);
    }

    /// <summary>
    /// Every projector is first moved to follow the sprite this frame. It is then aimed with LookAt
    /// and cast against the boundaries, so its results match the current positions.
    /// </summary>
    internal void UpdateRays(List<Soldier> soldiers, List<RayCast.Boundry> boundries)
    {
        RayProjector1.Set(sprite.Position + new Vector2f(-_collisionSoldierRadius / rayDivider, -_collisionSoldierRadius / rayDivider));
        RayProjector2.Set(sprite.Position + new Vector2f(_collisionSoldierRadius / rayDivider, _collisionSoldierRadius / rayDivider));
        // Set RayProjector 3
        RayProjector3.Set(sprite.Position + new Vector2f(-_collisionSoldierRadius / rayDivider, _collisionSoldierRadius / rayDivider));
        RayProjector4.Set(sprite.Position + new Vector2f(_collisionSoldierRadius / rayDivider, -_collisionSoldierRadius / rayDivider));

        RayProjector1.LookAt(soldiers);
        RayProjector1.Cast(boundries);
        RayProjector2.LookAt(soldiers);
        RayProjector2.Cast(boundries);
        RayProjector3.LookAt(soldiers);
        RayProjector3.Cast(boundries);
        RayProjector4.LookAt(soldiers);
        RayProjector4.Cast(boundries);
    }


    /// <summary>
    /// A soldier counts only if it is alive and both projector 1 and projector 2 report CastHit on
    /// it. Among those, the one with the smallest distance is returned, and the method returns this
    /// soldier itself when none qualifies. For example, candidates at distances 120 and 80 give 80
    /// after the sort, so the soldier at 80 is returned.
    /// </summary>
    internal Soldier FindNearestSoldier(List<Soldier> soldiers)
    {
        Dictionary<Soldier, float> targetDist = new Dictionary<Soldier, float>();
        List<float> distances = new List<float>();
        for (int i = 0; i < soldiers.Count(); i++)
        {
            if (!soldiers[i].isDead && RayProjector1.CastHit(soldiers[i]) && RayProjector2.CastHit(soldiers[i]))
            {
                float dist = (Game_Utils.Utils.Distance(sprite.Position, soldiers[i].sprite.Position));
                // Dictionary.Add throws on a duplicate key, so the list must not contain the same
                // soldier twice.
                targetDist.Add(soldiers[i], dist);
                distances.Add(dist);
            }
        }
        if (distances.Count() == 0)
        {
            return this;
        }
        else
        {
            distances.Sort();
            // If two candidates share the minimum distance, FirstOrDefault returns whichever of
            // them the dictionary enumerates first.
            return targetDist.Where(kvp => kvp.Value == distances[0]).Select(kvp => kvp.Key).FirstOrDefault();
        }
    }

    /// <summary>
    /// Damage is subtracted first, then a blood decal is added for every hit. When health reaches 0
    /// or below, it is clamped to 0 and the soldier switches to a corpse image.
    /// </summary>
    internal void TakeDamage(int damage)
    {
        hitPoints -= damage;

        Random rnd = new Random();
        // Random.Next(1, 5) returns 1 to 4, so one of four blood textures is picked, and rotation
        // Next(0, 361) returns 0 to 360.
        int n = rnd.Next(1, 5);
        Sprite blood = new Sprite();
        switch (n)
        {
            case 1:
                blood.Texture = new Texture(Game_Assets.AssetManager.Instance.Textures["blood1"]);
                break;
            case 2:
                blood.Texture = new Texture(Game_Assets.AssetManager.Instance.Textures["blood2"]);
                break;
            case 3:
                blood.Texture = new Texture(Game_Assets.AssetManager.Instance.Textures["blood3"]);
                break;
            case 4:
                blood.Texture = new Texture(Game_Assets.AssetManager.Instance.Textures["blood4"]);
                break;
        }
        blood.Origin = new Vector2f(blood.Texture.Size.X / 2, blood.Texture.Size.Y / 2);
        blood.Scale = new Vector2f(0.6f, 0.6f);
        blood.Rotation = rnd.Next(0, 361);

        // The decal is offset radius + 5 local pixels along one of the four local axes.
        int m = rnd.Next(1, 5);
        Vector2f displacement = new Vector2f();
        switch (m)
        {
            case 1:
                displacement = new Vector2f(_collisionSoldierRadius + 5, 0);
                break;
            case 2:
                displacement = new Vector2f(-(_collisionSoldierRadius + 5), 0);
                break;
            case 3:
                displacement = new Vector2f(0, _collisionSoldierRadius + 5);
                break;
            case 4:
                displacement = new Vector2f(0, -(_collisionSoldierRadius + 5));
                break;
        }
        // TransformPoint applies the sprite's rotation and 1.1 scale to this offset. For example,
        // radius 20 gives 25 local pixels, which is 27.5 world pixels from the centre.
        blood.Position = sprite.Transform.TransformPoint(sprite.Origin + displacement);
        bloodSplatter.Add(blood);

        if (hitPoints <= 0)
        {
            hitPoints = 0;
            isDead = true;

            // The corpse image is chosen by comparing the living texture. A texture not listed
            // here keeps its sprite sheet.
            if (_texture == Game_Assets.AssetManager.Instance.Textures["british_infantry_lee_enfield"])
            {
                sprite.Texture = Game_Assets.AssetManager.Instance.Textures["british_infantry_dead"];
            }
            if (_texture == Game_Assets.AssetManager.Instance.Textures["french_infantry_lebel86"] || _texture == Game_Assets.AssetManager.Instance.Textures["french_infantry_chauchat"])
            {
                sprite.Texture = Game_Assets.AssetManager.Instance.Textures["french_infantry_dead"];
            }
            if ((_texture == Game_Assets.AssetManager.Instance.Textures["german_stormtrooper_gewehr98"] || _texture == Game_Assets.AssetManager.Instance.Textures["german_stormtrooper_mp18"]) || _texture == Game_Assets.AssetManager.Instance.Textures["german_stormtrooper_mg08"])
            {
                sprite.Texture = Game_Assets.AssetManager.Instance.Textures["german_stormtrooper_dead"];
            }
            if (_texture == Game_Assets.AssetManager.Instance.Textures["german_infantry_gewehr98"])
            {
                sprite.Texture = Game_Assets.AssetManager.Instance.Textures["german_infantry_dead"];
            }

            // The rect is widened to the whole new texture, and the origin is re-centred on it, so
            // the corpse is drawn as one image at scale 0.4.
            sprite.TextureRect = new IntRect(0, 0, (int)sprite.Texture.Size.X, (int)sprite.Texture.Size.Y);
            sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2, sprite.TextureRect.Height / 2);
            sprite.Scale = new Vector2f(0.4f, 0.4f);
        }

    }

    /// <summary>
    /// Healing is capped at 150, the same limit the constructor applies. It does not check isDead.
    /// </summary>
    internal void Heal(int heal)
    {
        hitPoints += heal;
        if (hitPoints > 150)
        {
            hitPoints = 150;
        }

    }

    /// <summary>
    /// Reserve ammo has no upper limit here. Grenade ammo is added even when hasGrenade is false.
    /// </summary>
    internal void ResupplyAmmo()
    {
        // Resupplies Two Mags
        ammo += magazineMax * 2;
        grenadeAmmo += 2;
    }

    /// <summary>
    /// The texture decides the stats. A texture matched by no branch leaves every field at its
    /// default, such as 0 and a null reloadSound.
    /// </summary>
    internal void SetWeaponStats()
    {
        if (_texture == Game_Assets.AssetManager.Instance.Textures["french_infantry_lebel86"])
        {
            bulletCounterMax = WeaponManager.bulletCounterMax_FRA_rifle;
            bulletCounterAI = WeaponManager.bulletCounterAI_FRA_rifle;
            reloadCounterMax = WeaponManager.reloadCounterMax_FRA_rifle;
            magazine = WeaponManager.magazine_FRA_rifle;
            magazineMax = WeaponManager.magazineMax_FRA_rifle;
            ammo = WeaponManager.ammo_FRA_rifle; // Player Receives 32+8 = 40 Bullets. AI Receive Another Magazine When Their Magazine Is Empty
            damage = WeaponManager.damage_FRA_rifle;
            reloadSound = WeaponManager.Instance.reloadRifle;
        }
        if (_texture == Game_Assets.AssetManager.Instance.Textures["french_infantry_chauchat"])
        {
            bulletCounterMax = WeaponManager.bulletCounterMax_FRA_lmg;
            bulletCounterAI = WeaponManager.bulletCounterAI_FRA_lmg;
            reloadCounterMax = WeaponManager.reloadCounterMax_FRA_lmg;
            magazine = WeaponManager.magazine_FRA_lmg;
            magazineMax = WeaponManager.magazineMax_FRA_lmg;
            ammo = WeaponManager.ammo_FRA_lmg;
            damage = WeaponManager.damage_FRA_lmg;
            reloadSound = WeaponManager.Instance.reloadLMG;
        }
        if (_texture == Game_Assets.AssetManager.Instance.Textures["british_infantry_lee_enfield"])
        {
            bulletCounterMax = WeaponManager.bulletCounterMax_ENG_rifle;
            bulletCounterAI = WeaponManager.bulletCounterAI_ENG_rifle;
            reloadCounterMax = WeaponManager.reloadCounterMax_ENG_rifle;
            magazine = WeaponManager.magazine_ENG_rifle;
            magazineMax = WeaponManager.magazineMax_ENG_rifle;
            ammo = WeaponManager.ammo_ENG_rifle;
            damage = WeaponManager.damage_ENG_rifle;
            reloadSound = WeaponManager.Instance.reloadRifle;
        }
        // The stormtrooper and infantry Gewehr 98 textures share the same German rifle stats.
        if (_texture == Game_Assets.AssetManager.Instance.Textures["german_stormtrooper_gewehr98"] || _texture == Game_Assets.AssetManager.Instance.Textures["german_infantry_gewehr98"])
        {
            bulletCounterMax = WeaponManager.bulletCounterMax_GER_rifle;
            bulletCounterAI = WeaponManager.bulletCounterAI_GER_rifle;
            reloadCounterMax = WeaponManager.reloadCounterMax_GER_rifle;
            magazine = WeaponManager.magazine_GER_rifle;
            magazineMax = WeaponManager.magazineMax_GER_rifle;
            ammo = WeaponManager.ammo_GER_rifle;
            damage = WeaponManager.damage_GER_rifle;
            reloadSound = WeaponManager.Instance.reloadRifle;
        }

        if (_texture == Game_Assets.AssetManager.Instance.Textures["german_stormtrooper_mp18"])
        {
            bulletCounterMax = WeaponManager.bulletCounterMax_GER_smg;
            bulletCounterAI = WeaponManager.bulletCounterAI_GER_smg;
            reloadCounterMax = WeaponManager.reloadCounterMax_GER_smg;
            magazine = WeaponManager.magazine_GER_smg;
            magazineMax = WeaponManager.magazineMax_GER_smg;
            ammo = WeaponManager.ammo_GER_smg;
            damage = WeaponManager.damage_GER_smg;
            reloadSound = WeaponManager.Instance.reloadRifle;
        }
        if (_texture == Game_Assets.AssetManager.Instance.Textures["german_stormtrooper_mg08"])
        {
            bulletCounterMax = WeaponManager.bulletCounterMax_GER_lmg;
            bulletCounterAI = WeaponManager.bulletCounterAI_GER_lmg;
            reloadCounterMax = WeaponManager.reloadCounterMax_GER_lmg;
            magazine = WeaponManager.magazine_GER_lmg;
            magazineMax = WeaponManager.magazineMax_GER_lmg;
            ammo = WeaponManager.ammo_GER_lmg;
            damage = WeaponManager.damage_GER_lmg;
            reloadSound = WeaponManager.Instance.reloadLMG;
        }
    }

    /// <summary>
    /// The shot direction is the normalised vector toward the target's sprite. The counter keeps
    /// rising while reloading, so the first call after a reload can fire at once.
    /// </summary>
    internal void Shoot(float deltaTime, Soldier soldier)
    {
        Vector2f distance = soldier.sprite.Position - sprite.Position;
        Vector2f direction = Game_Utils.Utils.Normalize(distance);
        // The counter counts calls. A bullet is fired once it reaches bulletCounterMax and the
        // magazine is not empty, so an MP18 with 10 fires every tenth call, and after each shot
        // the counter restarts at 0.
        if (bulletCounterAI < bulletCounterMax)
        {
            bulletCounterAI++;
        }

        if (!reloading)
        {
            if (bulletCounterAI >= bulletCounterMax && magazine != 0)
            {
                if (weaponType == WeaponType.Rifle)
                {
                    // The bullet starts collisionSoldier.Radius local units toward the sprite's
                    // negative X from its centre. It is turned by the sprite's rotation and scale
                    // into world space, so it leaves from the soldier's front whatever the facing.
                    bullets.Add(new RifleBullet(sprite.Transform.TransformPoint(sprite.Origin + new Vector2f(-collisionSoldier.Radius, 0)), direction, damage));
                }
                if (weaponType == WeaponType.SMG)
                {
                    bullets.Add(new SMGBullet(sprite.Transform.TransformPoint(sprite.Origin + new Vector2f(-collisionSoldier.Radius, 0)), direction, damage));
                }
                if (weaponType == WeaponType.LMG)
                {
                    bullets.Add(new LMGBullet(sprite.Transform.TransformPoint(sprite.Origin + new Vector2f(-collisionSoldier.Radius, 0)), direction, damage));
                }
                magazine--;
                bulletCounterAI = 0;
            }
        }
    }

    /// <summary>
    /// A reload starts only with an empty magazine and reserve ammo left. Each later call adds one
    /// to reloadCounter, the sound plays when the count reaches 20, and the magazine is filled once
    /// the count reaches reloadCounterMax.
    /// </summary>
    internal void Reload()
    {
        if (magazine == 0 && ammo > 0 && reloading == false)
        {
            reloading = true;
        }
        if (reloading == true)
        {
            if (reloadCounter == 20)
            {
                reloadSound.Volume = 30;
                reloadSound.Play();
            }

            if (reloadCounter < reloadCounterMax)
            {
                reloadCounter++;
            }
            else
            {
                // For example, magazineMax 5, magazine 0 and ammo 40 give r = 5: ammo becomes 35
                // and magazine 5. With ammo 3, the else branch gives magazine 3 and ammo 0.
                int r = magazineMax - magazine; // How Many Ammo Must Be Loaded To Fill Magazine
                if (r < ammo)
                {
                    ammo -= r;
                    magazine += r;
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

    /// <summary>
    /// This sets damage and reserve count but leaves grenadeMag as it is, so a fresh soldier starts
    /// with one grenade ready.
    /// </summary>
    internal void GiveGrenade(int damage, int ammo, string textureCode)
    {
        hasGrenade = true;
        grenadeDamage = damage;
        grenadeAmmo = ammo;
        grenadeTextureCode = textureCode;
    }

    /// <summary>
    /// This only runs while grenades are enabled and the magazine is empty. The refill happens on
    /// the call that finds the counter at 100, that is, the 101st call. With no reserve left, it
    /// adds 0 and starts counting again.
    /// </summary>
    internal void ReloadGrenade()
    {
        if (hasGrenade && grenadeMag == 0)
        {
            if (grenadeReloadCounter < grenadeReloadCounterMax)
            {
                grenadeReloadCounter++;
            }
            else
            {
                int mr = grenadeMagMax - grenadeMag; // How Many Ammo Must Be Loaded To Fill Magazine
                if (mr < grenadeAmmo)
                {
                    grenadeAmmo -= mr;
                    grenadeMag += mr;
                }
                else
                {
                    grenadeMag += grenadeAmmo;
                    grenadeAmmo = 0;
                }
                grenadeReloadCounter = 0;
            }
        }
    }

    /// <summary>
    /// Each bullet moves by its velocity times deltaTime. It is then removed on the first of:
    /// leaving the window, touching a map block, touching a tank, or touching a living soldier
    /// other than its shooter. Only the soldier case deals damage. After each removal, i is
    /// decremented so that the bullet shifted into slot i is not skipped.
    /// </summary>
    internal void HandleBullets(float deltaTime, List<Soldier> soldiers, List<Tank> tanks, List<Map> bulletBlock)
    {
        for (int i = 0; i < bullets.Count(); i++)
        {
            bullets[i].sprite.Position = bullets[i].sprite.Position + (bullets[i].currVelocity * deltaTime);
            if ((bullets[i].sprite.Position.X < 0) || (bullets[i].sprite.Position.X > Game_Data.Game.WIDTH) || (bullets[i].sprite.Position.Y < 0) || (bullets[i].sprite.Position.Y > Game_Data.Game.HEIGHT))
            {
                bullets.Remove(bullets[i]);
                i--;
            }
            else
            {
                bool hit = false;
                for (int k = 0; k < bulletBlock.Count(); k++)
                {
                    if (CollisionTester.PixelPerfectTest(bullets[i].sprite, bulletBlock[k].sprite))
                    {
                        bullets.Remove(bullets[i]);
                        i--;
                        hit = true;
                        break;
                    }
                }
                if (!hit)
                {
                    for (int m = 0; m < tanks.Count(); m++)
                    {
                        if (CollisionTester.PixelPerfectTest(bullets[i].sprite, tanks[m].sprite))
                        {
                            bullets.Remove(bullets[i]);
                            i--;
                            hit = true;
                            break;
                        }
                    }
                    if (!hit)
                    {
                        for (int j = 0; j < soldiers.Count(); j++)
                        {
                            if (CollisionTester.PixelPerfectTest(bullets[i].sprite, soldiers[j].soldierCircle) && !(soldiers[j].isDead) && soldiers[j] != this)
                            {
                                soldiers[j].TakeDamage(bullets[i].bulletDamage);
                                // The player sounds are chosen after TakeDamage, so the killing
                                // shot plays the death sound instead of the hurt sound.
                                if (soldiers[j] is PlayerSoldier && soldiers[j].isDead)
                                {
                                    Game_Assets.AssetManager.Instance.Sounds["PlayerDeath"].Play();
                                }
                                else if (soldiers[j] is PlayerSoldier)
                                {
                                    Game_Assets.AssetManager.Instance.Sounds["PlayerHurt"].Play();
                                }
                                bullets.Remove(bullets[i]);
                                i--;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grenades are moved first, and each one stops once it reaches its target, leaves the window
    /// or collides. Once stopped, it explodes when grenadeTimer is at or below 1 and is replaced by
    /// an Explosion at its position. Explosions are then advanced, and each one is removed after
    /// expCounterMax calls.
    /// </summary>
    internal void HandleGrenades(float deltaTime, List<Soldier> soldiers, List<Tank> tanks, List<Map> bulletBlock)
    {
        for (int i = 0; i < grenades.Count(); i++)
        {
            grenades[i].Travel(deltaTime);
            Vector2f distance = grenades[i].target - grenades[i].sprite.Position;
            // A grenade that has passed its target during this frame's step is put back on it, so
            // it stops there whatever the frame rate.
            if (Game_Utils.Utils.Dot(distance, grenades[i].currVelocity) < 0)
            {
                grenades[i].sprite.Position = grenades[i].target;
                distance = new Vector2f(0, 0);
            }
            // A grenade stops within 5 pixels of its target.
            if (Game_Utils.Utils.Magnitude(distance) <= 5.0f)
            {
                grenades[i].Stop(deltaTime);
                if (grenades[i].grenadeTimer <= 1.0f)
                {
                    grenades[i].grenadeTimer = 0;
                    explosions.Add(new Explosion(grenades[i].sprite.Position, grenades[i].bulletDamage, expScale));
                    grenades.Remove(grenades[i]);
                    i--;
                }
            }
            else if ((grenades[i].sprite.Position.X < 0) || (grenades[i].sprite.Position.X > Game_Data.Game.WIDTH) || (grenades[i].sprite.Position.Y < 0) || (grenades[i].sprite.Position.Y > Game_Data.Game.HEIGHT))
            {
                grenades[i].Stop(deltaTime);
                if (grenades[i].grenadeTimer <= 1.0f)
                {
                    grenades[i].grenadeTimer = 0;
                    explosions.Add(new Explosion(grenades[i].sprite.Position, grenades[i].bulletDamage, expScale));
                    grenades.Remove(grenades[i]);
                    i--;
                }
            }
            else
            {
                // collided stays true once set, so later frames skip these tests and go straight
                // to the stop and timer check.
                for (int k = 0; k < bulletBlock.Count(); k++)
                {
                    if (CollisionTester.PixelPerfectTest(grenades[i].grenadeCollider, bulletBlock[k].sprite) && !grenades[i].collided)
                    {
                        grenades[i].collided = true;
                        break;
                    }
                }
                for (int j = 0; j < soldiers.Count(); j++)
                {
                    if (CollisionTester.PixelPerfectTest(grenades[i].grenadeCollider, soldiers[j].soldierCircle) && !(soldiers[j].isDead) && !grenades[i].collided && soldiers[j] != this)
                    {
                        grenades[i].collided = true;
                        break;
                    }
                }
                for (int m = 0; m < tanks.Count(); m++)
                {
                    // A live tank is hit through its turret sprite, and a dead tank through its
                    // hull sprite.
                    if (CollisionTester.PixelPerfectTest(grenades[i].grenadeCollider, tanks[m].tankTurretSprite) && !(tanks[m].isDead) && !grenades[i].collided)
                    {
                        grenades[i].collided = true;
                        break;
                    }
                    if (CollisionTester.PixelPerfectTest(grenades[i].grenadeCollider, tanks[m].sprite) && tanks[m].isDead && !grenades[i].collided)
                    {
                        grenades[i].collided = true;
                        break;
                    }
                }
                if (grenades[i].collided)
                {
                    grenades[i].Stop(deltaTime);
                    if (grenades[i].grenadeTimer <= 1.0f)
                    {
                        grenades[i].grenadeTimer = 0;
                        explosions.Add(new Explosion(grenades[i].sprite.Position, grenades[i].bulletDamage, expScale));
                        grenades.Remove(grenades[i]);
                        i--;
                    }
                }
            }
        }
        // An explosion added earlier in this same call already gets its first Explode here, before
        // the next frame.
        for (int i = 0; i < explosions.Count(); i++)
        {
            explosions[i].Explode(deltaTime, soldiers, tanks);
            explosions[i].expCounter++;

            if (explosions[i].expCounter >= explosions[i].expCounterMax)
            {
                explosions.Remove(explosions[i]);
                i--;
            }
        }
    }
}
