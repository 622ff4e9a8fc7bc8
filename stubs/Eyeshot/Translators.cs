// Stands in for devDept Eyeshot's STL export (a CAD library, not served). It writes the meshes it
// is given, triangle by triangle, as binary or ASCII STL; each facet normal is worked out from
// the triangle's corners (right-hand rule), and the mesh's own normal indices are not used.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace devDept.Eyeshot.Translators
{
    /// <summary>
    /// What to write. There are no layer styles, blocks or selections here: the callers pass null
    /// blocks, and every entity given is written whatever the layers or selectedOnly say.
    /// </summary>
    public class WriteParams
    {
        public IList<Entity> Entities { get; }

        public WriteParams(IList<Entity> entities, LayerKeyedCollection layers, object blocks, bool selectedOnly)
        {
            Entities = entities;
        }
    }

    public class WriteSTL
    {
        private readonly WriteParams _params;
        private readonly Stream _stream;
        private readonly bool _ascii;

        public WriteSTL(WriteParams writeParams, Stream stream, bool ascii)
        {
            _params = writeParams;
            _stream = stream;
            _ascii = ascii;
        }

        /// <summary>
        /// Writes the file into the stream and leaves the stream open, positioned at its end.
        /// </summary>
        public void DoWork()
        {
            var facets = new List<Point3D[]>();
            foreach (var entity in _params.Entities)
            {
                if (entity is Mesh mesh)
                    foreach (var t in mesh.Triangles)
                        facets.Add(new[] { mesh.Vertices[t.V1], mesh.Vertices[t.V2], mesh.Vertices[t.V3] });
            }

            if (_ascii)
                WriteAscii(facets);
            else
                WriteBinary(facets);
        }

        private void WriteBinary(List<Point3D[]> facets)
        {
            using (var writer = new BinaryWriter(_stream, Encoding.ASCII, true))
            {
                writer.Write(new byte[80]);
                writer.Write((uint)facets.Count);
                foreach (var facet in facets)
                {
                    var n = Normal(facet);
                    foreach (var v in new[] { n, facet[0], facet[1], facet[2] })
                    {
                        writer.Write((float)v.X);
                        writer.Write((float)v.Y);
                        writer.Write((float)v.Z);
                    }
                    writer.Write((ushort)0);
                }
            }
        }

        private void WriteAscii(List<Point3D[]> facets)
        {
            using (var writer = new StreamWriter(_stream, new UTF8Encoding(false), 1024, true))
            {
                writer.NewLine = "\n";
                writer.WriteLine("solid");
                foreach (var facet in facets)
                {
                    writer.WriteLine("  facet normal " + Format(Normal(facet)));
                    writer.WriteLine("    outer loop");
                    foreach (var v in facet)
                        writer.WriteLine("      vertex " + Format(v));
                    writer.WriteLine("    endloop");
                    writer.WriteLine("  endfacet");
                }
                writer.WriteLine("endsolid");
            }
        }

        private static string Format(Point3D p)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:e6} {1:e6} {2:e6}", p.X, p.Y, p.Z);
        }

        /// <summary>
        /// Unit normal of the triangle a, b, c; zero for a triangle without area.
        /// </summary>
        private static Point3D Normal(Point3D[] f)
        {
            double ux = f[1].X - f[0].X, uy = f[1].Y - f[0].Y, uz = f[1].Z - f[0].Z;
            double vx = f[2].X - f[0].X, vy = f[2].Y - f[0].Y, vz = f[2].Z - f[0].Z;
            double nx = uy * vz - uz * vy, ny = uz * vx - ux * vz, nz = ux * vy - uy * vx;
            double length = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            return length == 0 ? new Point3D(0, 0, 0) : new Point3D(nx / length, ny / length, nz / length);
        }
    }
}
