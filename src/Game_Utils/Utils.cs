/*
 * Stateless vector, angle and interpolation helpers for SFML's Vector2f, plus debug routines that
 * build short-lived shapes or vertex arrays and draw them straight to a RenderWindow.
 * RotateVector, AngleBetween, ToDegrees and ToRadians work in degrees, while RotateVectorAlt and
 * AngleBetweenAlt take or return radians. Normalize builds on Magnitude, RotateVector on
 * ToRadians, AngleBetween on ToDegrees, and the vector Lerp on the float Lerp.
 */
using System;
using SFML.Graphics;
using SFML.System;
using RayCast;

namespace Game_Utils
{
    public static class Utils
    {
        /// <summary>
        /// Returns the length: (3, 4) gives 5. Normalize divides by this value.
        /// </summary>
        public static float Magnitude(this Vector2f input)
        {
            float x = input.X;
            float y = input.Y;

            float result = x * x + y * y;

            return MathF.Sqrt(result);
        }

        //source :http://www.miniphysics.com/dy_convert_radian_to_degree.html
        public static float ToDegrees(this float val)
        {
            // Multiplying by 180 / PI maps radians to degrees, so PI / 2 gives 90.
            const float PI = 3.1415927f;

            float angle = val * (180 / PI);

            return angle; //angle in degrees
        }

        public static float ToRadians(this float val)
        {
            // The inverse factor PI / 180 turns 180 degrees into PI.
            float PI = 3.1415927f;

            float angle = val * (PI / 180);

            return angle;
        }
        /// <summary>
        /// Divides each component by Magnitude, so (0, -2) becomes (0, -1). A zero vector is
        /// returned unchanged, which avoids dividing by zero.
        /// </summary>
        public static Vector2f Normalize(this Vector2f source)
        {
            Vector2f result;

            float x = source.X;
            float y = source.Y;

            float length = source.Magnitude();

            if (length != 0)
            {
                result.X = x / length;
                result.Y = y / length;
            }
            else
            {
                result = source;
            }

            return result;
        }

        //solution from chat gpt
        public static Vector2f NormalizeAlt(this Vector2f source)
        {
            // Calculate the length of the vector
            float length = MathF.Sqrt(source.X * source.X + source.Y * source.Y);

            // Normalize the vector if its length is not zero
            if (length != 0)
                return new Vector2f(source.X / length, source.Y / length);

            // Return the original vector if its length is zero
            return source;
        }



        //other functions
        public static float Lerp(this float firstFloat, float secondFloat, float t, bool clamped = true)
        {
            // With clamped set, t is pinned to [0, 1] so the result stays between the inputs.
            // Unclamped, t = 1.5 on 2 and 6 extrapolates to 8.
            if (clamped)
            {
                if (t >= 1f)
                {
                    t= 1f;
                }
                else if (t <= 0)
                {
                    t= 0f;
                }
            }

            // Linear blend: Lerp(2, 6, 0.25) gives 2 + 4 * 0.25 = 3.
            return firstFloat + (secondFloat - firstFloat) * t;
        }

        /// <summary>
        /// Rotates v by angle degrees about the origin with the 2D rotation matrix. Rotating (1, 0)
        /// by 90 gives roughly (0, 1), with a tiny float error in X.
        /// </summary>
        public static Vector2f RotateVector(Vector2f v, float angle)
        {
            // The old components are saved first because v.X is overwritten before v.Y is computed
            // from it.
            float vecX = v.X;
            float vecY = v.Y;

            float rad = ToRadians(angle);

            v.X = vecX * MathF.Cos(rad) - vecY * MathF.Sin(rad);
            v.Y = vecX * MathF.Sin(rad) + vecY * MathF.Cos(rad);
            return v;
        }

        /// <summary>
        /// Same rotation as RotateVector, but angle is in radians, so a quarter turn is PI / 2.
        /// </summary>
        public static Vector2f RotateVectorAlt(Vector2f v, float angle)
        {
            // Calculate the rotated x and y components
            float rotatedX = v.X * MathF.Cos(angle) - v.Y * MathF.Sin(angle);
            float rotatedY = v.X * MathF.Sin(angle) + v.Y * MathF.Cos(angle);

            return new Vector2f(rotatedX, rotatedY);
        }

        /// <summary>
        /// Gives the direction from end toward start in degrees, between -180 and 180. Start (0, 0)
        /// and end (1, 0) give Atan2(0, -1), which is 180.
        /// </summary>
        public static float AngleBetween(Vector2f start, Vector2f end)
        {
            float a = start.X - end.X;
            float b = start.Y - end.Y;
            

            float c = ToDegrees(MathF.Atan2(b, a));

            return c;
        }

        //solution from chatgpt
        public static float AngleBetweenAlt(Vector2f v1, Vector2f v2)
        {
            // Calculate the difference between the x and y coordinates of the vectors
            float dx = v2.X - v1.X;
            // Measures from v1 toward v2 and returns radians. The pair (0, 0), (1, 0) gives 0 here
            // but 180 in AngleBetween.
            float dy = v2.Y - v1.Y;

            // Return the angle between the vectors in radians
            return MathF.Atan2(dy, dx);
        }

