// Stand-in binding: the SFML.Graphics types the game calls, over CSFML 2.5 (libcsfml-graphics).
// Transforms are kept on the managed side and handed to CSFML as render states when drawing.
using System;
using System.IO;
using System.Runtime.InteropServices;
using SFML.System;
using SFML.Window;

namespace SFML.Graphics
{
    public struct Color : IEquatable<Color>
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte red, byte green, byte blue, byte alpha = 255)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color White = new Color(255, 255, 255);
        public static readonly Color Red = new Color(255, 0, 0);
        public static readonly Color Green = new Color(0, 255, 0);
        public static readonly Color Blue = new Color(0, 0, 255);
        public static readonly Color Yellow = new Color(255, 255, 0);
        public static readonly Color Magenta = new Color(255, 0, 255);
        public static readonly Color Cyan = new Color(0, 255, 255);
        public static readonly Color Transparent = new Color(0, 0, 0, 0);

        public static bool operator ==(Color a, Color b) => a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A;
        public static bool operator !=(Color a, Color b) => !(a == b);
        public bool Equals(Color other) => this == other;
        public override bool Equals(object? obj) => obj is Color c && this == c;
        public override int GetHashCode() => HashCode.Combine(R, G, B, A);
    }

    public struct IntRect
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public IntRect(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }
    }

    public struct FloatRect
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;
    }

    /// <summary>A 3x3 matrix laid out row by row, as CSFML's sfTransform.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Transform
    {
        private float a00, a01, a02, a10, a11, a12, a20, a21, a22;

        internal Transform(float m00, float m01, float m02, float m10, float m11, float m12)
        {
            a00 = m00; a01 = m01; a02 = m02;
            a10 = m10; a11 = m11; a12 = m12;
            a20 = 0; a21 = 0; a22 = 1;
        }

        public static readonly Transform Identity = new Transform(1, 0, 0, 0, 1, 0);

        public Vector2f TransformPoint(float x, float y) => new Vector2f(a00 * x + a01 * y + a02, a10 * x + a11 * y + a12);

        public Vector2f TransformPoint(Vector2f point) => TransformPoint(point.X, point.Y);

        public Transform GetInverse()
        {
            float det = a00 * a11 - a01 * a10;
            if (det == 0)
            {
                return Identity;
            }
            float i00 = a11 / det, i01 = -a01 / det, i10 = -a10 / det, i11 = a00 / det;
            return new Transform(i00, i01, -(i00 * a02 + i01 * a12), i10, i11, -(i10 * a02 + i11 * a12));
        }
    }

    /// <summary>
    /// Position, rotation (degrees, kept as given), scale and origin, combined into Transform as
    /// translate(Position) * rotate(Rotation) * scale(Scale) * translate(-Origin).
    /// </summary>
    public class Transformable
    {
        public Vector2f Position { get; set; }
        /// <summary>
        /// SFML wraps a rotation into the range 0 to 360 degrees when it is set, so a value read
        /// back there can differ from the one written.
        /// </summary>
        public float Rotation { get; set; }
        public Vector2f Scale { get; set; } = new Vector2f(1, 1);
        public Vector2f Origin { get; set; }

        public Transform Transform
        {
            get
            {
                float angle = Rotation * MathF.PI / 180f;
                float cos = MathF.Cos(angle), sin = MathF.Sin(angle);
                float m00 = Scale.X * cos, m01 = -Scale.Y * sin, m10 = Scale.X * sin, m11 = Scale.Y * cos;
                return new Transform(m00, m01, Position.X - Origin.X * m00 - Origin.Y * m01,
                                     m10, m11, Position.Y - Origin.X * m10 - Origin.Y * m11);
            }
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct RenderStates
    {
        // sfBlendAlpha: SrcAlpha, OneMinusSrcAlpha, Add for colour; One, OneMinusSrcAlpha, Add for alpha.
        private int colorSrc, colorDst, colorEquation, alphaSrc, alphaDst, alphaEquation;
        private Transform transform;
        private IntPtr texture;
        private IntPtr shader;

        public RenderStates(Transform transform)
        {
            colorSrc = 6; colorDst = 7; colorEquation = 0;
            alphaSrc = 1; alphaDst = 7; alphaEquation = 0;
            this.transform = transform;
            texture = IntPtr.Zero;
            shader = IntPtr.Zero;
        }
    }

    /// <summary>
    /// In SFML.Net, Drawable is an interface whose Draw takes a render target and render states,
    /// and it carries no transform. VertexArray there is not Transformable. Here every drawable
    /// inherits Transformable, and RenderWindow.Draw builds the states from its Transform.
    /// </summary>
    public abstract class Drawable : Transformable
    {
        internal abstract void Draw(IntPtr window, ref RenderStates states);
    }

    public class Image
    {
        private readonly IntPtr handle;

        internal Image(IntPtr handle)
        {
            this.handle = handle;
        }

        ~Image() => sfImage_destroy(handle);

        public Color GetPixel(uint x, uint y) => sfImage_getPixel(handle, x, y);

        [DllImport("csfml-graphics")] private static extern Color sfImage_getPixel(IntPtr image, uint x, uint y);
        [DllImport("csfml-graphics")] private static extern void sfImage_destroy(IntPtr image);
    }

    public class Texture
    {
        internal readonly IntPtr CPointer;

        public Vector2u Size { get; }

        public Texture(string filename)
        {
            CPointer = sfTexture_createFromFile(filename, IntPtr.Zero);
            // A failed load throws IOException, where SFML.Net throws LoadingFailedException. No
            // Dispose or finalizer frees the native texture here, unlike SFML.Net's Texture.
            if (CPointer == IntPtr.Zero)
            {
                throw new IOException("Failed to load texture " + filename);
            }
            Size = sfTexture_getSize(CPointer);
        }

        public Texture(Texture copy)
        {
            CPointer = sfTexture_copy(copy.CPointer);
            Size = copy.Size;
        }

        public Image CopyToImage() => new Image(sfTexture_copyToImage(CPointer));

        [DllImport("csfml-graphics")] private static extern IntPtr sfTexture_createFromFile(string filename, IntPtr area);
        [DllImport("csfml-graphics")] private static extern IntPtr sfTexture_copy(IntPtr texture);
        [DllImport("csfml-graphics")] private static extern Vector2u sfTexture_getSize(IntPtr texture);
        [DllImport("csfml-graphics")] private static extern IntPtr sfTexture_copyToImage(IntPtr texture);
    }

    public class Font
    {
        internal readonly IntPtr CPointer;

        public Font(string filename)
        {
            CPointer = sfFont_createFromFile(filename);
            // As with Texture, failure throws IOException instead of SFML.Net's
            // LoadingFailedException, and the native font is never freed.
            if (CPointer == IntPtr.Zero)
            {
                throw new IOException("Failed to load font " + filename);
            }
        }

        [DllImport("csfml-graphics")] private static extern IntPtr sfFont_createFromFile(string filename);
    }

    /// <summary>One CSFML sprite serves every Sprite: each draw hands it this sprite's state.</summary>
    public class Sprite : Drawable
    {
        private static readonly IntPtr native = sfSprite_create();
        private Texture? texture;

        public IntRect TextureRect { get; set; }
        public Color Color { get; set; } = Color.White;

        public Sprite()
        {
        }

        public Sprite(Texture texture)
        {
            Texture = texture;
        }

        /// <summary>A sprite without a texture rect takes the whole texture.</summary>
        public Texture Texture
        {
            get => texture!;
            set
            {
                texture = value;
                // The rect is refilled whenever its width or height is zero, even when a texture
                // was set before. SFML fills it only if no texture was set before and the whole
                // rect is zero, and otherwise keeps the rect as it was.
                if (TextureRect.Width == 0 || TextureRect.Height == 0)
                {
                    TextureRect = new IntRect(0, 0, (int)value.Size.X, (int)value.Size.Y);
                }
            }
        }

        internal override void Draw(IntPtr window, ref RenderStates states)
        {
            if (texture == null)
            {
                return;
            }
            sfSprite_setTexture(native, texture.CPointer, 0);
            sfSprite_setTextureRect(native, TextureRect);
            sfSprite_setColor(native, Color);
            sfRenderWindow_drawSprite(window, native, ref states);
        }

        [DllImport("csfml-graphics")] private static extern IntPtr sfSprite_create();
        [DllImport("csfml-graphics")] private static extern void sfSprite_setTexture(IntPtr sprite, IntPtr texture, int resetRect);
        [DllImport("csfml-graphics")] private static extern void sfSprite_setTextureRect(IntPtr sprite, IntRect rect);
        [DllImport("csfml-graphics")] private static extern void sfSprite_setColor(IntPtr sprite, Color color);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_drawSprite(IntPtr window, IntPtr sprite, ref RenderStates states);
    }

    /// <summary>One CSFML text serves every Text: drawing and measuring hand it this text's state.</summary>
    public class Text : Drawable
    {
        private static readonly IntPtr native = sfText_create();

        public Font? Font { get; set; }
        public string DisplayedString { get; set; } = "";
        public uint CharacterSize { get; set; } = 30;
        public Color FillColor { get; set; } = Color.White;
        public Color OutlineColor { get; set; } = Color.Black;
        public float OutlineThickness { get; set; }

        private bool Apply()
        {
            if (Font == null)
            {
                return false;
            }
            sfText_setFont(native, Font.CPointer);
            // SFML.Net hands the string to CSFML as UTF-32 through sfText_setUnicodeString. Here
            // it goes through sfText_setString as a narrow C string, so characters outside that
            // conversion may not show as written.
            sfText_setString(native, DisplayedString);
            sfText_setCharacterSize(native, CharacterSize);
            sfText_setFillColor(native, FillColor);
            sfText_setOutlineColor(native, OutlineColor);
            sfText_setOutlineThickness(native, OutlineThickness);
            return true;
        }

        /// <summary>The transformed corners of the local bounds, enclosed in an axis-aligned box.</summary>
        public FloatRect GetGlobalBounds()
        {
            FloatRect local = Apply() ? sfText_getLocalBounds(native) : new FloatRect();
            Transform t = Transform;
            Vector2f[] corners =
            {
                t.TransformPoint(local.Left, local.Top), t.TransformPoint(local.Left + local.Width, local.Top),
                t.TransformPoint(local.Left, local.Top + local.Height), t.TransformPoint(local.Left + local.Width, local.Top + local.Height),
            };
            float left = corners[0].X, top = corners[0].Y, right = left, bottom = top;
            foreach (Vector2f c in corners)
            {
                left = MathF.Min(left, c.X);
                top = MathF.Min(top, c.Y);
                right = MathF.Max(right, c.X);
                bottom = MathF.Max(bottom, c.Y);
            }
            return new FloatRect { Left = left, Top = top, Width = right - left, Height = bottom - top };
        }

        internal override void Draw(IntPtr window, ref RenderStates states)
        {
            if (Apply())
            {
                sfRenderWindow_drawText(window, native, ref states);
            }
        }

        [DllImport("csfml-graphics")] private static extern IntPtr sfText_create();
        [DllImport("csfml-graphics")] private static extern void sfText_setFont(IntPtr text, IntPtr font);
        [DllImport("csfml-graphics")] private static extern void sfText_setString(IntPtr text, string value);
        [DllImport("csfml-graphics")] private static extern void sfText_setCharacterSize(IntPtr text, uint size);
        [DllImport("csfml-graphics")] private static extern void sfText_setFillColor(IntPtr text, Color color);
        [DllImport("csfml-graphics")] private static extern void sfText_setOutlineColor(IntPtr text, Color color);
        [DllImport("csfml-graphics")] private static extern void sfText_setOutlineThickness(IntPtr text, float thickness);
        [DllImport("csfml-graphics")] private static extern FloatRect sfText_getLocalBounds(IntPtr text);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_drawText(IntPtr window, IntPtr text, ref RenderStates states);
    }

    public abstract class Shape : Drawable
    {
        public Color FillColor { get; set; } = Color.White;
        public Color OutlineColor { get; set; } = Color.White;
        public float OutlineThickness { get; set; }
    }

    /// <summary>One CSFML circle serves every CircleShape: each draw hands it this circle's state.</summary>
    public class CircleShape : Shape
    {
        private static readonly IntPtr native = sfCircleShape_create();

        public float Radius { get; set; }

        public CircleShape(float radius)
        {
            Radius = radius;
        }

        internal override void Draw(IntPtr window, ref RenderStates states)
        {
            sfCircleShape_setRadius(native, Radius);
            sfCircleShape_setFillColor(native, FillColor);
            sfCircleShape_setOutlineColor(native, OutlineColor);
            sfCircleShape_setOutlineThickness(native, OutlineThickness);
            sfRenderWindow_drawCircleShape(window, native, ref states);
        }

        [DllImport("csfml-graphics")] private static extern IntPtr sfCircleShape_create();
        [DllImport("csfml-graphics")] private static extern void sfCircleShape_setRadius(IntPtr shape, float radius);
        [DllImport("csfml-graphics")] private static extern void sfCircleShape_setFillColor(IntPtr shape, Color color);
        [DllImport("csfml-graphics")] private static extern void sfCircleShape_setOutlineColor(IntPtr shape, Color color);
        [DllImport("csfml-graphics")] private static extern void sfCircleShape_setOutlineThickness(IntPtr shape, float thickness);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_drawCircleShape(IntPtr window, IntPtr shape, ref RenderStates states);
    }

    /// <summary>One CSFML rectangle serves every RectangleShape: each draw hands it this rectangle's state.</summary>
    public class RectangleShape : Shape
    {
        private static readonly IntPtr native = sfRectangleShape_create();

        public Vector2f Size { get; set; }

        public RectangleShape(Vector2f size)
        {
            Size = size;
        }

        internal override void Draw(IntPtr window, ref RenderStates states)
        {
            sfRectangleShape_setSize(native, Size);
            sfRectangleShape_setFillColor(native, FillColor);
            sfRectangleShape_setOutlineColor(native, OutlineColor);
            sfRectangleShape_setOutlineThickness(native, OutlineThickness);
            sfRenderWindow_drawRectangleShape(window, native, ref states);
        }

        [DllImport("csfml-graphics")] private static extern IntPtr sfRectangleShape_create();
        [DllImport("csfml-graphics")] private static extern void sfRectangleShape_setSize(IntPtr shape, Vector2f size);
        [DllImport("csfml-graphics")] private static extern void sfRectangleShape_setFillColor(IntPtr shape, Color color);
        [DllImport("csfml-graphics")] private static extern void sfRectangleShape_setOutlineColor(IntPtr shape, Color color);
        [DllImport("csfml-graphics")] private static extern void sfRectangleShape_setOutlineThickness(IntPtr shape, float thickness);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_drawRectangleShape(IntPtr window, IntPtr shape, ref RenderStates states);
    }

    public enum PrimitiveType
    {
        Lines = 1,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vertex
    {
        public Vector2f Position;
        public Color Color;
        public Vector2f TexCoords;

        public Vertex(Vector2f position, Color color)
        {
            Position = position;
            Color = color;
            TexCoords = new Vector2f();
        }
    }

    public class VertexArray : Drawable
    {
        private readonly Vertex[] vertices;
        private readonly PrimitiveType type;

        public VertexArray(PrimitiveType type, uint vertexCount)
        {
            this.type = type;
            vertices = new Vertex[vertexCount];
        }

        public Vertex this[uint index]
        {
            get => vertices[index];
            set => vertices[index] = value;
        }

        internal override void Draw(IntPtr window, ref RenderStates states)
        {
            // With zero vertices, indexing the first element throws here, where SFML draws nothing
            // for an empty vertex array. The size is also fixed at construction, with no Append,
            // Clear or Resize as SFML.Net has.
            RenderWindow.DrawPrimitives(window, ref vertices[0], (uint)vertices.Length, type, ref states);
        }
    }

    public class RenderWindow
    {
        internal readonly IntPtr CPointer;

        public event EventHandler? Closed;
        public event EventHandler<KeyEventArgs>? KeyPressed;
        public event EventHandler<KeyEventArgs>? KeyReleased;
        public event EventHandler<MouseButtonEventArgs>? MouseButtonPressed;
        public event EventHandler<MouseButtonEventArgs>? MouseButtonReleased;

        public RenderWindow(VideoMode mode, string title, Styles style)
        {
            CPointer = sfRenderWindow_create(mode, title, (uint)style, IntPtr.Zero);
        }

        public bool IsOpen => sfRenderWindow_isOpen(CPointer) != 0;

        public void SetFramerateLimit(uint limit) => sfRenderWindow_setFramerateLimit(CPointer, limit);

        public void SetVerticalSyncEnabled(bool enabled) => sfRenderWindow_setVerticalSyncEnabled(CPointer, enabled ? 1 : 0);

        public void Close() => sfRenderWindow_close(CPointer);

        public void Clear(Color color) => sfRenderWindow_clear(CPointer, color);

        public void Display() => sfRenderWindow_display(CPointer);

        public void Draw(Drawable drawable)
        {
            RenderStates states = new RenderStates(drawable.Transform);
            drawable.Draw(CPointer, ref states);
        }

        public void Draw(Vertex[] vertices, uint start, uint count, PrimitiveType type)
        {
            RenderStates states = new RenderStates(Transform.Identity);
            DrawPrimitives(CPointer, ref vertices[start], count, type, ref states);
        }

        internal static void DrawPrimitives(IntPtr window, ref Vertex first, uint count, PrimitiveType type, ref RenderStates states)
            => sfRenderWindow_drawPrimitives(window, ref first, (UIntPtr)count, type, ref states);

        /// <summary>Raises the events of everything that happened to the window since the last call.</summary>
        public void DispatchEvents()
        {
            while (sfRenderWindow_pollEvent(CPointer, out Event e) != 0)
            {
                // Event types other than these five are read and dropped. SFML.Net raises an event
                // for every kind, such as Resized, TextEntered or MouseMoved, and its KeyEventArgs
                // also carry Alt, Control, Shift and System.
                switch (e.Type)
                {
                    case 0:
                        Closed?.Invoke(this, EventArgs.Empty);
                        break;
                    case 5:
                        KeyPressed?.Invoke(this, new KeyEventArgs((Keyboard.Key)e.A));
                        break;
                    case 6:
                        KeyReleased?.Invoke(this, new KeyEventArgs((Keyboard.Key)e.A));
                        break;
                    case 9:
                        MouseButtonPressed?.Invoke(this, new MouseButtonEventArgs((Mouse.Button)e.A, e.B, e.C));
                        break;
                    case 10:
                        MouseButtonReleased?.Invoke(this, new MouseButtonEventArgs((Mouse.Button)e.A, e.B, e.C));
                        break;
                }
            }
        }

        /// <summary>CSFML's sfEvent union: the type, then the key code or the button, x and y.</summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Event
        {
            public int Type, A, B, C, D, E, F, G;
        }

        [DllImport("csfml-graphics")] private static extern IntPtr sfRenderWindow_create(VideoMode mode, [MarshalAs(UnmanagedType.LPUTF8Str)] string title, uint style, IntPtr settings);
        [DllImport("csfml-graphics")] private static extern int sfRenderWindow_isOpen(IntPtr window);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_setFramerateLimit(IntPtr window, uint limit);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_setVerticalSyncEnabled(IntPtr window, int enabled);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_close(IntPtr window);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_clear(IntPtr window, Color color);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_display(IntPtr window);
        [DllImport("csfml-graphics")] private static extern int sfRenderWindow_pollEvent(IntPtr window, out Event e);
        [DllImport("csfml-graphics")] private static extern void sfRenderWindow_drawPrimitives(IntPtr window, ref Vertex vertices, UIntPtr count, PrimitiveType type, ref RenderStates states);
    }
}
