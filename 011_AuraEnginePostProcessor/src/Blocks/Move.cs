/*
 * Represents an extruding straight move between two integer points, with a required speed and
 * separate plastic and fiber extrusion amounts. The segment is fixed at construction. Speed and
 * both extrusion amounts can be replaced later through the Update methods. The block's geometry,
 * extrusion and speed are read back through GetMoveDelta, GetExtrusionDelta, GetSpeed and
 * GetBlockLength.
 */
using System;
using Aura.Engine.PostProcessor.Time;
using Aura.Engine.Util.GeometryBasics;
using MSClipperLib;

namespace Aura.Engine.PostProcessor.Blocks
{
	public class Move : PPBlock, IPlannerBlock, ISplitBlock
	{
		private readonly Segment _segment;

		private double _requiredSpeed;

		private double _extrusionDeltaPlastic;

		private double _extrusionDeltaFiber;

		public virtual Segment Segment => _segment;

		public virtual double RequiredSpeed
		{
			get
			{
				return _requiredSpeed;
			}
			protected set
			{
				_requiredSpeed = value;
			}
		}

		public virtual double ExtrusionDeltaPlastic
		{
			get
			{
				return _extrusionDeltaPlastic;
			}
			protected set
			{
				_extrusionDeltaPlastic = value;
			}
		}

		public virtual double ExtrusionDeltaFiber
		{
			get
			{
				return _extrusionDeltaFiber;
			}
			protected set
			{
				_extrusionDeltaFiber = value;
			}
		}

		/// <summary>
		/// Leaves the segment unset, so a subclass built this way must override Segment before
		/// GetSeconds, GetMoveDelta or GetBlockLength is used.
		/// </summary>
		protected Move()
		{
		}

		public Move(IntPoint pStart, IntPoint pEnd, double requiredSpeed, double extrusionDeltaPlastic, double extrusionDeltaFiber)
		{
			ExtrusionDeltaPlastic = extrusionDeltaPlastic;
			ExtrusionDeltaFiber = extrusionDeltaFiber;
			RequiredSpeed = requiredSpeed;
			_segment = new Segment
			{
				StartPoint = pStart,
				EndPoint = pEnd
			};
		}

		/// <summary>
		/// Length divided by speed, rounded to three decimals, e.g. length 100 at speed 40 gives
		/// 2.5; a zero speed gives infinity or NaN through double division rather than an
		/// exception.
		/// </summary>
		public override double GetSeconds()
		{
			return Math.Round(Segment.Length / RequiredSpeed, 3);
		}

		/// <summary>
		/// Overwrites the stored amount instead of adding to it; the fiber and speed updaters below
		/// behave the same way.
		/// </summary>
		public virtual void UpdateExtrusionDeltaPlastic(double delta)
		{
			ExtrusionDeltaPlastic = delta;
		}

		public virtual void UpdateExtrusionDeltaFiber(double delta)
		{
			ExtrusionDeltaFiber = delta;
		}

		public virtual void UpdateRequiredSpeed(double requiredSpeed)
		{
			RequiredSpeed = requiredSpeed;
		}

		/// <summary>
		/// Each coordinate difference is divided by 1000, e.g. start X 5000 and end X 15000 give an
		/// x delta of 10.0.
		/// </summary>
		public virtual (double x, double y, double z) GetMoveDelta()
		{
			return ((Segment.EndPoint.X - Segment.StartPoint.X) / 1000.0, (Segment.EndPoint.Y - Segment.StartPoint.Y) / 1000.0, (Segment.EndPoint.Z - Segment.StartPoint.Z) / 1000.0);
		}

		public virtual (double plastic, double fiber) GetExtrusionDelta()
		{
			return (ExtrusionDeltaPlastic, ExtrusionDeltaFiber);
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