        /// <summary>
        /// Euclidean distance: (0, 0) and (3, 4) are 5 apart.
        /// </summary>
        public static float Distance(Vector2f a, Vector2f b)
        {
            float deltaX = (a.X - b.X) * (a.X - b.X);
            float deltaY = (a.Y - b.Y) * (a.Y - b.Y);
            float result = deltaX + deltaY;

            return MathF.Sqrt(result);
        }

        /// <summary>
        /// Each component goes through the float Lerp with its default clamping, so a t outside [0,
        /// 1] returns one of the end vectors.
        /// </summary>
        public static Vector2f Lerp(Vector2f firstVector, Vector2f secondVector, float t)
        {
            float x = Lerp(firstVector.X, secondVector.X, t);
            float y = Lerp(firstVector.Y, secondVector.Y, t);
            Vector2f finalVector = new Vector2f(x, y);

            return finalVector;
        }

        //for collision system
        public static float Dot(Vector2f lhs, Vector2f rhs)
        {
            // Dot product: (1, 2) and (3, 4) give 3 + 8 = 11. A result of zero means the vectors
            // are perpendicular.
            float xResult = lhs.X * rhs.X;
            float yResult = lhs.Y * rhs.Y;

            float result = xResult + yResult;

            return result;
        }

        /// <summary>
        /// Uses C#'s remainder, so Index(7, 5) is 2. A negative index gives zero or below (-1 gives
        /// -1), and an arrayLength of 0 throws DivideByZeroException.
        /// </summary>
        public static int Index(int index, int arrayLength)
        {
            return index % arrayLength;
        }



        //draw methods for debugging
        public static void DrawCircle(RenderWindow window, Vector2f position, int radius, Color color, Color outline)
        {
            CircleShape c = new CircleShape(radius);
            // An origin of (radius, radius) puts the circle's centre, not its top-left corner, on
            // position.
            c.Origin = new Vector2f(radius, radius);
            c.Position = position;
            c.FillColor = color;
            c.OutlineColor = outline;
            c.OutlineThickness = 1f;

            window.Draw(c);

        }

        public static void DrawRectOutline(RenderWindow window, Vector2f position, int width, int height, Color color)
        {
            RectangleShape r = new RectangleShape(new Vector2f(width, height));
            // Centres the rectangle on position. With integer division, a width of 5 gives an
            // origin X of 2.
            r.Origin = new Vector2f(width / 2, height / 2);
            r.Position = position;
            r.FillColor = Color.Transparent;
            r.OutlineColor = color;
            r.OutlineThickness = 3f;
            

            window.Draw(r);
            
        }

        public static void DrawLine(RenderWindow window, Vector2f startPoint, Vector2f endPoint, Color color)
        {
            Vertex[] line =
            {
                new Vertex(startPoint, color),
                new Vertex(endPoint, color)
            };

            window.Draw(line, 0, 2, PrimitiveType.Lines);
        }


        /// <summary>
        /// Outlines a width-by-height rectangle whose corner with the smallest X and Y is position,
        /// unlike DrawRectOutline, which centres it. Each side is a separate one-pixel Lines draw.
        /// </summary>
        public static void DrawRectOutlineWithLine(RenderWindow window, Vector2f position, int width, int height, Color color)
        {
            Vector2f topLeft = new Vector2f(position.X, position.Y + height);
            Vector2f bottomLeft = new Vector2f(position.X, position.Y);
            Vector2f bottomRight = new Vector2f(position.X + width, position.Y);
            Vector2f topRight = new Vector2f(position.X + width, position.Y + height);

            Vertex[] left =
            {
                new Vertex(topLeft, color),
                new Vertex(bottomLeft, color)
            };

            Vertex[] bottom =
            {
                new Vertex(bottomLeft, color),
                new Vertex(bottomRight, color)
            };

            Vertex[] right =
            {
                new Vertex(bottomRight, color),
                new Vertex(topRight, color)
            };

            Vertex[] top =
            {
                new Vertex(topRight, color),
                new Vertex(topLeft, color)
            };

            window.Draw(left, 0, 2, PrimitiveType.Lines);
            window.Draw(bottom, 0, 2, PrimitiveType.Lines);
            window.Draw(right, 0, 2, PrimitiveType.Lines);
            window.Draw(top, 0, 2, PrimitiveType.Lines);
        }

        /// <summary>
        /// Takes four arbitrary corners, so it can outline a rotated or skewed quadrilateral. Sides
        /// are drawn in the order the corners are passed, closing back at topLeft.
        /// </summary>
        public static void DrawRectangleChangingOutline(RenderWindow window, Vector2f topLeft, Vector2f bottomLeft
            , Vector2f bottomRight, Vector2f topRight, Color color)
        {
            Vertex[] left =
            {
                new Vertex(topLeft, color),
                new Vertex(bottomLeft, color),
            };

            window.Draw(left, 0, 2, PrimitiveType.Lines);

            Vertex[] bottom =
            {
                new Vertex(bottomLeft, color),
                new Vertex(bottomRight, color),
            };

            window.Draw(bottom, 0, 2, PrimitiveType.Lines);

            Vertex[] right =
            {
                new Vertex(bottomRight, color),
                new Vertex(topRight, color),
            };

            window.Draw(right, 0, 2, PrimitiveType.Lines);

            Vertex[] top =
            {
                new Vertex(topRight, color),
                new Vertex(topLeft, color),
            };

            window.Draw(top, 0, 2, PrimitiveType.Lines);
        }
    }
}
