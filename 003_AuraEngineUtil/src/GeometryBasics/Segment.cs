using System;
using System.Collections.Generic;
using System.Linq;
using MSClipperLib;

namespace Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Which ways a segment moves: up or down in Z, and across in XY. A segment that climbs while it
    /// moves across has both flags.
    /// </summary>
    [Flags]
    public enum Directions
    {
        None = 0,
        Up = 1,
        Down = 2,
        Horizontal = 4
    }

    /// <summary>
    /// A straight piece of a path, in micrometres. The end points are fields so callers can change
    /// one coordinate in place. Equals compares the end points (a copy equals its original);
    /// `==` keeps reference meaning.
    /// </summary>
    public class Segment : ICloneable
    {
        public IntPoint StartPoint;
        public IntPoint EndPoint;

        private double _extrusionWidthCorrection = 1.0;
        private int? _speed;

        public Segment()
        {
        }

        public Segment(IntPoint startPoint, IntPoint endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Segment(IntPoint startPoint, IntPoint endPoint, double extrusionWidthCorrection, int? speed)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            _extrusionWidthCorrection = extrusionWidthCorrection;
            _speed = speed;
        }

        /// <summary>
        /// Length in millimetres, the unit of speeds and of extrusion per millimetre.
        /// </summary>
        public double Length => ExactLength / 1000.0;

        /// <summary>
        /// Length in micrometres, the unit of the points, rounded to the nearest whole one.
        /// </summary>
        public int LengthUM => (int)Math.Round(ExactLength);

        private double ExactLength
        {
            get
            {
                double dx = EndPoint.X - StartPoint.X;
                double dy = EndPoint.Y - StartPoint.Y;
                double dz = EndPoint.Z - StartPoint.Z;
                return Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }
        }

        /// <summary>
        /// Nominal width of the line in micrometres, when one is given.
        /// </summary>
        public int ExtrusionWidth { get; set; }

        /// <summary>
        /// Multiplier on the extrusion of this segment; 1.0 prints the nominal width.
        /// </summary>
        public double ExtrusionWidthCorrection
        {
            get => _extrusionWidthCorrection;
            set => _extrusionWidthCorrection = value;
        }

        /// <summary>
        /// Speed of its own for this segment, or null to use the speed of the entity.
        /// </summary>
        public int? Speed => _speed;

        public Directions Direction
        {
            get
            {
                var direction = Directions.None;
                if (EndPoint.Z > StartPoint.Z) direction |= Directions.Up;
                if (EndPoint.Z < StartPoint.Z) direction |= Directions.Down;
                if (EndPoint.X != StartPoint.X || EndPoint.Y != StartPoint.Y) direction |= Directions.Horizontal;
                return direction;
            }
        }

        public void SetSpeed(int speed)
        {
            _speed = speed;
        }

        public void SetZFastWay(long z)
        {
            StartPoint.Z = z;
            EndPoint.Z = z;
        }

        /// <summary>
        /// A copy running the other way; this segment is not changed.
        /// </summary>
        public Segment Flip()
        {
            return CopyWith(EndPoint, StartPoint);
        }

        public override bool Equals(object obj)
        {
            return obj is Segment other && StartPoint == other.StartPoint && EndPoint == other.EndPoint;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(StartPoint, EndPoint);
        }

        public object Clone()
        {
            return new Segment(StartPoint, EndPoint, _extrusionWidthCorrection, _speed) { ExtrusionWidth = ExtrusionWidth };
        }

        private Segment CopyWith(IntPoint startPoint, IntPoint endPoint)
        {
            return new Segment(startPoint, endPoint, _extrusionWidthCorrection, _speed) { ExtrusionWidth = ExtrusionWidth };
        }

        #region Queries

        /// <summary>
        /// The point of the segment nearest to the given one, and its distance.
        /// </summary>
        public (IntPoint, long) GetClosestPoint(IntPoint point)
        {
            return IntPointHelper.GetClosestPointBounded(point, StartPoint, EndPoint);
        }

        /// <summary>
        /// Distance in XY from the point to the line through this segment, signed by the side the
        /// point lies on (positive on the left of the segment's direction), so that parallel lines
        /// sort across an area in order.
        /// </summary>
        public long GetDistance(IntPoint point)
        {
            double dx = EndPoint.X - StartPoint.X;
            double dy = EndPoint.Y - StartPoint.Y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
                return IntPointHelper.LengthXY(point - StartPoint);
            double cross = dx * (point.Y - StartPoint.Y) - dy * (point.X - StartPoint.X);
            return (long)Math.Round(cross / length);
        }

        /// <summary>
        /// The point on the line through this segment nearest to the given one.
        /// </summary>
        public IntPoint GetPointProjection(IntPoint point)
        {
            return point.ProjectPointOnLine(StartPoint, EndPoint);
        }

        /// <summary>
        /// The point at the given distance from the start towards the end; a negative distance goes
        /// back behind the start.
        /// </summary>
        public IntPoint GetPointFromStartByDist(int distUM)
        {
            return GetPointByDist(StartPoint, EndPoint, distUM);
        }

        /// <summary>
        /// The point at the given distance from the end towards the start; a negative distance goes
        /// on past the end.
        /// </summary>
        public IntPoint GetPointFromEndByDist(int distUM)
        {
            return GetPointByDist(EndPoint, StartPoint, distUM);
        }

        private IntPoint GetPointByDist(IntPoint from, IntPoint to, long dist)
        {
            double length = ExactLength;
            if (length == 0)
                return new IntPoint(from);
            double ratio = dist / length;
            return new IntPoint(Math.Round(from.X + (to.X - from.X) * ratio), Math.Round(from.Y + (to.Y - from.Y) * ratio), Math.Round(from.Z + (to.Z - from.Z) * ratio));
        }

        public bool HasIntersect(Segment other, out IntPoint? intersection)
        {
            return PolygonHelper.HasIntersect(StartPoint, EndPoint, other.StartPoint, other.EndPoint, out intersection);
        }

        /// <summary>
        /// Crossing of the two lines through the segments, wherever it lies; false for parallel
        /// lines.
        /// </summary>
        public bool HasIntersectAsLine(Segment other, out IntPoint? intersection)
        {
            intersection = PolygonHelper.CrossTwoLines(StartPoint, EndPoint, other.StartPoint, other.EndPoint);
            return intersection != null;
        }

        public bool IsPointOnSegment(IntPoint point)
        {
            return point.IsPointOnSegment(StartPoint, EndPoint);
        }

        public bool IsPointInSegmentBounding(IntPoint point)
        {
            return point.X >= Math.Min(StartPoint.X, EndPoint.X) && point.X <= Math.Max(StartPoint.X, EndPoint.X)
                && point.Y >= Math.Min(StartPoint.Y, EndPoint.Y) && point.Y <= Math.Max(StartPoint.Y, EndPoint.Y);
        }

        #endregion

        #region Splitting

        /// <summary>
        /// Two pieces meeting at the point; both keep this segment's width correction and speed.
        /// </summary>
        public (Segment, Segment) Split(IntPoint point)
        {
            return (CopyWith(StartPoint, point), CopyWith(point, EndPoint));
        }

        /// <summary>
        /// The point that divides the segment at the ratio of its length, counted from the start.
        /// </summary>
        public IntPoint Split(double ratio)
        {
            return new IntPoint(Math.Round(StartPoint.X + (EndPoint.X - StartPoint.X) * ratio),
                Math.Round(StartPoint.Y + (EndPoint.Y - StartPoint.Y) * ratio),
                Math.Round(StartPoint.Z + (EndPoint.Z - StartPoint.Z) * ratio));
        }

        /// <summary>
        /// Cuts the segment at the feet of the given points that lie inside it and within
        /// maxProximityDistance of it. Empty when nothing cuts it.
        /// </summary>
        public List<Segment> Split(List<IntPoint> points, long maxProximityDistance)
        {
            var result = new List<Segment>();
            double length = ExactLength;
            if (points == null || length == 0)
                return result;

            var cuts = new List<(double position, IntPoint point)>();
            foreach (var point in points)
            {
                var foot = point.ProjectPointOnLine(StartPoint, EndPoint);
                double position = ((foot.X - StartPoint.X) * (double)(EndPoint.X - StartPoint.X)
                    + (foot.Y - StartPoint.Y) * (double)(EndPoint.Y - StartPoint.Y)
                    + (foot.Z - StartPoint.Z) * (double)(EndPoint.Z - StartPoint.Z)) / (length * length);
                if (position <= 0 || position >= 1)
                    continue;
                if (foot == StartPoint || foot == EndPoint)
                    continue;
                if (IntPointHelper.Length(point - foot) > maxProximityDistance)
                    continue;
                if (cuts.Any(c => c.point == foot))
                    continue;
                cuts.Add((position, foot));
            }

            if (!cuts.Any())
                return result;

            var start = StartPoint;
            foreach (var cut in cuts.OrderBy(c => c.position))
            {
                result.Add(CopyWith(start, cut.point));
                start = cut.point;
            }
            result.Add(CopyWith(start, EndPoint));
            return result;
        }

        public List<Segment> Split(List<Segment> segments, long maxProximityDistance)
        {
            if (segments == null)
                return new List<Segment>();
            return Split(segments.SelectMany(s => new[] { s.StartPoint, s.EndPoint }).ToList(), maxProximityDistance);
        }

        /// <summary>
        /// Splits at the given distance from the start, held within the segment.
        /// </summary>
        public (Segment, Segment) SplitFromStart(int distUM)
        {
            distUM = Math.Max(0, Math.Min(distUM, LengthUM));
            return Split(GetPointFromStartByDist(distUM));
        }

        /// <summary>
        /// A first piece of distFirstUM from the start, a last piece of distThirdUM at the end and
        /// the middle between them.
        /// </summary>
        public (Segment, Segment, Segment) SplitToThree(int distFirstUM, int distThirdUM)
        {
            var firstPoint = GetPointFromStartByDist(distFirstUM);
            var thirdPoint = GetPointFromEndByDist(distThirdUM);
            return (CopyWith(StartPoint, firstPoint), CopyWith(firstPoint, thirdPoint), CopyWith(thirdPoint, EndPoint));
        }

        #endregion
    }
}
