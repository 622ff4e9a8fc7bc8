/*
 * Represents a non-extruding straight move between two integer points at a fixed speed. Unlike
 * Move, its speed is readonly and has no update methods. Its extrusion delta is always zero for
 * both plastic and fiber. Duration and axis deltas are computed the same way as for Move.
 */
using System;
using Aura.Engine.PostProcessor.Time;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;

namespace Aura.Engine.PostProcessor.Blocks
{
	public class Travel : PPBlock, IPlannerBlock, ISplitBlock
	{
		private readonly Segment _segment;

		private readonly double _requiredSpeed;

		public virtual Segment Segment => _segment;

		public virtual double RequiredSpeed => _requiredSpeed;

		/// <summary>
		/// Leaves the segment null and speed 0, so a subclass using it must override Segment and
		/// RequiredSpeed.
		/// </summary>
		protected Travel()
		{
		}

		public Travel(IntPoint pStart, IntPoint pEnd, double requiredSpeed)
		{
			_segment = new Segment
			{
				StartPoint = pStart,
				EndPoint = pEnd
			};
			_requiredSpeed = requiredSpeed;
		}

		/// <summary>
		/// For example, length 300 at speed 120 gives 2.5; a zero speed gives infinity or NaN.
		/// </summary>
		public override double GetSeconds()
		{
			return Math.Round(Segment.Length / RequiredSpeed, 3);
		}

		/// <summary>
		/// Unlike the other members here, this method is not virtual. It scales each coordinate
		/// difference by 1/1000, e.g. a Y change of 2500 gives 2.5.
		/// </summary>
		public (double x, double y, double z) GetMoveDelta()
		{
			return ((Segment.EndPoint.X - Segment.StartPoint.X) / 1000.0, (Segment.EndPoint.Y - Segment.StartPoint.Y) / 1000.0, (Segment.EndPoint.Z - Segment.StartPoint.Z) / 1000.0);
		}

		public virtual (double plastic, double fiber) GetExtrusionDelta()
		{
			return (0.0, 0.0);
		}

		public virtual double GetSpeed()
		{
			return RequiredSpeed;
		}

		public virtual double GetBlockLength()
		{
			return Segment.Length;
		}
	}
}
