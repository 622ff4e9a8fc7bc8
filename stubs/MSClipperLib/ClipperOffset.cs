// Stand-in for MSClipperLib's ClipperOffset, the Clipper 6-style polygon offsetter (with Z in
// IntPoint), which no registry serves. The offsetting itself is done by Clipper2's ClipperOffset.
// Clipper 6 defaults are kept: MiterLimit 2 and an arc tolerance of 0.25 units (Clipper2's own
// default 0 would mean "derive it from delta"). Closed paths grow with a positive delta and
// shrink with a negative one, whichever way round they are given; outer contours of the result
// have positive orientation. Each AddPath/AddPaths call is one group (paths offset together);
// the groups' results are merged by a union.
// Output Z: see ZCarry.cs (offset vertices are new points, so they mostly take the input's Z).
using System.Collections.Generic;

namespace MSClipperLib
{
    public class ClipperOffset
    {
        private readonly double _arcTolerance;
        private readonly ZCarry _zCarry = new ZCarry();
        private readonly List<(Clipper2Lib.Paths64 Paths, JoinType Join, EndType End)> _groups =
            new List<(Clipper2Lib.Paths64, JoinType, EndType)>();

        public double MiterLimit { get; set; }

        public ClipperOffset(double miterLimit = 2.0, double arcTolerance = 0.25)
        {
            MiterLimit = miterLimit;
            _arcTolerance = arcTolerance;
        }

        public void AddPath(List<IntPoint> path, JoinType joinType, EndType endType)
        {
            _groups.Add((new Clipper2Lib.Paths64 { _zCarry.In(path) }, joinType, endType));
        }

        public void AddPaths(List<List<IntPoint>> paths, JoinType joinType, EndType endType)
        {
            _groups.Add((_zCarry.In(paths), joinType, endType));
        }

        public void Execute(ref List<List<IntPoint>> solution, double delta)
        {
            // Each added group is offset on its own and turned so that its outer contours are
            // positive; the groups are then merged. Clipper2 judges the orientation of each group
            // by itself, but merges the groups under one rule, which loses groups whose
            // orientation differs from the first one.
            var result = new Clipper2Lib.Paths64();
            foreach (var group in _groups)
            {
                var offset = new Clipper2Lib.ClipperOffset(MiterLimit, _arcTolerance);
                offset.AddPaths(group.Paths, ToClipper2(group.Join), ToClipper2(group.End));
                var groupResult = new Clipper2Lib.Paths64();
                offset.Execute(delta, groupResult);
                MakeOuterPositive(groupResult);
                result.AddRange(groupResult);
            }

            if (_groups.Count > 1)
                result = Clipper2Lib.Clipper.Union(result, Clipper2Lib.FillRule.NonZero);

            solution.Clear();
            solution.AddRange(_zCarry.Out(result));
        }

        /// <summary>
        /// The path of largest area is an outer contour; when it is negative the whole result
        /// came out reversed, and every path is turned round.
        /// </summary>
        private static void MakeOuterPositive(Clipper2Lib.Paths64 paths)
        {
            var largest = 0d;
            foreach (var path in paths)
            {
                var area = Clipper2Lib.Clipper.Area(path);
                if (System.Math.Abs(area) > System.Math.Abs(largest)) largest = area;
            }

            if (largest < 0)
            {
                foreach (var path in paths)
                    path.Reverse();
            }
        }

        private static Clipper2Lib.JoinType ToClipper2(JoinType joinType)
        {
            switch (joinType)
            {
                case JoinType.jtSquare: return Clipper2Lib.JoinType.Square;
                case JoinType.jtRound: return Clipper2Lib.JoinType.Round;
                default: return Clipper2Lib.JoinType.Miter;
            }
        }

        private static Clipper2Lib.EndType ToClipper2(EndType endType)
        {
            return endType == EndType.etOpenRound ? Clipper2Lib.EndType.Round : Clipper2Lib.EndType.Polygon;
        }
    }
}
