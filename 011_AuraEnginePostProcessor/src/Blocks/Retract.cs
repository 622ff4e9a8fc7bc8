/*
 * Represents a retraction on a slot as an extrusion amount and an integer speed. It reports no
 * axis movement, and the retract amount is reported only as plastic extrusion.
 */
using System;
using Aura.Engine.PostProcessor.Time;

namespace Aura.Engine.PostProcessor.Blocks
{
	public class Retract : SlotIndexBlock, IPlannerBlock
	{
		private readonly double _retractDelta;

		private readonly int _speed;

		public virtual double RetractDelta => _retractDelta;

		public virtual int Speed => _speed;

		protected Retract()
		{
		}

		public Retract(int slotIndex, double retractDeltaPlastic, int speed)
			: base(slotIndex)
		{
			_retractDelta = retractDeltaPlastic;
			_speed = speed;
		}

		/// <summary>
		/// The int speed takes part in double division, so a zero speed yields infinity or NaN
		/// instead of throwing.
		/// </summary>
		public override double GetSeconds()
		{
			// Rounded to two decimals, unlike the three used for moves, e.g. 1.5 / 30 gives 0.05.
			return Math.Round(RetractDelta / Speed, 2);
		}

		public (double x, double y, double z) GetMoveDelta()
		{
			return (0.0, 0.0, 0.0);
		}

		public (double plastic, double fiber) GetExtrusionDelta()
		{
			// The retract amount is returned unchanged as the plastic value; the fiber value is
			// always zero.
			return (RetractDelta, 0.0);
		}

		public double GetSpeed()
		{
			return Speed;
		}
	}
}
