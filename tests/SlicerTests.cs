/*
 * Builds square-ring meshes by hand, slices them with SlicerHelper.SliceModel at given integer
 * heights, and checks how many polygons each layer has and their areas. Ring joins quads from Quad
 * into a TriangleEntity. Area applies the shoelace formula to the slicer's integer points. The
 * expected values show those points are in thousandths of the mesh unit: a 20 by 20 square gives
 * 20000 × 20000 = 400e6.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Engine.Util.Services;
using Point3D = Aura.Models.Entities.Point3D;
using MSClipperLib;
using Slicer;
using Xunit;

namespace Aura.Tests
{
    public class SlicerTests
    {
        /// <summary>
        /// Splits the quad a,b,c,d along the diagonal a–c into the triangles abc and acd.
        /// </summary>
        private static void Quad(List<Triangle> mesh, Point3D a, Point3D b, Point3D c, Point3D d)
        {
            foreach (var corners in new[] { new[] { a, b, c }, new[] { a, c, d } })
            {
                var triangle = new Triangle();
                triangle.SetVertices(corners.ToList());
                mesh.Add(triangle);
            }
        }

        /// <summary>
        /// The walls of a square ring: outer side `outer`, a square hole of side `inner` (0 for none),
        /// both centred on (outer/2, outer/2), from z 0 to `height`, with caps.
        /// </summary>
        private static TriangleEntity Ring(double outer, double inner, double height)
        {
            Point3D P(double x, double y, double z) => new Point3D(x, y, z);
            // c is the centre of both squares, so a hole of side inner runs from c − inner/2 to c
            // + inner/2.
            var c = outer / 2;
            var o = new[] { P(0, 0, 0), P(outer, 0, 0), P(outer, outer, 0), P(0, outer, 0) };
            var i = new[] { P(c - inner / 2, c - inner / 2, 0), P(c + inner / 2, c - inner / 2, 0), P(c + inner / 2, c + inner / 2, 0), P(c - inner / 2, c + inner / 2, 0) };
            Point3D Up(Point3D p) => P(p.X, p.Y, height);
            var mesh = new List<Triangle>();
            for (var k = 0; k < 4; k++)
            {
                // n wraps from 3 back to 0, which closes each square.
                var n = (k + 1) % 4;
                Quad(mesh, o[k], o[n], Up(o[n]), Up(o[k]));
                // With a hole, each side adds its inner wall and one piece each of the bottom and
                // top rings between the two squares.
                if (inner > 0)
                {
                    Quad(mesh, i[k], i[n], Up(i[n]), Up(i[k]));
                    Quad(mesh, o[k], o[n], i[n], i[k]);
                    Quad(mesh, Up(o[k]), Up(o[n]), Up(i[n]), Up(i[k]));
                }
            }

            // Without a hole, the bottom and top are whole squares.
            if (inner == 0)
            {
                Quad(mesh, o[0], o[1], o[2], o[3]);
                Quad(mesh, Up(o[0]), Up(o[1]), Up(o[2]), Up(o[3]));
            }

            var entity = new TriangleEntity("ring");
            // The two points passed are the mesh's bounding box corners.
            entity.SetTriangles(mesh, P(0, 0, 0), P(outer, outer, height));
            return entity;
        }

        /// <summary>
        /// The products are taken in double and the absolute value is returned, so the result does
        /// not depend on orientation and a hole's area comes out positive.
        /// </summary>
        private static double Area(List<IntPoint> polygon) =>
            Math.Abs(polygon.Select((p, k) => (double)p.X * polygon[(k + 1) % polygon.Count].Y - (double)polygon[(k + 1) % polygon.Count].X * p.Y).Sum() / 2);

        [Fact]
        public void CubeGivesOneClosedSquarePerLayer()
        {
            // The heights are 0.2, 10 and 19.8 in mesh units, so all three lie inside the 20-unit
            // cube.
            var heights = new List<int> { 200, 10000, 19800 };

            var layers = SlicerHelper.SliceModel(Ring(20, 0, 20), heights, new GenerationService());

            Assert.Equal(heights, layers.Select(l => l.Z));
            foreach (var layer in layers)
            {
                var polygon = Assert.Single(layer.PolygonList);
                // Every layer must hold exactly one polygon of area 400e6, with Z of 0 at every
                // point.
                Assert.Equal(400e6, Area(polygon), 0);
                Assert.All(polygon, p => Assert.Equal(0, p.Z));
            }
        }

        [Fact]
        public void RingGivesContourAndHole()
        {
            var layer = SlicerHelper.SliceModel(Ring(20, 10, 5), new List<int> { 2500 }, new GenerationService()).Single();

            // The 10-unit hole gives 100e6 and the 20-unit outline gives 400e6.
            Assert.Equal(new[] { 100e6, 400e6 }, layer.PolygonList.Select(Area).OrderBy(a => a));
        }

        [Fact]
        public void PlaneAboveTheModelCutsNothing()
        {
            // A cut at 6000 lies above the 5-unit ring's top at 5000, so its layer must be empty.
            var layer = SlicerHelper.SliceModel(Ring(20, 0, 5), new List<int> { 6000 }, new GenerationService()).Single();

            Assert.Empty(layer.PolygonList);
        }
    }
}
