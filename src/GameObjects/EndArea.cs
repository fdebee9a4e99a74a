using SyriLio.SFML.SimpleCollision;
using SFML.Graphics;
using SFML.System;

namespace GameObjects
{
    /// <summary>
    /// A marker that flashes between two translucent colors.
    /// </summary>
    internal class EndArea : GameObject // Used by level 3 to signal when player leaves the map
    {
        // Attributes
        public RectangleShape box { get; protected set; }
        protected Font _font;
        protected Text _text;
        private Color color1 = new Color() { R = 240, G = 230, B = 140, A = 155 };
        private Color color2 = new Color() { R = 255, G = 255, B = 224, A = 155 };
        private Color color3 = new Color() { R = 255, G = 255, B = 255, A = 200 };

        /// <summary>
        /// Starting at 10, above the threshold of 5, makes the first Update flip the color
        /// immediately.
        /// </summary>
        private int spawnCounter = 10;

        // Constructor
        public EndArea(Vector2f position)
        {
            // Set up box
            box = new RectangleShape(new Vector2f(75, 75));
            box.Origin = new Vector2f(box.Size.X / 2, box.Size.Y / 2);  // origin at center

            box.Position = position;
            box.FillColor = color1;


            // Set up text 
            _font = Game_Assets.AssetManager.Instance.Fonts["PASTI-Regular"];
            _text = new Text();
            _text.Font = _font;
            _text.CharacterSize = 25;
            _text.FillColor = color3;
            _text.DisplayedString = "This\nWay";

        }

        public void Update()
        {
            // set text position
            _text.Position = box.Position - new Vector2f(_text.GetGlobalBounds().Width / 2, _text.GetGlobalBounds().Height / 2) + new Vector2f(0, -4);

            // After each reset the counter climbs 0 to 5, so the color flips once every 5 Update
            // calls.
            if (spawnCounter < 5)
            {
                spawnCounter++;
            }

            // Wait for the timer to run out before calling an update or else it'll pretty much be a never ending loop 
            if (spawnCounter >= 5)
            {
                spawnCounter = 0; // Reset the timer

                if (box.FillColor == color1)
                {
                    box.FillColor = color2;
                }
                else
                {
                    box.FillColor = color1;
                }
            }

        }

        public void Draw(RenderWindow window)
        {
            window.Draw(box);
            window.Draw(_text);

        }

    }
}
