/*
 * Abstract base for the game's screens: Initialize stores the shared window, and Load, Update and
 * Draw are empty hooks that subclasses override and the frame loop calls.
 */
using SFML.Graphics;
using SFML.System;

namespace GameStates
{
    public abstract class GameState
    {
        public static Vector2f screenCenter = new Vector2f(Game_Data.Game.WIDTH / 2, Game_Data.Game.HEIGHT / 2);

        protected RenderWindow windowState;

        public virtual void Initialize(RenderWindow window)
        {
            windowState = window;
        }
        public virtual void Load()
        {

        }
        public virtual void Update(float deltaTime)
        {

        }
        public virtual void Draw()
        {

        }
    }
}
