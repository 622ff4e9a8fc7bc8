// Stand-in for geometry3Sharp's (g3) mesh types: the interfaces IMesh and IDeformableMesh, the
// indexed triangle mesh DMesh3 and DMesh3Builder, which collects the meshes a reader produces.
using System;
using System.Collections.Generic;

namespace g3
{
    /// <summary>
    /// Read access to an indexed triangle mesh. Vertex and triangle IDs run from 0 up to
    /// MaxVertexID and MaxTriangleID; IsVertex and IsTriangle tell which IDs are in use.
    /// </summary>
    public interface IMesh
    {
        int MaxVertexID { get; }
        int TriangleCount { get; }
        int MaxTriangleID { get; }
        bool HasVertexNormals { get; }

        bool IsVertex(int vID);
        bool IsTriangle(int tID);
        Vector3d GetVertex(int vID);
        Vector3f GetVertexNormal(int vID);
        Index3i GetTriangle(int tID);
    }

    /// <summary>
    /// A mesh whose vertex positions and normals can be changed in place.
    /// </summary>
    public interface IDeformableMesh : IMesh
    {
        void SetVertex(int vID, Vector3d v);
        void SetVertexNormal(int vID, Vector3f n);
    }

    /// <summary>
    /// An indexed triangle mesh: vertex positions, optional per-vertex normals and triangles as
    /// triples of vertex IDs. Nothing is ever removed, so every ID below the counts is in use.
    /// </summary>
    public class DMesh3 : IDeformableMesh
    {
        private readonly List<double> vertices = new List<double>();
        private readonly List<float> normals;
        private readonly List<int> triangles = new List<int>();

        /// <param name="wantNormals">Whether the mesh keeps a normal for each vertex.</param>
        public DMesh3(bool wantNormals = false)
        {
            if (wantNormals)
                normals = new List<float>();
        }

        public int MaxVertexID => vertices.Count / 3;

        public int TriangleCount => triangles.Count / 3;

        public int MaxTriangleID => TriangleCount;

        public bool HasVertexNormals => normals != null;

        public bool IsVertex(int vID)
        {
            return vID >= 0 && vID < MaxVertexID;
        }

        public bool IsTriangle(int tID)
        {
            return tID >= 0 && tID < TriangleCount;
        }

        public Vector3d GetVertex(int vID)
        {
            int i = 3 * vID;
            return new Vector3d(vertices[i], vertices[i + 1], vertices[i + 2]);
        }

        public void SetVertex(int vID, Vector3d v)
        {
            int i = 3 * vID;
            vertices[i] = v.x;
            vertices[i + 1] = v.y;
            vertices[i + 2] = v.z;
        }

        public Vector3f GetVertexNormal(int vID)
        {
            int i = 3 * vID;
            return new Vector3f(normals[i], normals[i + 1], normals[i + 2]);
        }

        public void SetVertexNormal(int vID, Vector3f n)
        {
            int i = 3 * vID;
            normals[i] = n.x;
            normals[i + 1] = n.y;
            normals[i + 2] = n.z;
        }

        public Index3i GetTriangle(int tID)
        {
            int i = 3 * tID;
            return new Index3i(triangles[i], triangles[i + 1], triangles[i + 2]);
        }

        /// <summary>
        /// Reverses the winding of every triangle, which turns the mesh inside out. With
        /// <paramref name="bFlipNormals"/> the vertex normals (if any) are negated as well.
        /// </summary>
        public void ReverseOrientation(bool bFlipNormals = true)
        {
            for (int i = 0; i < triangles.Count; i += 3)
            {
                int b = triangles[i + 1];
                triangles[i + 1] = triangles[i + 2];
                triangles[i + 2] = b;
            }

            if (bFlipNormals && normals != null)
            {
                for (int i = 0; i < normals.Count; i++)
                    normals[i] = -normals[i];
            }
        }

        /// <summary>
        /// Adds a vertex and returns its ID; its normal, if the mesh keeps normals, is zero.
        /// </summary>
        internal int AppendVertex(Vector3d v)
        {
            vertices.Add(v.x);
            vertices.Add(v.y);
            vertices.Add(v.z);
            if (normals != null)
            {
                normals.Add(0);
                normals.Add(0);
                normals.Add(0);
            }
            return MaxVertexID - 1;
        }

        /// <summary>
        /// Adds a triangle over three existing vertex IDs and returns its ID.
        /// </summary>
        internal int AppendTriangle(int a, int b, int c)
        {
            triangles.Add(a);
            triangles.Add(b);
            triangles.Add(c);
            return TriangleCount - 1;
        }
    }

    /// <summary>
    /// Receives the meshes a reader produces, one for each body in the file, in file order.
    /// </summary>
    public class DMesh3Builder
    {
        public List<DMesh3> Meshes = new List<DMesh3>();

        public DMesh3Builder()
        {
        }
    }
}
