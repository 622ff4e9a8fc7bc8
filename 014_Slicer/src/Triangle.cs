/*
 * Stores a triangle as a normal and a list of vertices kept in lexicographic order. That order
 * lets LexicographicCompare compare triangles position by position, so the same points given in
 * any order sort alike. Clone copies the normal and each vertex through Point3D.Clone.
 */
using System;
using System.Collections.Generic;

using Aura.Models.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Slicer
{
    public class Triangle
    {
        private Point3D normal;
        private List<Point3D> vertices;

        [ExcludeFromCodeCoverage]
        public Point3D Normal { get => normal; set => normal = value; }
        [ExcludeFromCodeCoverage]
        public List<Point3D> Vertices { get => vertices; private set => vertices = value; }

        public Triangle()
        {
            Vertices = new List<Point3D>(3);
        }


        [ExcludeFromCodeCoverage]
        private Triangle(Triangle proto)
           : this()
        {
            Normal = proto.Normal.Clone() as Point3D;
            foreach (var p in proto.Vertices)
            {
                Vertices.Add(p.Clone() as Point3D);
            }
        }

        [ExcludeFromCodeCoverage]
        public bool Equals(Triangle other)
        {
            if (other is null)
                return false;

            // Only checks that each of this triangle's vertices appears somewhere in the other's
            // list, using Point3D equality.
            if (!Normal.Equals(other.Normal))
                return false;
            foreach (var v in Vertices)
            {
                if (!other.Vertices.Contains(v))
                    return false;
            }
            return true;
        }


        public void SetVertices(List<Point3D> vertices)
        {
            foreach (var vertex in vertices)
            {
                // Vertices are appended to any already present rather than replacing them.
                Vertices.Add(vertex);
            }
            Vertices.Sort((a, b) => Point3D.LexicographicCompare(a, b));
        }

        [ExcludeFromCodeCoverage]
        public object Clone()
        {
            return new Triangle(this);
        }

        /// <summary>
        /// Assumes both triangles hold at least three vertices sorted by SetVertices; the first
        /// differing vertex decides the result.
        /// </summary>
        public static int LexicographicCompare(Triangle a, Triangle b)
        {
            int ret;

            ret = Point3D.LexicographicCompare(a.Vertices[0], b.Vertices[0]);
            if (ret != 0)
                return ret;
            ret = Point3D.LexicographicCompare(a.Vertices[1], b.Vertices[1]);
            if (ret != 0)
                return ret;
            return Point3D.LexicographicCompare(a.Vertices[2], b.Vertices[2]);
        }
    }
}
