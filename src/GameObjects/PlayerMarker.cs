/*
 * Shows a sprite centered on a given position that fades out as FadeOut is called repeatedly.
 */
using Game_Assets;
using Game_Utils;

using SFML.System;
using SFML.Graphics;

namespace GameObjects
{
    class PlayerMarker : GameObject
    {
        public double a = 255;
        public PlayerMarker(Vector2f position)
        {
            _texture = AssetManager.Instance.Textures["PlayerMarker"];
            sprite = new Sprite(_texture);

            // Centering the origin makes position and rotation refer to the texture's middle.
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            sprite.Position = position;
        }

        /// <summary>
        /// a starts at 255 and drops by 1.5 each call, so the 171st call sets alpha 0 and leaves a
        /// at -1.5; later calls do nothing.
        /// </summary>
        public void FadeOut()
        {
            if(a >= 0)
            {
                Color transparency = new()
                {
                    R = 255,
                    G = 255,
                    B = 255,
                    A = (byte)a
                };
                sprite.Color = transparency;
                a -= 1.5f;
            }
        }

        public void Draw(RenderWindow window)
        {
            window.Draw(sprite);
        }
    }
}
