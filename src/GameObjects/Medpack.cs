/*
 * Healing pickup: a centered sprite at the given point plus a rectangle hitbox of the same texture
 * size, origin and position; only the sprite is drawn.
 */
using SFML.Graphics;
using SFML.System;
using G = Game_Assets;

namespace GameObjects
{
    internal class Medpack : GameObject // Collectible provides the player with healing
    {
        // attributes
        public RectangleShape rect;
        public int healing = 50;

        // Constructor
        public Medpack(Vector2f position)
        {
            // Setup texture 
            _texture = G.AssetManager.Instance.Textures["medpack"];
            sprite = new Sprite(_texture);
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            sprite.Position = position;

            // initialize hitboxes 
            rect = new RectangleShape((Vector2f)sprite.Texture.Size);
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
