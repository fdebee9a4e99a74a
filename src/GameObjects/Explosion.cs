/*
 * Short-lived blast effect. The constructor slices a 9-frame sprite strip, plays the explosion
 * sound and creates one circular collider sized by the scale multiplier. Each Explode call damages
 * living soldiers and tanks whose collision circles touch that collider, removes the collider, and
 * advances the animation, so damage is dealt on the first call only. Draw shows the current frame
 * plus any collider still in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using G = Game_Assets;
using Game_Utils;
using SyriLio.SFML.SimpleCollision;

namespace GameObjects
{
    internal class Explosion : GameObject
    {
        // Attributes
        private Sound sound;
        public enum AnimationType
        {
            Explode = 0,
        }
        protected const int TILING_X = 9;
        protected const int TILING_Y = 1;
        protected const int SPEED = 200;
        protected const int ANIMATIONSPEED = 10;
        protected float _animationTime;
        protected int _animationFrame;
        protected int _maxFrames;
        public int expCounter = 0; // Explode Counter 
        public int expCounterMax = 50;

        protected int[] _animationTypeFramesCount = { 9 };
        public AnimationType currentAnimation = AnimationType.Explode;

        // damage from explosion
        private int damageExp;
        private List<ExplosionCollider> explosions = new List<ExplosionCollider>();

        private int counter = 0;

        // Constructor
        public Explosion(Vector2f position, int damage, float scaleMultiplier)
        {
            // Setup sprite
            sound = G.AssetManager.Instance.Sounds["Explosion"];
            _texture = G.AssetManager.Instance.Textures["Explosion"];
            sprite = new Sprite(_texture);
            // The texture is a strip of TILING_X columns by TILING_Y rows, so a 900x100 sheet
            // gives a 100x100 first frame; the origin below centers that frame, not the whole
            // sheet.
            sprite.TextureRect = new IntRect(0, 0, sprite.TextureRect.Width / TILING_X, sprite.TextureRect.Height / TILING_Y);
            sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2, sprite.TextureRect.Height / 2);
            sprite.Scale = new Vector2f(scaleMultiplier, scaleMultiplier);
            sprite.Position = position;

            // set up 
            damageExp = damage;

            // sound 
            sound.Volume = 50;
            sound.Play();

            // explosion collider
            explosions.Add(new ExplosionCollider(position, scaleMultiplier));
        }

        #region Methods
        public void Explode(float deltaTime , List<Soldier> soldiers, List<Tank> tanks)
        {
            counter++;

            if (explosions.Count() > 0)
            {
                foreach (var soldier in soldiers)
                {
                    // Only the first collider in the list is tested, and the isDead check keeps
                    // dead targets from taking further damage.
                    if (CollisionTester.CircleShapeTest(soldier.collisionSoldier, explosions[0].expCollider))
                    {
                        if (!soldier.isDead)
                        {
                            soldier.TakeDamage(damageExp);
                        }
                    }
                }
                foreach (var tank in tanks)
                {
                    if (CollisionTester.CircleShapeTest(tank.collisionTurret , explosions[0].expCollider))
                    {
                        if (!tank.isDead)
                        {
                            tank.TakeDamage(damageExp);
                        }
                    }
                }
            }

            // counter was just incremented from zero, so this branch runs on every call: the
            // collider is removed after one pass, and later calls only animate.
            if (counter >= 1)
            {
                if (explosions.Count() != 0)
                {
                    explosions.Remove(explosions[0]);
                }
                counter = 0;
            }


            // update animate explosion
            SpriteAnimation(deltaTime, currentAnimation);
        }

        public void Draw(RenderWindow window)
        {
            window.Draw(sprite);

            foreach (var exp in explosions)
            {
                exp.Draw(window);
            }
        }

        public void SpriteAnimation(float deltaTime, AnimationType animation)
        {
            // _animationTime grows by ten frames per second and wraps modulo the frame count.
            // After 0.35 s it is 3.5, which gives frame 3 and a source x of 3 times the frame
            // width. The row comes from the animation argument, which is 0 for Explode.
            _maxFrames = _animationTypeFramesCount[(int)currentAnimation];
            _animationTime += deltaTime * ANIMATIONSPEED;
            _animationFrame = (int)_animationTime % _maxFrames;
            int tx = _animationFrame * sprite.TextureRect.Width;
            int ty = ((int)animation) * sprite.TextureRect.Height;
            sprite.TextureRect = new IntRect(tx, ty, sprite.TextureRect.Width, sprite.TextureRect.Height);
        }
        #endregion
    }

    internal class ExplosionCollider : GameObject
    {
        //attributes
        public CircleShape expCollider;

        //Constructor
        public ExplosionCollider(Vector2f position, float scaleMultiplier)
        {
            // The radius is 55 units times the scale, e.g. 110 at scale 2; centering the origin
            // makes the position the circle's center.
            this.expCollider = new CircleShape(55*scaleMultiplier);
            this.expCollider.Origin = new Vector2f(expCollider.Radius, expCollider.Radius);
            expCollider.Position = position;

        }
        public void Draw(RenderWindow window)
        {
            Utils.DrawCircle(window, expCollider.Position, (int)expCollider.Radius, Color.Transparent, Color.Green);
        }
    }
}
