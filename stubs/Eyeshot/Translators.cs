// Stands in for devDept Eyeshot's STL export and import (a CAD library, not served). It writes the
// meshes it is given, triangle by triangle, as binary or ASCII STL; each facet normal is worked out
// from the triangle's corners (right-hand rule), and the mesh's own normal indices are not used.
// It reads binary or ASCII STL back into one mesh.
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

    /// <summary>
    /// Reads an STL file (binary, or ASCII when it starts with "solid" and its size does not fit
    /// the binary layout) from the stream into one mesh, the only entity. Corners are shared only
    /// within a facet; the normal indices repeat the vertex indices.
    /// </summary>
    public class ReadSTL
    {
        private readonly Stream _stream;

        public Entity[] Entities { get; private set; }

        public ReadSTL(Stream stream)
        {
            _stream = stream;
        }

        public void DoWork()
        {
            byte[] data;
            using (var copy = new MemoryStream())
            {
                _stream.CopyTo(copy);
                data = copy.ToArray();
            }

            var corners = IsBinary(data) ? ReadBinary(data) : ReadAscii(data);
            var mesh = new Mesh(corners.Count, corners.Count / 3, Mesh.natureType.Plain);
            corners.CopyTo(mesh.Vertices);
            for (int i = 0; i < mesh.Triangles.Length; i++)
                mesh.Triangles[i] = new SmoothTriangle(3 * i, 3 * i + 1, 3 * i + 2, 3 * i, 3 * i + 1, 3 * i + 2);
            mesh.UpdateBoundingBox(new TraversalParams());
            Entities = new Entity[] { mesh };
        }

        private static bool IsBinary(byte[] data)
        {
            if (data.Length >= 84 && 84 + 50L * BitConverter.ToUInt32(data, 80) == data.Length)
                return true;
            return !Encoding.ASCII.GetString(data, 0, Math.Min(5, data.Length)).Equals("solid", StringComparison.OrdinalIgnoreCase);
        }

        private static List<Point3D> ReadBinary(byte[] data)
        {
            var corners = new List<Point3D>();
            uint count = BitConverter.ToUInt32(data, 80);
            for (int f = 0; f < count; f++)
            {
                // 12 bytes of normal, then three corners of three floats each.
                int offset = 84 + 50 * f + 12;
                for (int c = 0; c < 3; c++, offset += 12)
                    corners.Add(new Point3D(BitConverter.ToSingle(data, offset), BitConverter.ToSingle(data, offset + 4), BitConverter.ToSingle(data, offset + 8)));
            }
            return corners;
        }

        private static List<Point3D> ReadAscii(byte[] data)
        {
            var corners = new List<Point3D>();
            foreach (var line in Encoding.ASCII.GetString(data).Split('\n'))
            {
                var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 4 && words[0] == "vertex")
                    corners.Add(new Point3D(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture), double.Parse(words[3], CultureInfo.InvariantCulture)));
            }
            return corners;
        }
    }
}
