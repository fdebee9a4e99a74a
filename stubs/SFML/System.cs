// Stand-in binding: the SFML.System types the game calls, over CSFML 2.5 (libcsfml-system).
using System;
using System.Runtime.InteropServices;

namespace SFML.System
{
    public struct Vector2f : IEquatable<Vector2f>
    {
        public float X;
        public float Y;

        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2f operator +(Vector2f a, Vector2f b) => new Vector2f(a.X + b.X, a.Y + b.Y);
        public static Vector2f operator -(Vector2f a, Vector2f b) => new Vector2f(a.X - b.X, a.Y - b.Y);
        public static Vector2f operator *(Vector2f v, float s) => new Vector2f(v.X * s, v.Y * s);
        public static Vector2f operator /(Vector2f v, float s) => new Vector2f(v.X / s, v.Y / s);
        public static bool operator ==(Vector2f a, Vector2f b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Vector2f a, Vector2f b) => !(a == b);
        public static explicit operator Vector2f(Vector2i v) => new Vector2f(v.X, v.Y);
        public static explicit operator Vector2f(Vector2u v) => new Vector2f(v.X, v.Y);

        public bool Equals(Vector2f other) => this == other;
        public override bool Equals(object? obj) => obj is Vector2f v && this == v;
        public override int GetHashCode() => HashCode.Combine(X, Y);
    }

    public struct Vector2i
    {
        public int X;
        public int Y;
    }

    public struct Vector2u
    {
        public uint X;
        public uint Y;
    }

    public struct Time
    {
        // Filled in by CSFML: a Time only comes back from sfClock_restart.
#pragma warning disable CS0649
        private long microseconds;
#pragma warning restore CS0649

        public float AsSeconds() => microseconds / 1000000f;
    }

    public class Clock
    {
        /// <summary>
        /// The native clock is never destroyed, and only Restart reads it. SFML.Net's Clock is
        /// disposable and also has ElapsedTime, which reads the time without restarting.
        /// </summary>
        private readonly IntPtr handle = sfClock_create();

        public Time Restart() => sfClock_restart(handle);

        [DllImport("csfml-system")] private static extern IntPtr sfClock_create();
        [DllImport("csfml-system")] private static extern Time sfClock_restart(IntPtr clock);
    }
}
