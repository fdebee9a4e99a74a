/*
 * Line-of-sight rays: a Ray is a two-vertex segment that Cast shortens to where it crosses a
 * Boundry segment, and a RayProjector keeps one ray per soldier from a shared origin. The expected
 * order per update is Set for the origins, LookAt to stretch each ray to its soldier, Cast to clip
 * against walls, then CastHit. AABB is a separate centred outline box.
 */
using SFML.Graphics;
using SFML.System;
using System.Linq;
using GameObjects;
using System;
using System.Collections.Generic;

//Code: https://stackoverflow.com/questions/1073336/circle-line-segment-collision-detection-algorithm

namespace RayCast
{
    /// <summary>
    /// A wall stored as a two-vertex Lines array; Ray.Cast reads its endpoints directly from
    /// boundryline.
    /// </summary>
    public class Boundry
    {
        public VertexArray boundryline = new VertexArray(PrimitiveType.Lines, 2);

        public Boundry(Vector2f pos1, Vector2f pos2, Color color)
        {
            boundryline[0] = new Vertex(pos1, color);
            boundryline[1] = new Vertex(pos2, color);
        }

        public void Draw(RenderWindow window)
        {
            window.Draw(boundryline);
        }
    }

    public class AABB
    {
        public RectangleShape rect { get; private set; }
        public AABB(float width, float height, Vector2f position, Color color)
        {
            rect = new RectangleShape(new Vector2f(width, height));
            rect.Origin = new Vector2f(width / 2, height / 2);
            rect.Position = position;
            rect.FillColor = Color.Transparent;
            rect.OutlineColor = color;
            rect.OutlineThickness = 1f;
        }
        public void Draw(RenderWindow window)
        {
            window.Draw(rect);
        }
    }

    public class Ray : Transformable
    {
        /// <summary>
        /// Vertex 0 is the ray's origin and vertex 1 its current end; Cast moves vertex 1 onto any
        /// intersection.
        /// </summary>
        public VertexArray rayline = new VertexArray(PrimitiveType.Lines, 2);
        public Vector2f intersect;
        private Color colorLine;

        public Ray(Vector2f pos, Color color)
        {
            colorLine = color;

            rayline[0] = new Vertex(pos, color);
        }
        public void Draw(RenderWindow window)
        {
            window.Draw(rayline);
        }

        public void LookAt(Vector2f dir)
        {
            rayline[1] = new Vertex(dir, colorLine);
        }

        public bool Cast(Boundry boundry)
        {
            float x1 = boundry.boundryline[0].Position.X;
            float y1 = boundry.boundryline[0].Position.Y;
            float x2 = boundry.boundryline[1].Position.X;
            float y2 = boundry.boundryline[1].Position.Y;

            float x3 = rayline[0].Position.X;
            float y3 = rayline[0].Position.Y;
            float x4 = rayline[1].Position.X;
            float y4 = rayline[1].Position.Y;

            // Two-line intersection: t is the position along the boundary and u the position along
            // the ray. A zero denominator means the lines are parallel or collinear, which never
            // counts as a hit.
            float denom = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);

            //check if lines are paralel
            if (denom == 0)
            {
                return false;
            }

            float t = ((x1 - x3) * (y3 - y4) - (y1 - y3) * (x3 - x4)) / denom;
            float u = -((x1 - x2) * (y1 - y3) - (y1 - y2) * (x1 - x3)) / denom;

            // Both parameters must lie strictly inside 0..1, so touching an endpoint is a miss.
            // Boundary (0,0)-(10,0) and ray (5,-5)-(5,5) give denom 100, t = 0.5 and u = 0.5, a
            // hit at (5, 0).
            if (t > 0f && t < 1f & u > 0f & u < 1f)
            {
                float pX = x1 + t * (x2 - x1);
                float pY = y1 + t * (y2 - y1);

                intersect = new Vector2f(pX, pY);

                // Because the ray is shortened here, later boundaries are tested against the
                // clipped segment, so after all casts it ends at the nearest crossing.
                rayline[1] = new Vertex(intersect, colorLine);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    class RayProjector : Transformable
    {
        public List<Ray> rays = new List<Ray>();

        private Color colorLine;

        public RayProjector(Vector2f pos, List<Soldier> soldiers, Color color)
        {
            colorLine = color;

            foreach (var item in soldiers)
            {
                rays.Add(new Ray(pos, colorLine));
            }
        }

        public void Draw(RenderWindow window)
        {
            foreach (var ray in rays)
            {
                ray.Draw(window);
            }
        }

        public void Set(Vector2f pos)
        {
            foreach (var ray in rays)
            {
                ray.rayline[0] = new Vertex(pos, colorLine);
            }
        }

        /// <summary>
        /// Resets each ray's end to soldier i's sprite position, which undoes any earlier clipping.
        /// rays[i] must exist for every soldier, so the list should match the one given to the
        /// constructor.
        /// </summary>
        public void LookAt(List<Soldier> soldiers)
        {
            for (int i = 0; i < soldiers.Count(); i++)
            {
                rays[i].rayline[1] = new Vertex(soldiers[i].sprite.Position, colorLine);
            }
        }

        public void Cast(List<Boundry> boundries)
        {
            foreach (var ray in rays)
            {
                foreach (var boundry in boundries)
                {
                    ray.Cast(boundry);
                }
            }
        }

        /// <summary>
        /// True when any ray still ends exactly on the soldier's position, meaning no boundary
        /// clipped it. The test uses exact float equality and checks every ray, not only the
        /// soldier's own.
        /// </summary>
        public bool CastHit(Soldier soldier)
        {
            bool hit = false;
            foreach (var ray in rays)
            {
                if (ray.rayline[1].Position == soldier.sprite.Position)
                {
                    hit = true;
                }
            }
            return hit;
        }
    }
}
