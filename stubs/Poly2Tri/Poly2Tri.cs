// Stand-in for the outside polygon triangulation library "Poly2Tri" (namespace Poly2Tri), which no
// package registry serves: a small working triangulation of a simple polygon by ear clipping, with
// only the members this program calls. Triangulate throws for an outline that cannot be
// triangulated (fewer than three points, repeated points, crossing edges, no area).
using System;
using System.Collections.Generic;

namespace Poly2Tri
{
    public class TriangulationPoint
    {
        public TriangulationPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public float Xf { get { return (float)X; } }
        public float Yf { get { return (float)Y; } }
    }

    public class PolygonPoint : TriangulationPoint
    {
        public PolygonPoint(double x, double y) : base(x, y) { }
    }

    /// <summary>One triangle of the result, its three points counter-clockwise.</summary>
    public class Triangle
    {
        internal Triangle(TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
        {
            Points = new[] { a, b, c };
        }

        public TriangulationPoint[] Points { get; private set; }
    }

    public class Polygon
    {
        public Polygon(IList<PolygonPoint> points)
        {
            Points = new List<PolygonPoint>(points);
            Triangles = new List<Triangle>();
        }

        public IList<PolygonPoint> Points { get; private set; }

        /// <summary>Filled by P2T.Triangulate.</summary>
        public IList<Triangle> Triangles { get; private set; }
    }

    public static class P2T
    {
        /// <summary>
        /// Triangulates by ear clipping, where the library builds a constrained Delaunay
        /// triangulation. For the same outline the triangles can therefore differ in shape and
        /// order, though they cover the same area.
        /// </summary>
        public static void Triangulate(Polygon polygon)
        {
            var points = polygon.Points;
            int n = points.Count;
            if (n < 3)
                throw new ArgumentException("A polygon needs at least three points.");
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                    if (points[i].X == points[j].X && points[i].Y == points[j].Y)
                        throw new ArgumentException("The polygon repeats a point.");
            for (int i = 0; i < n; i++)
                for (int j = i + 2; j < n; j++)
                    if ((j + 1) % n != i && SegmentsTouch(points[i], points[(i + 1) % n], points[j], points[(j + 1) % n]))
                        throw new ArgumentException("The polygon's edges cross.");

            // Work counter-clockwise, so a convex corner has a positive cross product.
            var ring = new List<TriangulationPoint>(points);
            if (SignedArea(ring) < 0)
                ring.Reverse();

            var triangles = new List<Triangle>();
            while (ring.Count > 3)
            {
                bool clipped = false;
                for (int i = 0; i < ring.Count && !clipped; i++)
                {
                    var a = ring[(i + ring.Count - 1) % ring.Count];
                    var b = ring[i];
                    var c = ring[(i + 1) % ring.Count];
                    double cross = Cross(a, b, c);
                    if (cross == 0)
                    {
                        // A straight corner adds no area: drop it.
                        ring.RemoveAt(i);
                        clipped = true;
                    }
                    else if (cross > 0 && !AnyPointInside(ring, a, b, c))
                    {
                        triangles.Add(new Triangle(a, b, c));
                        ring.RemoveAt(i);
                        clipped = true;
                    }
                }
                if (!clipped)
                    throw new InvalidOperationException("The polygon cannot be triangulated.");
            }
            if (Cross(ring[0], ring[1], ring[2]) > 0)
                triangles.Add(new Triangle(ring[0], ring[1], ring[2]));
            if (triangles.Count == 0)
                throw new InvalidOperationException("The polygon has no area.");

            polygon.Triangles.Clear();
            foreach (var t in triangles)
                polygon.Triangles.Add(t);
        }

        private static double Cross(TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        private static double SignedArea(IList<TriangulationPoint> ring)
        {
            double sum = 0;
            for (int i = 0; i < ring.Count; i++)
            {
                var p = ring[i];
                var q = ring[(i + 1) % ring.Count];
                sum += p.X * q.Y - q.X * p.Y;
            }
            return sum / 2;
        }

        private static bool AnyPointInside(IList<TriangulationPoint> ring, TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
        {
            foreach (var p in ring)
            {
                if (p == a || p == b || p == c)
                    continue;
                if (Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0)
                    return true;
            }
            return false;
        }

        private static bool SegmentsTouch(TriangulationPoint p1, TriangulationPoint p2, TriangulationPoint q1, TriangulationPoint q2)
        {
            double d1 = Cross(q1, q2, p1), d2 = Cross(q1, q2, p2);
            double d3 = Cross(p1, p2, q1), d4 = Cross(p1, p2, q2);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
                return true;
            return (d1 == 0 && OnSegment(q1, q2, p1)) || (d2 == 0 && OnSegment(q1, q2, p2))
                || (d3 == 0 && OnSegment(p1, p2, q1)) || (d4 == 0 && OnSegment(p1, p2, q2));
        }

        private static bool OnSegment(TriangulationPoint s1, TriangulationPoint s2, TriangulationPoint p)
        {
            return Math.Min(s1.X, s2.X) <= p.X && p.X <= Math.Max(s1.X, s2.X)
                && Math.Min(s1.Y, s2.Y) <= p.Y && p.Y <= Math.Max(s1.Y, s2.Y);
        }
    }
}
