using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;

namespace SyriLio.SFML.SimpleCollision
{
    // This class builds the masks
    class BitmaskManager
    {
        /// <summary>
        /// Cache keyed by Texture instance that holds one alpha value per pixel, so each texture's
        /// mask is built once and reused.
        /// </summary>
        private Dictionary<Texture, uint[]> _bitmasks = new Dictionary<Texture, uint[]>();

        public uint GetPixel(Texture tex, uint x, uint y)
        {
            // Coordinates outside the texture read as 0, fully transparent, so callers need not
            // check bounds.
            if (x >= tex.Size.X || y >= tex.Size.Y)
            {
                return 0;
            }
            
            // Row-major layout: pixel (x, y) of a 10-wide texture is at x + 10 * y.
            return Get(tex)[x + (y * tex.Size.X)];
        }

        /// <summary>
        /// Builds the mask only on the first request for a texture.
        /// </summary>
        public uint[] Get(Texture tex)
        {
            uint[] Atlas;
            if (!_bitmasks.TryGetValue(tex, out Atlas))
            {
                Atlas = Create(tex);
            }

            return Atlas;
        }

        /// <summary>
        /// CopyToImage reads the texture back into system memory, which is slow, so Get caches the
        /// result. Calling Create directly for a texture that is already cached makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public uint[] Create(Texture tex)
        {
            // Load Texture to system memory as Image to read pixels
            Image SourceImage = tex.CopyToImage();

            // Create Atlas Size
            uint[] NewAtlas = new uint[tex.Size.Y * tex.Size.X];

            // Iterate over texture pixels
            for (uint y = 0; y < tex.Size.Y; y++)
            {
                for (uint x = 0; x < tex.Size.X; x++)
                {
                    // Set Atlas to the Image Pixels
                    NewAtlas[x + (y * tex.Size.X)] = SourceImage.GetPixel(x, y).A;
                }
            }

            _bitmasks.Add(tex, NewAtlas);

            return NewAtlas;
        }
    }

    /// <summary>
    /// The sprite rectangle as four transformed corners, listed in order around the box.
    /// </summary>
    public class OrientedBoundingBox
    {
        public Vector2f[] Points { get; private set; } // 4 points of an obb

        /// <summary>
        /// The corners start in texture-rect local space, so the sprite's origin, position,
        /// rotation and scale all apply.
        /// </summary>
        public OrientedBoundingBox(Sprite obj) // texture rect, rotation origin, position, rotation, scale
        {
            // Transformation: position, rotation, scale
            Transform Matrix = obj.Transform;
            // Rectangular Bounds
            IntRect Bounds = obj.TextureRect;
            // Apply transformation to corner points of bounds
            Points = new Vector2f[]
            {
                Matrix.TransformPoint(0, 0),
                Matrix.TransformPoint(Bounds.Width, 0),
                Matrix.TransformPoint(Bounds.Width, Bounds.Height),
                Matrix.TransformPoint(0, Bounds.Height)
            };
        }

        /// <summary>
        /// Shrinks the box by a fraction on each side: widthAdjuster 0.1 on a 100-wide rect keeps
        /// local X from 10 to 90. Values above 0.5 swap the sides.
        /// </summary>
        public OrientedBoundingBox(Sprite obj, float widthAdjuster, float hightAdjuster) // texture rect, rotation origin, position, rotation, scale
        {
            // Transformation: position, rotation, scale
            Transform Matrix = obj.Transform;
            // Rectangular Bounds
            IntRect Bounds = obj.TextureRect;
            // Apply transformation to corner points of bounds
            Points = new Vector2f[]
            {
                Matrix.TransformPoint(Bounds.Width * widthAdjuster, Bounds.Height * hightAdjuster),
                Matrix.TransformPoint(Bounds.Width * widthAdjuster, Bounds.Height * (1f - hightAdjuster)),
                Matrix.TransformPoint(Bounds.Width * (1f - widthAdjuster), Bounds.Height * (1f - hightAdjuster)),
                Matrix.TransformPoint(Bounds.Width * (1f - widthAdjuster), Bounds.Height * hightAdjuster)
            };
        }


        /// <summary>
        /// The min and max of the corner projections give the box's extent on the axis. Two boxes
        /// overlap on that axis only if their ranges overlap. Exactly four points are assumed.
        /// </summary>
        public void ProjectOntoAxis(Vector2f axis, out float min, out float max)
        {
            // Project the first result
            min = Points[0].X * axis.X + Points[0].Y * axis.Y;
            max = min;
            // Project each remaining result and test if it is the maximum or minimum value
            for (int i = 1; i < 4; i++)
            {
                // Dot product to project onto the axis
                float dot = Points[i].X * axis.X + Points[i].Y * axis.Y;
                if (dot < min) min = dot;
                if (dot > max) max = dot;
            }
        }
    }

    /// <summary>
    /// Collision tests between the game's shapes and sprites. A circle is Radius around its
    /// Position; a rectangle is axis-aligned, with Position - Origin as its top-left corner.
    /// </summary>
    public static class CollisionTester
    {
        private static BitmaskManager bitmasks = new BitmaskManager();

