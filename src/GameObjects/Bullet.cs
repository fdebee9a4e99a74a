/*
 * Projectile types for the game. Each subclass constructor picks its own sound, texture, speed and
 * volume, plays the shot sound at once, and stores the firing direction scaled by its speed in
 * currVelocity. The Bullet base holds only that state and the damage value passed in. Grenade adds
 * a spin, a circular collider sprite and a red countdown text. Callers move a grenade with Travel,
 * switch to Stop to freeze it and tick its fuse, and use Draw to show the grenade with its timer.
 */
using System;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using G = Game_Assets;

namespace GameObjects
{
    internal class Bullet : GameObject
    {
        // attributes
        protected Sound _gunSound;
        public Vector2f currVelocity;
        public int bulletDamage;
        protected float speed;

        public Bullet()
        {

        }
    }

    internal class RifleBullet : Bullet
    {
        // constructor
        public RifleBullet(Vector2f position, Vector2f velocity, int damage)
        {
            _gunSound = G.AssetManager.Instance.Sounds["RifleShot"];
            _texture = G.AssetManager.Instance.Textures["BulletRifle"];
            sprite = new Sprite(_texture);
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            // This runs before sprite.Position is assigned, so the first argument is the sprite's
            // default position rather than the spawn point; every bullet constructor below uses
            // the same order.
            sprite.Rotation = Game_Utils.Utils.AngleBetween(sprite.Position, (velocity));
            bulletDamage = damage;
            speed = 1000;

            sprite.Position = position;

            _gunSound.Volume = 30;
            _gunSound.Play();

            // velocity is scaled but not normalized here, so a direction of (0.6, 0.8) becomes
            // (600, 800) at speed 1000; the result's length equals speed only when velocity has
            // length 1.
            currVelocity = velocity * speed;
        }
    }

    internal class SMGBullet : Bullet
    {
        // constructor
        public SMGBullet(Vector2f position, Vector2f velocity, int damage)
        {
            _gunSound = G.AssetManager.Instance.Sounds["SMGShot"];
            _texture = G.AssetManager.Instance.Textures["BulletSMG"];
            sprite = new Sprite(_texture);
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            sprite.Rotation = Game_Utils.Utils.AngleBetween(sprite.Position, (velocity));
            bulletDamage = damage;
            speed = 1300;

            sprite.Position = position;

            _gunSound.Volume = 50;
            _gunSound.Play();

            currVelocity = velocity * speed;
        }
    }

    internal class LMGBullet : Bullet
    {
        // constructor
        public LMGBullet(Vector2f position, Vector2f velocity, int damage)
        {
            _gunSound = G.AssetManager.Instance.Sounds["LMGShot"];
            _texture = G.AssetManager.Instance.Textures["BulletLMG"];
            sprite = new Sprite(_texture);
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            sprite.Rotation = Game_Utils.Utils.AngleBetween(sprite.Position, (velocity));
            bulletDamage = damage;
            speed = 1200;

            sprite.Position = position;

            _gunSound.Volume = 50;
            _gunSound.Play();

            currVelocity = velocity * speed;
        }

    }

    internal class TankShell : Bullet
    {
        //constructor
        public TankShell(Vector2f position, Vector2f velocity, int damage)
        {
            _gunSound = G.AssetManager.Instance.Sounds["ShellShot"];
            _texture = G.AssetManager.Instance.Textures["BulletTankShell"];
            sprite = new Sprite(_texture);
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            sprite.Rotation = Game_Utils.Utils.AngleBetween(sprite.Position, (velocity));
            bulletDamage = damage;
            speed = 1200;

            sprite.Position = position;

            _gunSound.Volume = 20;
            _gunSound.Play();

            currVelocity = velocity * speed;

        }

    }

    internal class Grenade : Bullet
    {
        //attributes
        private Text timer;
        public Sprite grenadeCollider;
        public Vector2f target;
        public int rotationSpeed;
        public bool collided = false;
        public float grenadeTimer = 3.0f;

        // constructor 
        public Grenade(Vector2f position, Vector2f velocity, string texture, int damage, Vector2f destination)
        {
            _gunSound = G.AssetManager.Instance.Sounds["GrenadeThrow"];
            _texture = G.AssetManager.Instance.Textures[texture];
            sprite = new Sprite(_texture);
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            // The grenade is drawn at 30% of its texture size; the collider copies this scale so
            // its circle matches the visible grenade.
            sprite.Scale = new Vector2f(0.3f, 0.3f);

            grenadeCollider = new Sprite(G.AssetManager.Instance.Textures["GrenadeCircle"]);
            grenadeCollider.Origin = new Vector2f(G.AssetManager.Instance.Textures["GrenadeCircle"].Size.X / 2, G.AssetManager.Instance.Textures["GrenadeCircle"].Size.Y / 2);
            grenadeCollider.Scale = sprite.Scale;

            bulletDamage = damage;
            speed = 600;
            rotationSpeed = 400;

            sprite.Position = position;

            _gunSound.Volume = 70;
            _gunSound.Play();

            target = destination;
            currVelocity = velocity * speed;

            timer = new Text();
            timer.Font = G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"];
            timer.CharacterSize = 30;
            timer.FillColor = Color.Red;
            timer.OutlineThickness = 2;
        }

        public void Travel(float deltaTime)
        {
            // Displacement is currVelocity times the frame time. At speed 600 with a unit
            // direction and a 0.016 s frame, the grenade moves 9.6 units and spins 6.4 degrees.
            sprite.Position += currVelocity * deltaTime;
            // The collider follows the grenade only from the first Travel call; until then it sits
            // at its default position.
            grenadeCollider.Position = sprite.Position;
            sprite.Rotation += rotationSpeed * deltaTime;

            timer.Position = sprite.Position +  new Vector2f( 0, -50);
        }
        public void Stop(float deltaTime)
        {
            // Speed and spin are zeroed on each call, which keeps a stopped grenade still. The
            // fuse counts down by the frame time and is not clamped at zero here.
            rotationSpeed = 0;
            currVelocity = new Vector2f(0,0);

            grenadeTimer -= deltaTime;
            // MathF.Round rounds half to even, so 2.4 shows "2", 2.6 shows "3" and 2.5 shows "2".
            timer.DisplayedString = $"{MathF.Round(grenadeTimer)}";

        }
        public void Draw(RenderWindow window)
        {

            // The collider sprite is not drawn, and the timer text shows whatever Stop last wrote
            // into it.
            window.Draw(sprite);
            window.Draw(timer);

        }

    }

}
