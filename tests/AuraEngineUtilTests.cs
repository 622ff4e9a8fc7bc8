using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura.Engine.Util.PolygonOptimizer;
using Aura.Engine.Util.Services;
using Aura.Engine.Util.TreeBuilder;
using Aura.Models.Entities;
using g3;
using MSClipperLib;
using Xunit;

namespace Aura.Tests
{
    public class AuraEngineUtilTests
    {
        /// <summary>
        /// Counter-clockwise square with its lower left corner at (x, y); micrometres.
        /// </summary>
        private static List<IntPoint> Square(long x, long y, long side)
        {
            return new List<IntPoint>
            {
                new IntPoint(x, y), new IntPoint(x + side, y), new IntPoint(x + side, y + side), new IntPoint(x, y + side)
            };
        }

        private static double Area(List<IntPoint> ring)
        {
            double twice = 0;
            for (var i = 0; i < ring.Count; i++)
            {
                var a = ring[i];
                var b = ring[(i + 1) % ring.Count];
                twice += (double)a.X * b.Y - (double)b.X * a.Y;
            }

            return Math.Abs(twice / 2);
        }

        #region Clipping and offsetting

        [Fact]
        public void OffsetMovesTheSidesOfASquareByTheDistance()
        {
            var square = Square(0, 0, 10000);

            // Mitred 90° corners stay within the miter limit, so the square stays a square.
            var grown = square.Offset(1000);
            Assert.Single(grown);
            Assert.Equal(4, grown[0].Count);
            Assert.Equal(12000.0 * 12000.0, Area(grown[0]));

            var shrunk = square.Offset(-1000);
            Assert.Single(shrunk);
            Assert.Equal(4, shrunk[0].Count);
            Assert.Equal(8000.0 * 8000.0, Area(shrunk[0]));

            // Shrinking past the middle leaves nothing.
            Assert.Empty(square.Offset(-6000));

            // Round corners add arcs: more points, and the area of the square, the four side strips
            // and a whole circle of the distance.
            var round = square.OffsetRound(1000);
            Assert.Single(round);
            Assert.True(round[0].Count > 4);
            Assert.InRange(Area(round[0]), 1.4e8 + Math.PI * 1e6 * 0.9, 1.4e8 + Math.PI * 1e6);
        }

        [Fact]
        public void ClippingSquaresGivesIslandsWithTheirHoles()
        {
            var outer = Square(0, 0, 10000);

            // A square cut from the middle becomes the hole of the one island.
            var islands = outer.Difference(Square(3000, 3000, 4000));
            var island = Assert.Single(islands);
            Assert.Equal(2, island.Count);
            Assert.Equal(new[] { 4, 4 }, island.Select(r => r.Count));
            Assert.Equal(1e8, Area(island[0]));
            Assert.Equal(16e6, Area(island[1]));

            // Two overlapping squares merge into one outline of eight corners.
            var union = Assert.Single(outer.UnionPoly(Square(5000, 5000, 10000)));
            var unionRing = Assert.Single(union);
            Assert.Equal(8, unionRing.Count);
            Assert.Equal(2e8 - 25e6, Area(unionRing));

            // Cutting the holed island by a band through the hole leaves a U of eight corners.
            var band = new List<List<IntPoint>> { Square(5000, -1000, 10000) };
            var cut = Assert.Single(island.Intersect(band));
            Assert.Equal(8, cut.Count);
            Assert.Equal(5000.0 * 9000.0 - 2000.0 * 4000.0, Area(cut));
        }

        [Fact]
        public void IntersectKeepsThePartsOfSegmentsInsideTheArea()
        {
            var holedSquare = Square(0, 0, 10000).Difference(Square(3000, 3000, 4000))[0];
            var line = new List<Segment> { new Segment(new IntPoint(-5000, 5000), new IntPoint(15000, 5000)) };

            var pieces = line.Intersect(holedSquare);

            // The line crosses the outline and the hole: what is left runs from the outline to the
            // hole on either side.
            Assert.Equal(2, pieces.Count);
            Assert.All(pieces, p => Assert.Equal(3000, p.LengthUM));
            Assert.Contains(pieces, p => Math.Min(p.StartPoint.X, p.EndPoint.X) == 0);
            Assert.Contains(pieces, p => Math.Max(p.StartPoint.X, p.EndPoint.X) == 10000);
        }

