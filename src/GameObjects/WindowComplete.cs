/*
 * Shows a panel from the "complete" texture centred on the given position, with an OK button 100
 * pixels below the centre. Draw paints the panel and then the button. Update does nothing, and the
 * button is public so callers can test it.
 */
using GameButton;
using Game_Assets;
using SFML.Graphics;
using SFML.System;

namespace GameObjects
{
    internal class WindowComplete : GameObject
    {
        public Button button;
        public WindowComplete(RenderWindow window, Vector2f position)
        {
            _texture = AssetManager.Instance.Textures["complete"];
            sprite = new Sprite(_texture);
            sprite.Origin = new Vector2f(_texture.Size.X / 2, _texture.Size.Y / 2);
            sprite.Position = position;
            button = new Button("OK", sprite.Position + new Vector2f(0, 1) * 100, new Vector2f(300, 100), Color.White, Color.Black, Color.Black, 100, AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], window);
        }

        public void Update()
        {

        }

        public void Draw(RenderWindow window)
        {
            window.Draw(sprite);
            button.Draw(window);
        }
    }
}
