// Stands in for devDept Eyeshot's geometry types (a CAD library, not served): a point in space
// and a mesh triangle given by vertex and normal indices. Only the members the callers use.
namespace devDept.Geometry
{
    public class Point3D
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// A triangle of a mesh: V1, V2, V3 index the mesh's vertices, N1, N2, N3 its normals. The
    /// constructor's parameters carry the property names, so a stored triangle reads back.
    /// </summary>
    public class SmoothTriangle
    {
        public int V1 { get; set; }
        public int V2 { get; set; }
        public int V3 { get; set; }
        public int N1 { get; set; }
        public int N2 { get; set; }
        public int N3 { get; set; }

        public SmoothTriangle(int v1, int v2, int v3, int n1, int n2, int n3)
        {
            V1 = v1;
            V2 = v2;
            V3 = v3;
            N1 = n1;
            N2 = n2;
            N3 = n3;
        }
    }
}