        [Fact]
        public void SeparateOutlinesMetByNothingComeBackAsSeparateIslands()
        {
            var twoSquares = new List<List<IntPoint>> { Square(0, 0, 10000), Square(20000, 0, 10000) };

            // The support code unites the first layer's outline with no area yet.
            var united = PolygonHelper.UnionPoly((List<List<List<IntPoint>>>)null, twoSquares, true);
            Assert.Equal(2, united.Count);
            Assert.All(united, island => Assert.Single(island));

            var unitedPaths = new List<List<IntPoint>>().UnionPoly(twoSquares);
            Assert.Equal(2, unitedPaths.Count);
            Assert.All(unitedPaths, island => Assert.Single(island));

            var lessNothing = twoSquares.Difference(new List<List<IntPoint>>());
            Assert.Equal(2, lessNothing.Count);
            Assert.All(lessNothing, island => Assert.Single(island));
        }

        [Fact]
        public void DifferenceKeepsTheSameAreasWhateverTheCloneFlag()
        {
            // A 300 µm square is small enough for the small-area rule.
            var subject = new List<List<IntPoint>> { Square(0, 0, 10000), Square(20000, 0, 300) };
            var clip = new List<List<List<IntPoint>>> { new List<List<IntPoint>> { Square(0, 0, 10000) } };

            var cloned = subject.Difference(clip, 10, alwaysCloneSubject: true);
            var notCloned = subject.Difference(clip, 10, alwaysCloneSubject: false);

            var island = Assert.Single(cloned);
            Assert.Equal(90000, Area(island[0]));
            Assert.Equal(cloned.Count, notCloned.Count);
            Assert.Equal(Area(island[0]), Area(notCloned[0][0]));
        }

        #endregion

        #region Insets and infill

        [Fact]
        public void InsetsOfASquareStepInByTheExtrusionWidth()
        {
            var area = new List<List<IntPoint>> { Square(0, 0, 10000) };

            var (remaining, skins, thinLines, gaps) = new InsetPlasticHelper().GenerateInsets(400, 2, area, false, true);

            // Each loop's centre line lies half a width inside the area left by the loop before.
            Assert.Equal(2, skins.Count);
            var first = Assert.Single(skins[0]).SegmentsToPoints();
            var second = Assert.Single(skins[1]).SegmentsToPoints();
            Assert.Equal(200, first.Min(p => p.X));
            Assert.Equal(9800, first.Max(p => p.Y));
            Assert.Equal(600, second.Min(p => p.X));
            Assert.Equal(9400, second.Max(p => p.Y));
            Assert.Equal(8400.0 * 8400.0, Area(Assert.Single(Assert.Single(remaining))));
            Assert.Empty(thinLines);
            Assert.Empty(gaps);
        }

        [Fact]
        public void ZigZagInfillFillsASquareWithOneConnectedPath()
        {
            // The square is placed so that no infill line falls on its border.
            var area = new List<List<IntPoint>> { Square(1000, 1000, 10000) };

            var paths = new InfillHelperPlastic(new InfillHelperUtil()).GetZigZagInfill(area, 400, 20, 0, 0);

            // 20 % of a 400 µm line gives lines 2000 µm apart, all across the square, joined end to
            // end along the border.
            var path = Assert.Single(paths);
            var across = path.Where(s => s.LengthUM == 10000).ToList();
            Assert.Equal(5, across.Count);
            Assert.Equal(new long[] { 2000, 4000, 6000, 8000, 10000 }, across.Select(s => s.StartPoint.Y).OrderBy(y => y));
            for (var i = 1; i < path.Count; i++)
                Assert.Equal(path[i - 1].EndPoint, path[i].StartPoint);
        }

        [Fact]
        public void MergingTheWallsOfANeckKeepsTheRestOfTheLoopWhole()
        {
            // Two 5 mm squares joined by a 300 µm wide neck, listed from the corner just below the
            // neck. The neck's walls merge into one centre line; what is left of each square stays
            // one polyline, including the 300 µm before the neck where the list starts.
            var loop = new List<IntPoint>
            {
                new IntPoint(5000, 0), new IntPoint(5000, 300), new IntPoint(10000, 300), new IntPoint(10000, 0),
                new IntPoint(15000, 0), new IntPoint(15000, 5000), new IntPoint(10000, 5000), new IntPoint(10000, 600),
                new IntPoint(5000, 600), new IntPoint(5000, 5000), new IntPoint(0, 5000), new IntPoint(0, 0)
            }.PointsToSegments(true);

            var polylines = PolygonHelper.MergeOverlappingLines(loop, 400);

            Assert.Equal(new[] { 5000, 19700, 19700 }, polylines.Select(p => p.Sum(s => s.LengthUM)).OrderBy(l => l));
        }

