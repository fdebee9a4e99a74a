using SFML.Audio;
using SFML.Graphics;

namespace Game_Assets;
/// <summary>
/// Single holder of every texture, font and sound, each loaded once and stored under its key,
/// reached through Instance.
/// </summary>
class AssetManager
{
    private static AssetManager instance;

    public static AssetManager Instance

    {
        get
        {
            if (instance == null)
            {
                instance = new AssetManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// One object is kept per key, so lookups by the same key always return the same instance.
    /// </summary>
    public Dictionary<string, Texture> Textures = new Dictionary<string, Texture>();
    public Dictionary<string, Font> Fonts = new Dictionary<string, Font>();
    public Dictionary<string, Sound> Sounds = new Dictionary<string, Sound>();

    private AssetManager()
    {
    }

    public void LoadTexture(string key, string path)
    {
        Textures.Add(key, new Texture(FilePath(path)));
    }

    public void LoadFont(string key, string path)
    {
        Fonts.Add(key, new Font(FilePath(path)));
    }

    public void LoadSound(string key, string path)
    {
        Sounds.Add(key, new Sound(new SoundBuffer(FilePath(path))));
    }

    /// <summary>
    /// The paths are written with backslashes; they are turned into this system's separator.
    /// </summary>
    private static string FilePath(string path)
    {
        return path.Replace('\\', Path.DirectorySeparatorChar);
    }
}
