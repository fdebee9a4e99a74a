/*
 * Pickup placed at a given point: a sprite and a rectangle hitbox of the same texture size share
 * one centered origin and position, and Draw renders only the sprite.
 */
using SFML.Graphics;
using SFML.System;

namespace GameObjects
{
    internal class Ammopack : GameObject
    {
        // attributes
        public RectangleShape rect;
        public int healing = 50;

        public Ammopack(Vector2f position)
        {
            // Setup texture 
            _texture = Game_Assets.AssetManager.Instance.Textures["ammopack"];
            sprite = new Sprite(_texture);
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            sprite.Position = position;

            // initialize hitboxes 
            rect = new RectangleShape((Vector2f)sprite.Texture.Size);
            // Integer halving of the texture size puts the origin at the center; a 33x21 texture
            // gives (16, 10).
            rect.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            rect.Position = sprite.Position;

        }

        public void Update()
        {
            

        }

        public void Draw(RenderWindow window)
        {
            window.Draw(sprite);
        }

    }
}
