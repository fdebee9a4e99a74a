using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace GameButton;
/// <summary>
/// A labelled box centred on its position. It listens to the window's mouse presses itself: a
/// left press inside the box runs onClick while the button is active.
/// </summary>
class Button
{
    public bool active = true;
    public Action? onClick;

    private RectangleShape box;
    private Text label;

    public Button(string text, Vector2f position, Vector2f size, Color boxColor, Color textColor, Color outlineColor, uint fontSize, Font font, RenderWindow window)
    {
        box = new RectangleShape(size);
        box.Origin = size / 2;
        box.Position = position;
        box.FillColor = boxColor;
        box.OutlineColor = outlineColor;
        box.OutlineThickness = 3;

        label = new Text();
        label.Font = font;
        label.DisplayedString = text;
        label.CharacterSize = fontSize;
        label.FillColor = textColor;
        // Measured while still at the origin, so the bounds are the text's own and its centre
        // can be put on the box's centre.
        FloatRect bounds = label.GetGlobalBounds();
        label.Origin = new Vector2f(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
        label.Position = position;

        window.MouseButtonPressed += OnMouseButtonPressed;
    }

    internal void OnMouseButtonPressed(object? sender, MouseButtonEventArgs e)
    {
        bool inside = MathF.Abs(e.X - box.Position.X) <= box.Size.X / 2 && MathF.Abs(e.Y - box.Position.Y) <= box.Size.Y / 2;
        if (active && e.Button == Mouse.Button.Left && inside)
        {
            onClick?.Invoke();
        }
    }

    public void Draw(RenderWindow window)
    {
        window.Draw(box);
        window.Draw(label);
    }
}
