using SFML.Graphics;
using SFML.System;
using G = Game_Assets;
using GameStates;

namespace GameObjects
{
    /// <summary>
    /// Text lines are stacked 40 pixels apart below the given position. The grenade line exists
    /// only if the soldier had grenades at construction.
    /// </summary>
    internal class Hud : GameObject // Heads Up Display: Used to show Ammo, Health and other information about the player and the game
    {
        // Attributes
        protected Font _font;
        protected Text _hitPoints;
        protected Text _magazine;
        protected Text _grenade;
        protected bool hasGrenade = false;
        uint size = 25;


        // constructor
        public Hud(Vector2f position, Soldier soldier)
        {
            _font = G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"];

            _hitPoints = new Text();
            _hitPoints.Font = _font;
            _hitPoints.CharacterSize = size;
            _hitPoints.OutlineColor = Color.Black;
            _hitPoints.OutlineThickness = 3;
            _hitPoints.Position = position;
            _hitPoints.DisplayedString = "HP: " + soldier.hitPoints.ToString();

            _magazine = new Text();
            _magazine.Font = _font;
            _magazine.CharacterSize = size;
            _magazine.OutlineColor = Color.Black;
            _magazine.OutlineThickness = 3;
            _magazine.Position = position + new Vector2f(0, 1) * 40;
            _magazine.DisplayedString = $"Ammo: {soldier.magazine}/{soldier.ammo}";

            // hasGrenade is fixed here. Update and Draw touch _grenade only when it is set, since
            // otherwise _grenade is never created.
            if (soldier.hasGrenade)
            {
                hasGrenade = true;

                _grenade = new Text();
                _grenade.Font = _font;
                _grenade.CharacterSize = size;
                _grenade.OutlineColor = Color.Black;
                _grenade.OutlineThickness = 3;
                _grenade.Position = position + new Vector2f(0, 1) * 80;
                _grenade.DisplayedString = $"Grenades: {soldier.grenadeMag}/{soldier.grenadeAmmo}";
            }
            

        }

        #region Methods

        public void Update(Soldier soldier)
        {
            // Provide updates to soldier-specific information about the health and ammo that the player currently has 
            _hitPoints.DisplayedString = "HP: " + soldier.hitPoints.ToString();
            _magazine.DisplayedString = $"Ammo: {soldier.magazine}/{soldier.ammo}";

            // update fill info based off of health and ammo information of a soldier
            if (soldier.hitPoints > 50)
            { _hitPoints.FillColor = Color.White; }
            if (soldier.hitPoints > 125)
            { _hitPoints.FillColor = Color.Green; }
            if (soldier.hitPoints <= 50)
            { _hitPoints.FillColor = Color.Yellow; }
            if (soldier.hitPoints <= 25)
            { _hitPoints.FillColor = Color.Red; }

            // update magazine and ammo information
            if (soldier.ammo <= soldier.magazineMax)
            { _magazine.FillColor = Color.Red; }
            else
            { _magazine.FillColor = Color.White; }

            // update grenade information if a soldier has grenades
            if (hasGrenade)
            {
                _grenade.DisplayedString = $"Grenades: {soldier.grenadeMag}/{soldier.grenadeAmmo}";

                // Red at one grenade left or none.
                if(soldier.grenadeAmmo <= 1) 
                { _grenade.FillColor = Color.Red; }
                else 
                { _grenade.FillColor = Color.White; }
            }
        }

        // Draw method to draw the text onto the window
        public void Draw(RenderWindow window)
        {
            window.Draw(_hitPoints);
            window.Draw(_magazine);

            if (hasGrenade)
            {
                window.Draw(_grenade);
            }
        }

        // Set hud position
        public void SetPosition(Vector2f position)
        {
            _hitPoints.Position = position;
            _magazine.Position = position + new Vector2f(0, 1) * 40;
            if (hasGrenade)
            {
                _grenade.Position = position + new Vector2f(0, 1) * 80;
            }
        }

        #endregion
    }
}
