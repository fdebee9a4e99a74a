using SFML.Graphics;
using SFML.Window;

namespace Game_Input;
/// <summary>
/// Keyboard and mouse state kept from the window's events, reached through Instance. A key or
/// button is "pressed" while it is held, and "down" or "up" only in the frame it went down or up:
/// Update ends the frame.
/// </summary>
class InputManager
{
    private static InputManager instance;

    public static InputManager Instance

    {
        get
        {
            if (instance == null)
            {
                instance = new InputManager();
            }
            return instance;
        }
    }

    private HashSet<Keyboard.Key> keysHeld = new HashSet<Keyboard.Key>();
    private HashSet<Keyboard.Key> keysDown = new HashSet<Keyboard.Key>();
    private HashSet<Keyboard.Key> keysUp = new HashSet<Keyboard.Key>();
    private HashSet<Mouse.Button> buttonsHeld = new HashSet<Mouse.Button>();
    private HashSet<Mouse.Button> buttonsDown = new HashSet<Mouse.Button>();

    private InputManager()
    {
    }

    public void Init(RenderWindow window)
    {
        window.KeyPressed += OnKeyPressed;
        window.KeyReleased += OnKeyReleased;
        window.MouseButtonPressed += OnMouseButtonPressed;
        window.MouseButtonReleased += OnMouseButtonReleased;
    }

    internal void OnKeyPressed(object? sender, KeyEventArgs e)
    {
        // A held key repeats its pressed event; only the first one counts as down.
        if (keysHeld.Add(e.Code))
        {
            keysDown.Add(e.Code);
        }
    }

    internal void OnKeyReleased(object? sender, KeyEventArgs e)
    {
        keysHeld.Remove(e.Code);
        keysUp.Add(e.Code);
    }

    internal void OnMouseButtonPressed(object? sender, MouseButtonEventArgs e)
    {
        if (buttonsHeld.Add(e.Button))
        {
            buttonsDown.Add(e.Button);
        }
    }

    internal void OnMouseButtonReleased(object? sender, MouseButtonEventArgs e)
    {
        buttonsHeld.Remove(e.Button);
    }

    public bool GetKeyPressed(Keyboard.Key key)
    {
        return keysHeld.Contains(key);
    }

    public bool GetKeyDown(Keyboard.Key key)
    {
        return keysDown.Contains(key);
    }

    public bool GetKeyUp(Keyboard.Key key)
    {
        return keysUp.Contains(key);
    }

    public bool GetMouseButtonPressed(Mouse.Button button)
    {
        return buttonsHeld.Contains(button);
    }

    public bool GetMouseButtonDown(Mouse.Button button)
    {
        return buttonsDown.Contains(button);
    }

    /// <summary>
    /// Called once a frame after the screens have read their input, so the next frame no longer
    /// sees this frame's downs and ups.
    /// </summary>
    public void Update()
    {
        keysDown.Clear();
        keysUp.Clear();
        buttonsDown.Clear();
    }
}
