/*
 * Holds a mesh as a list of triangles plus the minimum and maximum corners of its bounding box;
 * nothing here derives the box from the triangles.
 */
using System.Collections.Generic;

using Aura.Models.Entities;
using System.Diagnostics.CodeAnalysis;

namespace Slicer
{
    public class Mesh
    {
        private List<Triangle> _threads;
        private Point3D boxMin;
        private Point3D boxMax;

        public List<Triangle> Triangles { get => _threads; set => _threads = value; }
        public Point3D BoxMin { get => boxMin; set => boxMin = value; }
        public Point3D BoxMax { get => boxMax; set => boxMax = value; }
    }
}
