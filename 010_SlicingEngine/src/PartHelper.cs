/*
 * Converts a g3 mesh into the slicer's Mesh type. It copies each triangle with coordinates rounded
 * to three decimals, sorts the triangles, and takes the bounding box from the source mesh.
 */
using System;
using System.Collections.Generic;
using Aura.Engine.Util;
using Aura.Models.Entities;
using Slicer;
using SettingsDB.Enums;
using g3;
using Triangle = Slicer.Triangle;

namespace SlicingEngine
{
    public static class PartHelper
    {
        public static Mesh CreateMesh(IDeformableMesh rawMesh)
        {
            var triangles = new List<Triangle>();

            // Triangle IDs can have gaps, so IDs that are not live triangles are skipped.
            for (var i = 0; i < rawMesh.MaxTriangleID; i++)
            {
                if (!rawMesh.IsTriangle(i))
                    continue;

                var vertices = new List<Point3D>();

                for (var j = 0; j < 3; j++)
                {
                    var mI = rawMesh.GetTriangle(i).array[j];

                    // Rounds to three decimals, e.g. 1.23456 becomes 1.235; Math.Round uses its
                    // default to-even rule for exact midpoints.
                    var point3d = new Point3D(Math.Round(rawMesh.GetVertex(mI).x, 3), Math.Round(rawMesh.GetVertex(mI).y, 3), Math.Round(rawMesh.GetVertex(mI).z, 3));

                    vertices.Add(point3d);
                }

                var triangle = new Triangle();

                triangle.SetVertices(vertices);

                triangles.Add(triangle);
            }

            var mesh = new Mesh { Triangles = triangles };

            // The triangle order is set by this comparison rather than by the source IDs.
            mesh.Triangles.Sort(Triangle.LexicographicCompare);

            // The bounds come from the unrounded source vertices, so they can differ slightly from
            // the rounded triangle coordinates.
            var bounds = MeshMeasurements.Bounds(rawMesh, null);

            mesh.BoxMin = new Point3D(bounds.Min.x, bounds.Min.y, bounds.Min.z);
            mesh.BoxMax = new Point3D(bounds.Max.x, bounds.Max.y, bounds.Max.z);

            return mesh;
        }
    }
}
