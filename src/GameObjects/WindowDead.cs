/*
 * Shows a centred panel from the "dead" texture with Yes and No buttons. Draw paints the buttons
 * after the panel so they sit on top. Update does nothing, and the buttons are public so callers
 * can check them.
 */
using Game_Assets;
using GameButton;
using SFML.Graphics;
using SFML.System;

namespace GameObjects
{
    internal class WindowDead : GameObject
    {
        public Button buttonYes;
        public Button buttonNo;
        public WindowDead(RenderWindow window, Vector2f position)
        {
            _texture = AssetManager.Instance.Textures["dead"];
            sprite = new Sprite(_texture);
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            sprite.Position = position;
            // Both buttons sit 100 pixels below the centre, one a quarter of the texture width to
            // each side; a texture 800 pixels wide puts them 200 pixels left and right.
            buttonYes = new Button("Yes", sprite.Position + new Vector2f(-_texture.Size.X /4.0f, 0.0f) +new Vector2f(0, 1) * 100, new Vector2f(200, 75), Color.White, Color.Black, Color.Black, 75, AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], window);
            buttonNo = new Button("No", sprite.Position + new Vector2f(_texture.Size.X / 4.0f, 0.0f) + new Vector2f(0, 1) * 100, new Vector2f(200, 75), Color.White, Color.Black, Color.Black, 75, AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], window);
        }

        public void Update()
        {

        }

        public void Draw(RenderWindow window)
        {
            window.Draw(sprite);
            buttonYes.Draw(window);
            buttonNo.Draw(window);
        }
    }
}
