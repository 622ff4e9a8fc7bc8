// Stands in for devDept Eyeshot's entities (a CAD library, not served): the entity base and the
// triangle mesh, with only the members the callers use.
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public abstract class Entity
    {
    }

    /// <summary>
    /// A triangle mesh with room for the given numbers of vertices and triangles, which the
    /// caller fills in.
    /// </summary>
    public class Mesh : Entity
    {
        public enum natureType
        {
            RichSmooth
        }

        public Point3D[] Vertices { get; }
        public SmoothTriangle[] Triangles { get; }

        /// <summary>
        /// Angle in radians between neighbouring faces up to which a viewer shades them smoothly;
        /// it does not change the geometry.
        /// </summary>
        public double SmoothingAngle { get; set; }

        public Mesh(int vertexCount, int triangleCount, natureType nature)
        {
            Vertices = new Point3D[vertexCount];
            Triangles = new SmoothTriangle[triangleCount];
        }
    }
}