        public static bool CircleShapeTest(CircleShape a, CircleShape b)
        {
            Vector2f distance = a.Position - b.Position;
            float radii = a.Radius + b.Radius;
            return distance.X * distance.X + distance.Y * distance.Y < radii * radii;
        }

        /// <summary>
        /// Pushes a away from b's centre until the circles just touch. Circles with the same centre
        /// have no direction to part in, so they get no push.
        /// </summary>
        public static Vector2f CircleShapeResolve(CircleShape a, CircleShape b)
        {
            Vector2f distance = a.Position - b.Position;
            float length = MathF.Sqrt(distance.X * distance.X + distance.Y * distance.Y);
            if (length == 0)
            {
                return new Vector2f(0, 0);
            }
            return distance / length * (a.Radius + b.Radius - length);
        }

        public static bool Circle_AABB_CollisionTest(CircleShape circle, RectangleShape rect)
        {
            Vector2f distance = circle.Position - ClosestPoint(circle.Position, rect);
            return distance.X * distance.X + distance.Y * distance.Y < circle.Radius * circle.Radius;
        }

        /// <summary>
        /// Pushes the circle out of the box: away from the box's closest point when its centre is
        /// outside, and through the nearest side when its centre is inside.
        /// </summary>
        public static Vector2f Circle_AABB_CollisionResolve(CircleShape circle, RectangleShape rect)
        {
            Vector2f distance = circle.Position - ClosestPoint(circle.Position, rect);
            float length = MathF.Sqrt(distance.X * distance.X + distance.Y * distance.Y);
            if (length != 0)
            {
                return distance / length * (circle.Radius - length);
            }

            float left = circle.Position.X - (rect.Position.X - rect.Origin.X);
            float right = rect.Position.X - rect.Origin.X + rect.Size.X - circle.Position.X;
            float top = circle.Position.Y - (rect.Position.Y - rect.Origin.Y);
            float bottom = rect.Position.Y - rect.Origin.Y + rect.Size.Y - circle.Position.Y;
            float nearest = MathF.Min(MathF.Min(left, right), MathF.Min(top, bottom));
            if (nearest == left) return new Vector2f(-(left + circle.Radius), 0);
            if (nearest == right) return new Vector2f(right + circle.Radius, 0);
            if (nearest == top) return new Vector2f(0, -(top + circle.Radius));
            return new Vector2f(0, bottom + circle.Radius);
        }

        private static Vector2f ClosestPoint(Vector2f point, RectangleShape rect)
        {
            float left = rect.Position.X - rect.Origin.X;
            float top = rect.Position.Y - rect.Origin.Y;
            return new Vector2f(Math.Clamp(point.X, left, left + rect.Size.X), Math.Clamp(point.Y, top, top + rect.Size.Y));
        }

        /// <summary>
        /// True when an opaque pixel of one sprite lies on an opaque pixel of the other. The
        /// oriented boxes are tested first; only the pixels where their extents overlap are then
        /// mapped back into both textures and looked up in the cached alpha masks.
        /// </summary>
        public static bool PixelPerfectTest(Sprite a, Sprite b)
        {
            OrientedBoundingBox boxA = new OrientedBoundingBox(a);
            OrientedBoundingBox boxB = new OrientedBoundingBox(b);
            Vector2f[] axes =
            {
                boxA.Points[1] - boxA.Points[0], boxA.Points[3] - boxA.Points[0],
                boxB.Points[1] - boxB.Points[0], boxB.Points[3] - boxB.Points[0],
                new Vector2f(1, 0), new Vector2f(0, 1)
            };
            float left = 0, right = 0, top = 0, bottom = 0;
            for (int i = 0; i < axes.Length; i++)
            {
                boxA.ProjectOntoAxis(axes[i], out float minA, out float maxA);
                boxB.ProjectOntoAxis(axes[i], out float minB, out float maxB);
                if (maxA <= minB || maxB <= minA)
                {
                    return false;
                }
                // The last two axes, x and y, give the overlap's extent on screen.
                if (i == 4)
                {
                    left = MathF.Max(minA, minB);
                    right = MathF.Min(maxA, maxB);
                }
                if (i == 5)
                {
                    top = MathF.Max(minA, minB);
                    bottom = MathF.Min(maxA, maxB);
                }
            }

            Transform inverseA = a.Transform.GetInverse();
            Transform inverseB = b.Transform.GetInverse();
            for (float y = MathF.Floor(top); y < bottom; y++)
            {
                for (float x = MathF.Floor(left); x < right; x++)
                {
                    Vector2f point = new Vector2f(x + 0.5f, y + 0.5f);
                    if (Opaque(a, inverseA.TransformPoint(point)) && Opaque(b, inverseB.TransformPoint(point)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool Opaque(Sprite sprite, Vector2f local)
        {
            IntRect rect = sprite.TextureRect;
            if (local.X < 0 || local.Y < 0 || local.X >= rect.Width || local.Y >= rect.Height)
            {
                return false;
            }
            return bitmasks.GetPixel(sprite.Texture, (uint)(local.X + rect.Left), (uint)(local.Y + rect.Top)) > 0;
        }
    }
}
