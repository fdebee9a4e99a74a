/*
 * Title screen with three button groups: main, level select and controls. Load builds every button
 * and the four images centered on the screen, then marks only the main buttons active. Update
 * wires click handlers that either swap which group is active and which overlay is visible, or
 * hand a level choice to the level manager. Draw layers the images beneath whichever buttons are
 * active.
 */
using SFML.Graphics;
using SFML.System;
using G = Game_Assets;
using GameButton;
using GameObjects;

namespace GameStates
{
    internal class MainMenu : GameState
    {
        // Game Objects..............................................................................
        private Map? background;
        private Map? title;
        private Map? levels;
        private Map? controls;

        // List of game buttons in main menu
        public List<Button> buttonsMain;
        public List<Button> buttonsLevels;
        public List<Button> buttonsControls;

        // Text Size................................................................................
        private uint fontSizeMain = 50;
        private Vector2f textSizeMain = new Vector2f(300, 75);

        private uint fontSizeLevels = 75;
        private Vector2f textSizeLevels = new Vector2f(400, 100);

        public override void Initialize(RenderWindow window)
        {
            base.Initialize(window);
            // Load reads the inherited screenCenter and windowState, so the base setup runs first.
            Load();
        }

        public override void Load()
        {
            // Each Load creates fresh lists, so calling it again rebuilds the menu instead of
            // appending duplicates.
            buttonsMain = new List<Button>();
            buttonsLevels = new List<Button>();
            buttonsControls = new List<Button>();

            background = new Map("MainMenuBackground", screenCenter);
            title = new Map("Title", screenCenter);
            levels = new Map("Levels", screenCenter);
            controls = new Map("Controls", screenCenter);

            // The levels and controls overlays start hidden; the Play and Controls handlers reveal
            // them.
            levels.visible = false;
            controls.visible = false;

            // Main buttons stack in 100-unit steps below the center, at +100, +200 and +300.
            buttonsMain.Add(new Button("Play", screenCenter + new Vector2f(0, 100), textSizeMain, Color.White, Color.Black, Color.Black, fontSizeMain, G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], windowState));
            buttonsMain.Add(new Button("Controls", screenCenter + new Vector2f(0, 200), textSizeMain, Color.White, Color.Black, Color.Black, fontSizeMain, G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], windowState));
            buttonsMain.Add(new Button("Quit", screenCenter + new Vector2f(0, 300), textSizeMain, Color.White, Color.Black, Color.Black, fontSizeMain, G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], windowState));

            // Level buttons spread around the center at half-width offsets. With screenCenter at
            // (960, 540) they sit at x 480, 960 and 1440, each 200 below the center.
            buttonsLevels.Add(new Button("Level 1", screenCenter + new Vector2f(-screenCenter.X / 2, 200), textSizeLevels, Color.White, Color.Black, Color.Black, fontSizeLevels, G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], windowState));
            buttonsLevels.Add(new Button("Level 2", screenCenter + new Vector2f(0, 200), textSizeLevels, Color.White, Color.Black, Color.Black, fontSizeLevels, G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], windowState));
            buttonsLevels.Add(new Button("Level 3", screenCenter + new Vector2f(screenCenter.X / 2, 200), textSizeLevels, Color.White, Color.Black, Color.Black, fontSizeLevels, G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], windowState));
            buttonsLevels.Add(new Button("Back", screenCenter + new Vector2f(0, 400), textSizeMain, Color.White, Color.Black, Color.Black, fontSizeMain, G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], windowState));

            buttonsControls.Add(new Button("Back", screenCenter + new Vector2f(0, 400), textSizeMain, Color.White, Color.Black, Color.Black, fontSizeMain, G.AssetManager.Instance.Fonts["AA Clobberin Time Smooth"], windowState));

            // Only the main group starts active, and Draw skips inactive buttons.
            foreach (var b in buttonsLevels)
            {
                b.active = false;
            }

            foreach (var b in buttonsControls)
            {
                b.active = false;
            }
        }

        public override void Update(float deltaTime)
        {
            // Handlers are reassigned on every Update call, replacing the previous ones. The
            // indexes follow the order of the Add calls in Load, so reordering those calls changes
            // which button does what.
            buttonsMain[0].onClick = () =>
            {
                foreach (var b in buttonsMain)
                {
                    b.active = false;
                }
                foreach (var b in buttonsLevels)
                {
                    b.active = true;
                }

                // Play hides the main buttons and shows the level buttons with their overlay; the
                // Back button at index 3 is the way out.
                levels.visible = true;
            };

            buttonsMain[1].onClick = () =>
            {
                foreach (var b in buttonsMain)
                {
                    b.active = false;
                }
                foreach (var b in buttonsControls)
                {
                    b.active = true;
                }

                controls.visible = true;
            };

            buttonsMain[2].onClick = () =>
            {
                windowState.Close();
            };

            buttonsLevels[0].onClick = () =>
            {
                // Selecting a level only sets the manager's flag and target state, then
                // deactivates both groups; the levels overlay stays visible.
                Levels.LevelManager.Instance.stateChange = true;
                Levels.LevelManager.Instance.currentGameState = GameStateEnum.Level_1;
                foreach (var b in buttonsMain)
                {
                    b.active = false;
                }

                foreach (var b in buttonsLevels)
                {
                    b.active = false;
                }
            };

            buttonsLevels[1].onClick = () =>
            {
                Levels.LevelManager.Instance.stateChange = true;
                Levels.LevelManager.Instance.currentGameState = GameStateEnum.Level_2;
                foreach (var b in buttonsMain)
                {
                    b.active = false;
                }

                foreach (var b in buttonsLevels)
                {
                    b.active = false;
                }
            };

            buttonsLevels[2].onClick = () =>
            {
                Levels.LevelManager.Instance.stateChange = true;
                Levels.LevelManager.Instance.currentGameState = GameStateEnum.Level_3;
                foreach (var b in buttonsMain)
                {
                    b.active = false;
                }

                foreach (var b in buttonsLevels)
                {
                    b.active = false;
                }
            };

            // Back reverses Play: it reactivates the main group and hides the levels overlay.
            buttonsLevels[3].onClick = () =>
            {
                foreach (var b in buttonsMain)
                {
                    b.active = true;
                }

                foreach (var b in buttonsLevels)
                {
                    b.active = false;
                }

                levels.visible = false;

            };

            // The controls Back button does the same for the controls group and its overlay.
            buttonsControls[0].onClick = () =>
            {
                foreach (var b in buttonsMain)
                {
                    b.active = true;
                }

                foreach (var b in buttonsControls)
                {
                    b.active = false;
                }

                controls.visible = false;
            };
        }

        public override void Draw()
        {
            // Draw background
            background.Draw(windowState);

            // Draw map
            title.Draw(windowState);
            // Overlays are drawn after the background and title so they appear on top; Map.Draw
            // skips a hidden one.
            levels.Draw(windowState);
            controls.Draw(windowState);

            // Draw Buttons
            foreach (var b in buttonsMain)
            {
                // Groups are drawn in the order main, levels, controls, and each button is drawn
                // only while it is active.
                if (b.active)
                {
                    b.Draw(windowState);
                }
            }

            foreach (var b in buttonsLevels)
            {
                if (b.active)
                {
                    b.Draw(windowState);
                }
            }

            foreach (var b in buttonsControls)
            {
                if (b.active)
                {
                    b.Draw(windowState);
                }
            }

        }
    }
}