        [Fact]
        public void SolidFiberInfillLinksALineThatMeetsTwoLinesAbove()
        {
            // A 6 × 3 mm rectangle with a notch cut from its top and a square cut from its lower
            // left corner; the two cuts meet at one point. The first line below that point links
            // at its start to the line left of the notch and at both ends to the line right of it.
            var outline = new List<IntPoint>
            {
                new IntPoint(7000, 5000), new IntPoint(5000, 5000), new IntPoint(5000, 4000), new IntPoint(3000, 4000),
                new IntPoint(3000, 5000), new IntPoint(1000, 5000), new IntPoint(1000, 4000), new IntPoint(3000, 4000),
                new IntPoint(3000, 2000), new IntPoint(7000, 2000)
            };
            var data = new SolidFiberInfillData(new FiberInfillData(400, 400, 1000, 5000, 0), new List<int> { 0 });

            var (fibers, _) = new InfillHelperFiber(new InfillHelperUtil())
                .GetSolidInfill(new List<List<IntPoint>> { outline }, in data, 0);

            Assert.NotEmpty(fibers);
        }

        [Fact]
        public void RingsNestedInARingMetOnlyAtTheSecondLevelStayInItsTree()
        {
            InsetFArea Ring(long x, long y, long side) => new InsetFArea { Middle = Square(x, y, side).PointsToSegments(true) };
            // The second square, met first at the second level, holds a ring at the third.
            var trees = new TreeCollection(new List<List<InsetFArea>>
            {
                new List<InsetFArea> { Ring(0, 0, 10000) },
                new List<InsetFArea> { Ring(1000, 1000, 8000), Ring(20000, 0, 10000) },
                new List<InsetFArea> { Ring(2000, 2000, 6000), Ring(21000, 1000, 8000) }
            }).Trees;

            Assert.Equal(2, trees.Count);
            Assert.Equal(2, trees[1].DepthNodes.Count);
        }

        #endregion

        #region Path ordering

        [Fact]
        public void OptimizerVisitsPolygonsNearestFirstAndStartsEachAtItsClosestPoint()
        {
            var far = Square(20000, 0, 1000).PointsToSegments(true);
            var near = Square(2000, 0, 1000).PointsToSegments(true);
            var middle = Square(10000, 0, 1000).PointsToSegments(true);
            var lastPoint = new IntPoint(0, 500);

            var ordered = new PolygonOptimizer().Optimize(new List<List<Segment>> { far, near, middle },
                PolygonOptimizer.GetPointByClosestPoint, ref lastPoint, 0);

            Assert.Equal(3, ordered.Count);
            // The near square is entered in the middle of its left side, which is split there.
            Assert.Equal(new IntPoint(2000, 500), ordered[0].First().StartPoint);
            Assert.Equal(5, ordered[0].Count);
            Assert.Equal(new IntPoint(10000, 500), ordered[1].First().StartPoint);
            Assert.Equal(new IntPoint(20000, 500), ordered[2].First().StartPoint);
            Assert.All(ordered, p => Assert.True(p.IsClosed()));
            Assert.Equal(new IntPoint(20000, 500), lastPoint);
            // The polygons given are left as they were.
            Assert.Equal(4, near.Count);
        }

        #endregion

        #region Meshes

        private const string AsciiTetrahedron =
            "solid t\n" +
            "facet normal 0 0 -1\n outer loop\n  vertex 0 0 0\n  vertex 0 10 0\n  vertex 10 0 0\n endloop\nendfacet\n" +
            "facet normal 0 -1 0\n outer loop\n  vertex 0 0 0\n  vertex 10 0 0\n  vertex 0 0 20\n endloop\nendfacet\n" +
            "facet normal -1 0 0\n outer loop\n  vertex 0 0 0\n  vertex 0 0 20\n  vertex 0 10 0\n endloop\nendfacet\n" +
            "facet normal 1 1 1\n outer loop\n  vertex 10 0 0\n  vertex 0 10 0\n  vertex 0 0 20\n endloop\nendfacet\n" +
            "endsolid t\n";

