// Stand-in binding: the SFML.Window types the game calls, over CSFML 2.5 (libcsfml-window, -graphics).
using System;
using System.Runtime.InteropServices;
using SFML.Graphics;
using SFML.System;

namespace SFML.Window
{
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint width, uint height, uint bitsPerPixel = 32)
        {
            Width = width;
            Height = height;
            BitsPerPixel = bitsPerPixel;
        }
    }

    [Flags]
    public enum Styles : uint
    {
        Close = 4,
    }

    public static class Keyboard
    {
        /// <summary>CSFML's key codes for the letter keys.</summary>
        public enum Key
        {
            /// <summary>
            /// Only the letters are named. SFML.Net's Key adds Unknown as -1, digits, arrows and
            /// more, and those codes still arrive here as unnamed values.
            /// </summary>
            A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        }
    }

    public static class Mouse
    {
        public enum Button
        {
            Left,
        }

        public static Vector2i GetPosition(RenderWindow relativeTo) => sfMouse_getPositionRenderWindow(relativeTo.CPointer);

        [DllImport("csfml-graphics")] private static extern Vector2i sfMouse_getPositionRenderWindow(IntPtr relativeTo);
    }

    public class KeyEventArgs : EventArgs
    {
        public Keyboard.Key Code;

        public KeyEventArgs(Keyboard.Key code)
        {
            Code = code;
        }
    }

    public class MouseButtonEventArgs : EventArgs
    {
        public Mouse.Button Button;
        public int X;
        public int Y;

        public MouseButtonEventArgs(Mouse.Button button, int x, int y)
        {
            Button = button;
            X = x;
            Y = y;
        }
    }
}
