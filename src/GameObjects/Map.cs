/*
 * Static image drawn centered on a given point; the visible flag lets a caller keep the map loaded
 * while Draw skips it.
 */
using SFML.Graphics;
using SFML.System;
using G = Game_Assets;

namespace GameObjects
{
    internal class Map : GameObject // Visuals for the map in the game
    {
        // ATtributes
        protected Texture _mapTexture;

        public bool visible = true;

        // Constructor
        public Map(string texture, Vector2f position)
        {
            // Setup texture 
            _mapTexture = G.AssetManager.Instance.Textures[texture];
            sprite = new Sprite(_mapTexture);
            sprite.Position = position;
            // Integer halving of the texture size centers the image on its position.
            sprite.Origin = new Vector2f(_mapTexture.Size.X / 2, _mapTexture.Size.Y / 2);


        }

        public void Draw(RenderWindow window)
        {
            if (this.visible) window.Draw(sprite);
        }
    }
}
