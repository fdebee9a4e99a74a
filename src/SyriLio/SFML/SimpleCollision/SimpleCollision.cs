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
}
