/*
 * Opens a fixed 1920x1080 window, loads every texture, font and sound into the asset manager under
 * string keys, assigns weapon types to soldier textures, and then runs the frame loop. Run calls
 * Initialize once, then each frame takes a delta time from the clock, dispatches window events,
 * updates the active state, updates input and draws. The level manager's currentGameState picks
 * which of the four states gets Update and Draw. Its stateChange flag makes that state's Load run
 * once, on the first frame after a switch, before its Update.
 */
using System;
using GameStates;
using Game_Assets;
using Levels;
using Game_Input;
using WeaponTypes;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace Game_Data
{
    /// <summary>
    /// Owns the window and the frame clock; which state is active is always read from the level
    /// manager singleton, never stored here.
    /// </summary>
    class Game
    {

        /// <summary>
        /// Window size in pixels; both screen centers halve these, and since 1920 and 1080 are even
        /// the integer division loses nothing.
        /// </summary>
        public const int WIDTH = 1920;
        public const int HEIGHT = 1080;

        private const string TITLE = "Hell in a very small place";

        public RenderWindow window;
        /// <summary>
        /// Center of the window, (960, 540).
        /// </summary>
        public Vector2f screenCenter = new Vector2f(WIDTH / 2, HEIGHT / 2);

        /// <summary>
        /// Measures frame time; because it starts here in the constructor, the first Restart in Run
        /// also counts the time Initialize spent loading assets, so the first deltaTime can be much
        /// larger than one frame.
        /// </summary>
        public Clock clock;

        public Game()
        {
            clock = new Clock();
            VideoMode videoMode = new VideoMode(WIDTH, HEIGHT);
            // Styles.Close gives a title bar with a close button but no resize border.
            window = new RenderWindow(videoMode, TITLE, Styles.Close);
            // SFML raises Closed only from DispatchEvents, so a click on the close button is
            // handled during HandleEvents.
            window.Closed += new EventHandler(CloseGame);
        }

        private void CloseGame(object? sender, EventArgs e)
        {
            // Closing makes IsOpen false, so Run's loop exits once the rest of the current frame
            // has run.
            window?.Close();
        }

        private void Initialize()
        {
            // Caps the loop at 60 frames per second, with vertical sync also turned on below.
            window.SetFramerateLimit(60);
            window.SetVerticalSyncEnabled(true);

            // The input manager gets the window before any state is initialized or updated.
            InputManager.Instance.Init(window);

            // Each asset is stored under the key the rest of the game uses to fetch it, and the
            // key need not match the file name (german_stormtrooper_dead loads
            // stormtrooper_dead.png). The paths are relative, so they resolve against the
            // process's working directory.
            AssetManager.Instance.LoadTexture("MainMenuBackground", ".\\assets\\MainMenuBackground.png");
            AssetManager.Instance.LoadTexture("Title", ".\\assets\\MainMenuBackgroundTitle.png");
            AssetManager.Instance.LoadTexture("Levels", ".\\assets\\MainMenuLevels.png");
            AssetManager.Instance.LoadTexture("Controls", ".\\assets\\MainMenuControls.png");
            AssetManager.Instance.LoadTexture("map1_layer1", ".\\assets\\map1_layer1.png");
            AssetManager.Instance.LoadTexture("map1_layer2", ".\\assets\\map1_layer2.png");
            AssetManager.Instance.LoadTexture("map1_layer3", ".\\assets\\map1_layer3.png");
            AssetManager.Instance.LoadTexture("map1_layer4", ".\\assets\\map1_layer4.png");
            AssetManager.Instance.LoadTexture("map1_layer5", ".\\assets\\map1_layer5.png");
            AssetManager.Instance.LoadTexture("map1_layer6", ".\\assets\\map1_layer6.png");
            AssetManager.Instance.LoadTexture("map2_layer1", ".\\assets\\map2_layer1.png");
            AssetManager.Instance.LoadTexture("map2_layer2", ".\\assets\\map2_layer2.png");
            AssetManager.Instance.LoadTexture("map2_layer3", ".\\assets\\map2_layer3.png");
            AssetManager.Instance.LoadTexture("map2_layer4", ".\\assets\\map2_layer4.png");
            AssetManager.Instance.LoadTexture("map3_layer1", ".\\assets\\map3_layer1.png");
            AssetManager.Instance.LoadTexture("map3_layer2", ".\\assets\\map3_layer2.png");
            AssetManager.Instance.LoadTexture("map3_layer3", ".\\assets\\map3_layer3.png");
            AssetManager.Instance.LoadTexture("map3_layer4", ".\\assets\\map3_layer4.png");

            AssetManager.Instance.LoadTexture("german_stormtrooper_gewehr98", ".\\assets\\stormtrooper_gewehr98.png");
            AssetManager.Instance.LoadTexture("german_stormtrooper_mp18", ".\\assets\\stormtrooper_mp18.png");
            AssetManager.Instance.LoadTexture("german_stormtrooper_mg08", ".\\assets\\stormtrooper_mg08.png");
            AssetManager.Instance.LoadTexture("german_infantry_gewehr98", ".\\assets\\german_infantry_gewehr98.png");
            AssetManager.Instance.LoadTexture("french_infantry_lebel86", ".\\assets\\french_infantry_lebel86.png");
            AssetManager.Instance.LoadTexture("french_infantry_chauchat", ".\\assets\\french_infantry_chauchat.png");
            AssetManager.Instance.LoadTexture("british_infantry_lee_enfield", ".\\assets\\british_infantry_lee_enfield.png");
            AssetManager.Instance.LoadTexture("renault_ft_hull", ".\\assets\\renault_ft_hull.png");
            AssetManager.Instance.LoadTexture("renault_ft_turret", ".\\assets\\renault_ft_turret.png");
            AssetManager.Instance.LoadTexture("renault_ft_turret_dead", ".\\assets\\renault_ft_turret_dead.png");
            AssetManager.Instance.LoadTexture("british_infantry_dead", ".\\assets\\british_infantry_dead.png");
            AssetManager.Instance.LoadTexture("french_infantry_dead", ".\\assets\\french_infantry_dead.png");
            AssetManager.Instance.LoadTexture("german_stormtrooper_dead", ".\\assets\\stormtrooper_dead.png");
            AssetManager.Instance.LoadTexture("german_infantry_dead", ".\\assets\\german_infantry_dead.png");
            AssetManager.Instance.LoadTexture("soldierCircle", ".\\assets\\soldierCircle.png");
            AssetManager.Instance.LoadTexture("BulletRifle", ".\\assets\\BulletRifle.png");
            AssetManager.Instance.LoadTexture("BulletSMG", ".\\assets\\BulletSMG.png");
            AssetManager.Instance.LoadTexture("BulletLMG", ".\\assets\\BulletLMG.png");
            AssetManager.Instance.LoadTexture("BulletTankShell", ".\\assets\\BulletTankShell.png");
            AssetManager.Instance.LoadTexture("german_at_grenade", ".\\assets\\german_bundled_at_grenade.png");
            AssetManager.Instance.LoadTexture("GrenadeCircle", ".\\assets\\grenadeCircle.png");
            AssetManager.Instance.LoadTexture("Explosion", ".\\assets\\explosionSpriteSheet.png");
            AssetManager.Instance.LoadTexture("blood1", ".\\assets\\blood1.png");
            AssetManager.Instance.LoadTexture("blood2", ".\\assets\\blood2.png");
            AssetManager.Instance.LoadTexture("blood3", ".\\assets\\blood3.png");
            AssetManager.Instance.LoadTexture("blood4", ".\\assets\\blood4.png");
            AssetManager.Instance.LoadTexture("medpack", ".\\assets\\medpack.png");
            AssetManager.Instance.LoadTexture("ammopack", ".\\assets\\ammopack.png");
            AssetManager.Instance.LoadTexture("complete", ".\\assets\\complete.png");
            AssetManager.Instance.LoadTexture("dead", ".\\assets\\dead.png");
            AssetManager.Instance.LoadTexture("PlayerMarker", ".\\assets\\playerMarker.png");

            // Font keys can contain spaces; any lookup must use the exact same string.
            AssetManager.Instance.LoadFont("arial", ".\\assets\\arial.ttf");
            AssetManager.Instance.LoadFont("AA Clobberin Time Smooth", ".\\assets\\AA Clobberin Time Smooth.ttf");
            AssetManager.Instance.LoadFont("PASTI-Regular", ".\\assets\\PASTI-Regular.otf");

            // Sound keys are the names the game uses; the audio file names are unrelated to them.
            AssetManager.Instance.LoadSound("PlayerHurt", ".\\assets\\audio\\playerHurt.wav");
            AssetManager.Instance.LoadSound("PlayerDeath", ".\\assets\\audio\\playerDeath.wav");
            AssetManager.Instance.LoadSound("RifleShot", ".\\assets\\audio\\GUN_FIRE-SoundContributorA-820112263.wav");
            AssetManager.Instance.LoadSound("SMGShot", ".\\assets\\audio\\sf_machinegun_08_converted.wav");
            AssetManager.Instance.LoadSound("LMGShot", ".\\assets\\audio\\burstfirewav-14443.wav");
            AssetManager.Instance.LoadSound("ShellShot", ".\\assets\\audio\\tanks-shooting-33651.ogg");
            AssetManager.Instance.LoadSound("EmptyGunShot", ".\\assets\\audio\\154934__soundcontributorb__empty-gun-shot.wav");
            AssetManager.Instance.LoadSound("Explosion", ".\\assets\\audio\\explosion-6055.ogg");
            AssetManager.Instance.LoadSound("ReloadRifle", ".\\assets\\audio\\lock-load-reload-9.wav");
            AssetManager.Instance.LoadSound("ReloadLMG", ".\\assets\\audio\\Gun Reloading Sound Effect 2 [HD].wav");
            AssetManager.Instance.LoadSound("ReloadTank", ".\\assets\\audio\\Tiger Tank Reload.ogg");
            AssetManager.Instance.LoadSound("GrenadeThrow", ".\\assets\\audio\\419341__soundcontributorc__swoosh.ogg");

            // Must come after the texture loads above, because each texture is fetched by key from
            // Textures. Each texture gets one type: the gewehr98, lebel86 and lee_enfield soldiers
            // are Rifle, mp18 is SMG, mg08 and chauchat are LMG, and the grenade texture is
            // Grenade.
            WeaponManager.Instance.SetWeaponType(AssetManager.Instance.Textures["german_stormtrooper_gewehr98"], WeaponType.Rifle);
            WeaponManager.Instance.SetWeaponType(AssetManager.Instance.Textures["german_infantry_gewehr98"], WeaponType.Rifle);
            WeaponManager.Instance.SetWeaponType(AssetManager.Instance.Textures["french_infantry_lebel86"], WeaponType.Rifle);
            WeaponManager.Instance.SetWeaponType(AssetManager.Instance.Textures["french_infantry_chauchat"], WeaponType.LMG);
            WeaponManager.Instance.SetWeaponType(AssetManager.Instance.Textures["british_infantry_lee_enfield"], WeaponType.Rifle);
            WeaponManager.Instance.SetWeaponType(AssetManager.Instance.Textures["german_stormtrooper_mp18"], WeaponType.SMG);
            WeaponManager.Instance.SetWeaponType(AssetManager.Instance.Textures["german_stormtrooper_mg08"], WeaponType.LMG);
            WeaponManager.Instance.SetWeaponType(AssetManager.Instance.Textures["german_at_grenade"], WeaponType.Grenade);

            // Set so that the first Update call loads whichever state is current before updating
            // it.
            LevelManager.Instance.stateChange = true;

            // All four states receive the window now, but none is loaded here; each Load waits
            // until its state becomes current.
            LevelManager.Instance.mainMenu.Initialize(window);
            LevelManager.Instance.level_1.Initialize(window);
            LevelManager.Instance.level_2.Initialize(window);
            LevelManager.Instance.level_3.Initialize(window);
        }

        private void HandleEvents()
        {
            // Raises pending window events, such as Closed, on this thread.
            window.DispatchEvents();
        }

        private void Update(float deltaTime)
        {
            // These are separate ifs, not else-if: if a state's Update switches currentGameState
            // to a state tested further down, that state is also loaded and updated in the same
            // frame, while a switch to one tested earlier waits for the next frame. Example:
            // level_3 switching to MainMenu runs mainMenu.Load and Update in the same call.
            if (LevelManager.Instance.currentGameState == GameStateEnum.Level_3)
            {
                // Clearing the flag right after Load makes Load run once per switch. Example: with
                // the flag true and the state Level_2, this frame runs level_2.Load then
                // level_2.Update, and later frames run only Update.
                if (LevelManager.Instance.stateChange == true)
                {
                    LevelManager.Instance.level_3.Load();
                    LevelManager.Instance.stateChange = false;
                }
                LevelManager.Instance.level_3.Update(deltaTime);
            }
            if (LevelManager.Instance.currentGameState == GameStateEnum.Level_2)
            {
                if (LevelManager.Instance.stateChange == true)
                {
                    LevelManager.Instance.level_2.Load();
                    LevelManager.Instance.stateChange = false;
                }
                LevelManager.Instance.level_2.Update(deltaTime);
            }
            if (LevelManager.Instance.currentGameState == GameStateEnum.Level_1)
            {
                if (LevelManager.Instance.stateChange == true)
                {
                    LevelManager.Instance.level_1.Load();
                    LevelManager.Instance.stateChange = false;
                }
                LevelManager.Instance.level_1.Update(deltaTime);
            }
            if (LevelManager.Instance.currentGameState == GameStateEnum.MainMenu)
            {
                if (LevelManager.Instance.stateChange == true)
                {
                    LevelManager.Instance.mainMenu.Load();
                    LevelManager.Instance.stateChange = false;
                }
                LevelManager.Instance.mainMenu.Update(deltaTime);
            }
        }

        private void Draw()
        {
            // Clears to blue every frame, so any area the state leaves undrawn shows blue rather
            // than the previous frame.
            window.Clear(Color.Blue);
            // Only the state selected by currentGameState draws; the other three states are not
            // touched.
            if (LevelManager.Instance.currentGameState == GameStateEnum.Level_3)
            {
                LevelManager.Instance.level_3.Draw();
            }
            if (LevelManager.Instance.currentGameState == GameStateEnum.Level_2)
            {
                LevelManager.Instance.level_2.Draw();
            }
            if (LevelManager.Instance.currentGameState == GameStateEnum.Level_1)
            {
                LevelManager.Instance.level_1.Draw();
            }
            if (LevelManager.Instance.currentGameState == GameStateEnum.MainMenu)
            {
                LevelManager.Instance.mainMenu.Draw();
            }
            // Presents the finished frame; under SFML's framerate limit this is where the loop
            // sleeps to hold 60 fps.
            window.Display();
        }

        public void Run()
        {
            // Runs once, so all assets are loaded and all states initialized before the first
            // frame.
            Initialize();
            while (window.IsOpen)
            {
                // Restart returns the time since the previous Restart and resets the clock, so
                // deltaTime is the length of the previous frame in seconds, about 0.0167 at 60
                // fps.
                float deltaTime = clock.Restart().AsSeconds();
                // Events are dispatched before the update, so a close request is seen in the same
                // frame.
                HandleEvents();
                Update(deltaTime);
                // Runs after the state update and before drawing, once per frame.
                InputManager.Instance.Update();
                Draw();
            }
        }

    }
}
