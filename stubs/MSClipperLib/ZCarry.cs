// Part of the stand-in for MSClipperLib (a Clipper 6-style polygon library with Z): converts
// between IntPoint paths and Clipper2's Path64, which has no Z.
//
// Z policy: every input point is remembered by its (X, Y); an output point found there gets
// that point's Z (the first one added wins). A new point (an intersection, an offset vertex)
// takes the Z of the nearest earlier matched point of its own output path (or, before the first
// match, of the first matched one); a path without any matched point takes the Z of the first
// point handed in. Within one layer all points share one Z, so that Z comes back unchanged.
using System.Collections.Generic;
using Clipper2Lib;

namespace MSClipperLib
{
    internal sealed class ZCarry
    {
        private readonly Dictionary<(long, long), long> _zByXY = new Dictionary<(long, long), long>();
        private long _fallbackZ;
        private bool _hasFallback;

        public Path64 In(List<IntPoint> path)
        {
            var result = new Path64(path.Count);
            foreach (var pt in path)
            {
                if (!_hasFallback)
                {
                    _fallbackZ = pt.Z;
                    _hasFallback = true;
                }

                _zByXY.TryAdd((pt.X, pt.Y), pt.Z);
                result.Add(new Point64(pt.X, pt.Y));
            }

            return result;
        }

        public Paths64 In(List<List<IntPoint>> paths)
        {
            var result = new Paths64(paths.Count);
            foreach (var path in paths)
                result.Add(In(path));
            return result;
        }

        public List<IntPoint> Out(Path64 path)
        {
            var z = new long[path.Count];
            var known = new bool[path.Count];
            var firstKnown = -1;
            for (var i = 0; i < path.Count; i++)
            {
                if (_zByXY.TryGetValue((path[i].X, path[i].Y), out z[i]))
                {
                    known[i] = true;
                    if (firstKnown < 0) firstKnown = i;
                }
            }

            var result = new List<IntPoint>(path.Count);
            var carried = firstKnown < 0 ? _fallbackZ : z[firstKnown];
            for (var i = 0; i < path.Count; i++)
            {
                if (known[i]) carried = z[i];
                result.Add(new IntPoint(path[i].X, path[i].Y, carried));
            }

            return result;
        }

        public List<List<IntPoint>> Out(Paths64 paths)
        {
            var result = new List<List<IntPoint>>(paths.Count);
            foreach (var path in paths)
                result.Add(Out(path));
            return result;
        }
    }
}