        private static string WriteTemp(string name, byte[] content)
        {
            var folder = Path.Combine(Path.GetTempPath(), "AuraEngineUtilTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        private static byte[] BinaryStl(float[][] triangles)
        {
            using var stream = new MemoryStream();
            using var writer = new BinaryWriter(stream);
            writer.Write(new byte[80]);
            writer.Write((uint)triangles.Length);
            foreach (var triangle in triangles)
            {
                writer.Write(0f); writer.Write(0f); writer.Write(0f);
                foreach (var value in triangle) writer.Write(value);
                writer.Write((ushort)0);
            }

            writer.Flush();
            return stream.ToArray();
        }

        /// <summary>
        /// Positive when the triangles wind counter-clockwise seen from outside.
        /// </summary>
        private static double SignedVolume(DMesh3 mesh)
        {
            double volume = 0;
            for (var t = 0; t < mesh.TriangleCount; t++)
            {
                var ids = mesh.GetTriangle(t).array;
                var a = mesh.GetVertex(ids[0]);
                var b = mesh.GetVertex(ids[1]);
                var c = mesh.GetVertex(ids[2]);
                volume += (a.x * (b.y * c.z - b.z * c.y) - a.y * (b.x * c.z - b.z * c.x) + a.z * (b.x * c.y - b.y * c.x)) / 6;
            }

            return volume;
        }

        private static DMesh3 LoadTetrahedron()
        {
            var path = WriteTemp("tetra.stl", System.Text.Encoding.ASCII.GetBytes(AsciiTetrahedron));
            var (_, meshes) = new MeshService().LoadMesh(path);
            return (DMesh3)Assert.Single(meshes);
        }

        [Fact]
        public void MeshServiceLoadsAsciiAndBinaryStl()
        {
            var ascii = LoadTetrahedron();
            Assert.Equal(4, ascii.TriangleCount);
            var bounds = MeshMeasurements.Bounds(ascii, null);
            Assert.Equal((0d, 0d, 0d), (bounds.Min.x, bounds.Min.y, bounds.Min.z));
            Assert.Equal((10d, 10d, 20d), (bounds.Max.x, bounds.Max.y, bounds.Max.z));
            Assert.True(SignedVolume(ascii) > 0);

            var binaryPath = WriteTemp("two.stl", BinaryStl(new[]
            {
                new float[] { 0, 0, 0, 30, 0, 0, 0, 40, 0 },
                new float[] { 30, 0, 0, 30, 40, 0, 0, 40, 5 }
            }));
            var (path, meshes) = new MeshService().LoadMesh(binaryPath);
            Assert.Equal(binaryPath, path);
            var binary = (DMesh3)Assert.Single(meshes);
            Assert.Equal(2, binary.TriangleCount);
            var binaryBounds = MeshMeasurements.Bounds(binary, null);
            Assert.Equal((30d, 40d, 5d), (binaryBounds.Max.x, binaryBounds.Max.y, binaryBounds.Max.z));

            Assert.Throws<FileNotFoundException>(() => new MeshService().LoadMesh(binaryPath + ".missing"));
        }

        [Fact]
        public void TransformsMirrorScaleTranslateAndCentreOnTheBed()
        {
            var mesh = LoadTetrahedron();
            MeshService.TransformMeshes(new[] { mesh }, new ModelTransformation
            {
                Mirror = new Mirror { X = true },
                Scale = new Point3D(2, 2, 2),
                Translation = new Point3D(1, 2, 3)
            });
            var bounds = MeshMeasurements.Bounds(mesh, null);
            Assert.Equal((-19d, 2d, 3d), (bounds.Min.x, bounds.Min.y, bounds.Min.z));
            Assert.Equal((1d, 22d, 43d), (bounds.Max.x, bounds.Max.y, bounds.Max.z));
            // One mirrored axis turns the mesh inside out; the winding is reversed to make up for it.
            Assert.True(SignedVolume(mesh) > 0);

            // Two mirrored axes are a half turn: the winding must stay as it is.
            var turned = LoadTetrahedron();
            MeshService.TransformMeshes(new[] { turned }, new ModelTransformation { Mirror = new Mirror { X = true, Y = true } });
            Assert.True(SignedVolume(turned) > 0);

            new MeshService().CenterMesh(mesh, 200, 100);
            var centred = MeshMeasurements.Bounds(mesh, null);
            Assert.Equal(100d, (centred.Min.x + centred.Max.x) / 2, 6);
            Assert.Equal(50d, (centred.Min.y + centred.Max.y) / 2, 6);
            Assert.Equal(0d, centred.Min.z, 6);
        }

        #endregion
    }
}
