// Stands in for devDept Eyeshot's entities (a CAD library, not served): the entity base and the
// triangle mesh, with only the members the callers use. Entities keep their geometry, colour,
// layer and bounding box; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public abstract class Entity : ICloneable
    {
        /// <summary>
        /// Name of the layer the entity is drawn on.
        /// </summary>
        public string LayerName { get; set; }

        /// <summary>
        /// Where the entity takes its colour from: its layer, its parent block or itself.
        /// </summary>
        public colorMethodType ColorMethod { get; set; }

        /// <summary>
        /// The entity's own colour, used when ColorMethod is byEntity.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Width of the entity's lines when drawn.
        /// </summary>
        public float LineWeight { get; set; }

        /// <summary>
        /// Whether a pick in the viewport may select the entity.
        /// </summary>
        public bool Selectable { get; set; } = true;

        public bool Visible { get; set; } = true;

        /// <summary>
        /// Whether the entity is picked in the viewport.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Corners of the axis-aligned box around the entity's points, as of the last Regen,
        /// UpdateBoundingBox or transformation; null for an entity without points.
        /// </summary>
        public Point3D BoxMin { get; private set; }
        public Point3D BoxMax { get; private set; }

        /// <summary>
        /// The points that span the entity; none for an entity without geometry of its own.
        /// </summary>
        protected virtual IEnumerable<Point3D> Points => Enumerable.Empty<Point3D>();

        /// <summary>
        /// Rebuilds the entity's drawing data with the given chordal error. Nothing is drawn here,
        /// so only the bounding box is refreshed.
        /// </summary>
        public virtual void Regen(double chordalErr)
        {
            UpdateBoundingBox(new TraversalParams());
        }

        public void UpdateBoundingBox(TraversalParams data)
        {
            var points = Points.Where(p => p != null).ToList();
            if (points.Count == 0)
            {
                BoxMin = BoxMax = null;
                return;
            }
            BoxMin = new Point3D(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z));
            BoxMax = new Point3D(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z));
        }

        /// <summary>
        /// Moves the entity's points by the transformation and refreshes the bounding box.
        /// </summary>
        public virtual void TransformBy(Transformation transform)
        {
            UpdateBoundingBox(new TraversalParams());
        }

        public void Translate(Vector3D delta)
        {
            TransformBy(Transformation.CreateTranslation(delta.X, delta.Y, delta.Z));
        }

        /// <summary>
        /// Scales the entity by the factor about the origin.
        /// </summary>
        public void Scale(double factor)
        {
            TransformBy(Transformation.CreateScaling(factor));
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// A triangle mesh with room for the given numbers of vertices and triangles, which the
    /// caller fills in.
    /// </summary>
    public class Mesh : Entity
    {
        public enum natureType
        {
            RichSmooth,
            Plain
        }

        /// <summary>
        /// Which edges a viewer outlines; it does not change the geometry.
        /// </summary>
        public enum edgeStyleType
        {
            AllEdges
        }

        public Point3D[] Vertices { get; private set; }
        public SmoothTriangle[] Triangles { get; private set; }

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

        protected override IEnumerable<Point3D> Points => Vertices;

        public override void TransformBy(Transformation transform)
        {
            for (int i = 0; i < Vertices.Length; i++)
            {
                if (Vertices[i] != null)
                    Vertices[i] = transform.Apply(Vertices[i]);
            }
            base.TransformBy(transform);
        }

        /// <summary>
        /// A copy with its own vertices and triangles.
        /// </summary>
        public override object Clone()
        {
            var copy = (Mesh)base.Clone();
            copy.Vertices = Vertices.Select(v => v == null ? null : new Point3D(v.X, v.Y, v.Z)).ToArray();
            copy.Triangles = Triangles.Select(t => t == null ? null : new SmoothTriangle(t.V1, t.V2, t.V3, t.N1, t.N2, t.N3)).ToArray();
            return copy;
        }

        /// <summary>
        /// A box with one corner at the origin and the opposite corner at (width, depth, height).
        /// </summary>
        public static Mesh CreateBox(double width, double depth, double height)
        {
            var b = new MeshBuilder();
            var c = new int[8];
            for (int i = 0; i < 8; i++)
                c[i] = b.Add(new Point3D((i & 1) != 0 ? width : 0, (i & 2) != 0 ? depth : 0, (i & 4) != 0 ? height : 0));
            // Two triangles per face, counter-clockwise seen from outside; corner i has X, Y and Z
            // set by its bits 0, 1 and 2.
            b.Quad(c[0], c[2], c[3], c[1]); // bottom
            b.Quad(c[4], c[5], c[7], c[6]); // top
            b.Quad(c[0], c[1], c[5], c[4]); // front
            b.Quad(c[2], c[6], c[7], c[3]); // back
            b.Quad(c[0], c[4], c[6], c[2]); // left
            b.Quad(c[1], c[3], c[7], c[5]); // right
            return b.ToMesh(natureType.Plain);
        }

        /// <summary>
        /// A closed cone or frustum around the axis from basePoint (radius baseRadius) to topPoint
        /// (radius topRadius) with the given number of sides; a radius of 0 gives an apex.
        /// </summary>
        public static Mesh CreateCone(double baseRadius, double topRadius, Point3D basePoint, Point3D topPoint, int slices)
        {
            var b = new MeshBuilder();
            b.Frustum(baseRadius, topRadius, basePoint, topPoint, slices);
            return b.ToMesh(natureType.Plain);
        }

        /// <summary>
        /// A ring around the Z axis, centred on the origin: the tube of radius minorRadius runs
        /// along a circle of radius majorRadius; slices divide the tube's cross-section and stacks
        /// the ring.
        /// </summary>
        public static Mesh CreateTorus(double majorRadius, double minorRadius, int slices, int stacks)
        {
            var b = new MeshBuilder();
            var idx = new int[stacks, slices];
            for (int i = 0; i < stacks; i++)
            {
                double u = 2 * Math.PI * i / stacks;
                for (int j = 0; j < slices; j++)
                {
                    double v = 2 * Math.PI * j / slices;
                    double r = majorRadius + minorRadius * Math.Cos(v);
                    idx[i, j] = b.Add(new Point3D(r * Math.Cos(u), r * Math.Sin(u), minorRadius * Math.Sin(v)));
                }
            }
            for (int i = 0; i < stacks; i++)
                for (int j = 0; j < slices; j++)
                    b.Quad(idx[i, j], idx[(i + 1) % stacks, j], idx[(i + 1) % stacks, (j + 1) % slices], idx[i, (j + 1) % slices]);
            return b.ToMesh(natureType.Plain);
        }

        /// <summary>
        /// An arrow from basePoint along direction: a shaft (cylinder of cylinderRadius and
        /// cylinderLength) and a head (cone of coneRadius and coneLength) whose tip ends the arrow.
        /// </summary>
        public static Mesh CreateArrow(Point3D basePoint, Vector3D direction, double cylinderRadius, double cylinderLength, double coneRadius, double coneLength, int slices, natureType nature, edgeStyleType edgeStyle)
        {
            double len = direction.Length;
            var d = new Vector3D(direction.X / len, direction.Y / len, direction.Z / len);
            Point3D At(double t) => new Point3D(basePoint.X + d.X * t, basePoint.Y + d.Y * t, basePoint.Z + d.Z * t);
            var b = new MeshBuilder();
            b.Frustum(cylinderRadius, cylinderRadius, basePoint, At(cylinderLength), slices);
            b.Frustum(coneRadius, 0, At(cylinderLength), At(cylinderLength + coneLength), slices);
            return b.ToMesh(nature);
        }

        /// <summary>
        /// Collects vertices and triangles for the factories above; the normal indices of each
        /// triangle repeat its vertex indices.
        /// </summary>
        private class MeshBuilder
        {
            private readonly List<Point3D> _vertices = new List<Point3D>();
            private readonly List<SmoothTriangle> _triangles = new List<SmoothTriangle>();

            public int Add(Point3D p)
            {
                _vertices.Add(p);
                return _vertices.Count - 1;
            }

            public void Triangle(int a, int b, int c)
            {
                _triangles.Add(new SmoothTriangle(a, b, c, a, b, c));
            }

            public void Quad(int a, int b, int c, int d)
            {
                Triangle(a, b, c);
                Triangle(a, c, d);
            }

            /// <summary>
            /// Side and caps of a frustum between two points, counter-clockwise seen from outside;
            /// an end of radius 0 is one apex point.
            /// </summary>
            public void Frustum(double r0, double r1, Point3D p0, Point3D p1, int slices)
            {
                var axis = p1 - p0;
                double len = axis.Length;
                double ax = axis.X / len, ay = axis.Y / len, az = axis.Z / len;
                // Two unit vectors across the axis.
                double ux, uy, uz;
                if (Math.Abs(az) < 0.9) { ux = -ay; uy = ax; uz = 0; }
                else { ux = 0; uy = -az; uz = ay; }
                double ul = Math.Sqrt(ux * ux + uy * uy + uz * uz);
                ux /= ul; uy /= ul; uz /= ul;
                double vx = ay * uz - az * uy, vy = az * ux - ax * uz, vz = ax * uy - ay * ux;

                int[] Ring(Point3D c, double r)
                {
                    if (r == 0)
                        return Enumerable.Repeat(Add(c), slices).ToArray();
                    var ring = new int[slices];
                    for (int i = 0; i < slices; i++)
                    {
                        double a = 2 * Math.PI * i / slices, cs = Math.Cos(a) * r, sn = Math.Sin(a) * r;
                        ring[i] = Add(new Point3D(c.X + ux * cs + vx * sn, c.Y + uy * cs + vy * sn, c.Z + uz * cs + vz * sn));
                    }
                    return ring;
                }

                int[] bottom = Ring(p0, r0), top = Ring(p1, r1);
                int bottomCentre = r0 == 0 ? -1 : Add(p0), topCentre = r1 == 0 ? -1 : Add(p1);
                for (int i = 0; i < slices; i++)
                {
                    int j = (i + 1) % slices;
                    if (r0 != 0)
                        Triangle(bottom[i], bottom[j], top[i]);
                    if (r1 != 0)
                        Triangle(bottom[j], top[j], top[i]);
                    if (bottomCentre >= 0)
                        Triangle(bottomCentre, bottom[j], bottom[i]);
                    if (topCentre >= 0)
                        Triangle(topCentre, top[i], top[j]);
                }
            }

            public Mesh ToMesh(natureType nature)
            {
                var mesh = new Mesh(_vertices.Count, _triangles.Count, nature);
                _vertices.CopyTo(mesh.Vertices);
                _triangles.CopyTo(mesh.Triangles);
                mesh.UpdateBoundingBox(new TraversalParams());
                return mesh;
            }
        }
    }
}

namespace devDept.Eyeshot
{
    /// <summary>
    /// Parameters of a walk through entities and blocks, here only the transformation to apply on
    /// the way; the bounding box of the stand-in's entities does not use it.
    /// </summary>
    public class TraversalParams
    {
        public Transformation Transformation { get; }

        public TraversalParams(Transformation transformation = null)
        {
            Transformation = transformation;
        }
    }
}
