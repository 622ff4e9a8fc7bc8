// Stand-in for geometry3Sharp's (g3) mesh file reading: StandardMeshReader with ReadOptions,
// IOReadResult and IOCode. It reads STL only, ASCII and binary, from a path or from a stream with
// the format named separately. STEP and other formats are answered with UnknownFormatError.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace g3
{
    /// <summary>
    /// The outcome of a read.
    /// </summary>
    public enum IOCode
    {
        Ok,
        FileAccessError,
        UnknownFormatError,
        FileParsingError
    }

    /// <summary>
    /// Options for reading a mesh file. The STL reader has none to choose.
    /// </summary>
    public class ReadOptions
    {
        public ReadOptions()
        {
        }
    }

    /// <summary>
    /// The code of a read and, when it failed, a message saying why.
    /// </summary>
    public struct IOReadResult
    {
        public IOCode code;
        public string message;

        public IOReadResult(IOCode code, string message)
        {
            this.code = code;
            this.message = message;
        }
    }

    /// <summary>
    /// Reads mesh files into a <see cref="DMesh3Builder"/>, choosing the parser from the file
    /// extension or the format name given. STL is the only format read: an ASCII file gives one
    /// mesh for each "solid" body in it, a binary file gives one mesh. Corners of facets that fall
    /// on the very same point are joined into one vertex of the mesh.
    /// </summary>
    public static class StandardMeshReader
    {
        public static IOReadResult ReadFile(string filename, ReadOptions options, DMesh3Builder builder)
        {
            string format = Path.GetExtension(filename);
            if (!IsStl(format))
                return UnknownFormat(format);

            byte[] data;
            try
            {
                data = File.ReadAllBytes(filename);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return new IOReadResult(IOCode.FileAccessError, "Could not read file " + filename + ": " + ex.Message);
            }

            return ReadStl(data, builder);
        }

        /// <param name="sFormat">The format as a file extension, with or without the dot, in any case ("stl", ".STL").</param>
        public static IOReadResult ReadFile(Stream stream, string sFormat, ReadOptions options, DMesh3Builder builder)
        {
            if (!IsStl(sFormat))
                return UnknownFormat(sFormat);

            byte[] data;
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                data = buffer.ToArray();
            }

            return ReadStl(data, builder);
        }

        private static bool IsStl(string format)
        {
            return format != null && string.Equals(format.TrimStart('.'), "stl", StringComparison.OrdinalIgnoreCase);
        }

        private static IOReadResult UnknownFormat(string format)
        {
            return new IOReadResult(IOCode.UnknownFormatError, "format '" + format + "' is not supported");
        }

        private static IOReadResult ReadStl(byte[] data, DMesh3Builder builder)
        {
            // A binary file is exactly 84 bytes of header and count plus 50 bytes per triangle. Its
            // 80-byte header may itself begin with "solid", so the size is checked first.
            if (data.Length >= 84)
            {
                long count = BitConverter.ToUInt32(data, 80);
                if (84 + 50 * count == data.Length)
                    return ReadBinaryStl(data, (int)count, builder);
            }

            if (StartsWithSolid(data))
                return ReadAsciiStl(data, builder);

            return new IOReadResult(IOCode.FileParsingError,
                "not an STL file: no ASCII 'solid' header, and the size does not match a binary triangle count");
        }

        private static bool StartsWithSolid(byte[] data)
        {
            int i = 0;
            while (i < data.Length && char.IsWhiteSpace((char)data[i]))
                i++;
            return data.Length - i >= 5
                && string.Equals(Encoding.ASCII.GetString(data, i, 5), "solid", StringComparison.OrdinalIgnoreCase);
        }

        private static IOReadResult ReadBinaryStl(byte[] data, int count, DMesh3Builder builder)
        {
            var mesh = new DMesh3();
            var welder = new Dictionary<(double, double, double), int>();
            var corner = new int[3];
            for (int t = 0; t < count; t++)
            {
                // Each record: normal (3 floats), three corners (3 floats each), 2 attribute bytes.
                // The stored normal is not kept: the winding gives the facet's side.
                int offset = 84 + 50 * t + 12;
                for (int k = 0; k < 3; k++)
                {
                    var v = new Vector3d(
                        BitConverter.ToSingle(data, offset),
                        BitConverter.ToSingle(data, offset + 4),
                        BitConverter.ToSingle(data, offset + 8));
                    corner[k] = Weld(mesh, welder, v);
                    offset += 12;
                }
                mesh.AppendTriangle(corner[0], corner[1], corner[2]);
            }

            builder.Meshes.Add(mesh);
            return new IOReadResult(IOCode.Ok, "");
        }

        private static IOReadResult ReadAsciiStl(byte[] data, DMesh3Builder builder)
        {
            string[] lines = Encoding.UTF8.GetString(data).Split('\n');
            var meshes = new List<DMesh3>();
            DMesh3 mesh = null;
            Dictionary<(double, double, double), int> welder = null;
            var loop = new List<int>();

            for (int n = 0; n < lines.Length; n++)
            {
                string[] tokens = lines[n].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0)
                    continue;

                string keyword = tokens[0].ToLowerInvariant();
                if (keyword == "solid" || (mesh == null && keyword != "endsolid"))
                {
                    // A new body starts at each "solid"; facets before any "solid" open one too.
                    mesh = new DMesh3();
                    welder = new Dictionary<(double, double, double), int>();
                    meshes.Add(mesh);
                    if (keyword == "solid")
                        continue;
                }

                switch (keyword)
                {
                    case "endsolid":
                        mesh = null;
                        break;
                    case "outer":
                        loop.Clear();
                        break;
                    case "vertex":
                        if (tokens.Length < 4
                            || !TryParse(tokens[1], out double x)
                            || !TryParse(tokens[2], out double y)
                            || !TryParse(tokens[3], out double z))
                        {
                            return new IOReadResult(IOCode.FileParsingError,
                                string.Format("line {0}: a vertex needs three numbers: '{1}'", n + 1, lines[n].Trim()));
                        }
                        loop.Add(Weld(mesh, welder, new Vector3d(x, y, z)));
                        break;
                    case "endloop":
                        // A loop of more than three corners is split into a fan of triangles.
                        for (int k = 2; k < loop.Count; k++)
                            mesh.AppendTriangle(loop[0], loop[k - 1], loop[k]);
                        loop.Clear();
                        break;
                    case "facet":
                    case "endfacet":
                        break;
                    default:
                        return new IOReadResult(IOCode.FileParsingError,
                            string.Format("line {0}: unexpected '{1}'", n + 1, tokens[0]));
                }
            }

            builder.Meshes.AddRange(meshes);
            return new IOReadResult(IOCode.Ok, "");
        }

        private static bool TryParse(string s, out double value)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Returns the ID of the mesh vertex at exactly this position, adding it if there is none.
        /// </summary>
        private static int Weld(DMesh3 mesh, Dictionary<(double, double, double), int> welder, Vector3d v)
        {
            var key = (v.x, v.y, v.z);
            if (!welder.TryGetValue(key, out int id))
            {
                id = mesh.AppendVertex(v);
                welder.Add(key, id);
            }
            return id;
        }
    }
}
