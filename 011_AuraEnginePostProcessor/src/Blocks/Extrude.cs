/*
 * Models extrusion in one slot with no head movement. Through IPlannerBlock a planner can treat it
 * like a move with zero displacement. The public constructor sets the slot index, speed and both
 * extrusion amounts once, and the virtual properties let subclasses replace them.
 */
using Aura.Engine.PostProcessor.Time;
using System;

namespace Aura.Engine.PostProcessor.Blocks
{
    public class Extrude : SlotIndexBlock, IPlannerBlock
    {
        #region Private fields

        private readonly double _extrusionDeltaPlastic;
        private readonly double _extrusionDeltaFiber;
        private readonly int _speed;

        #endregion

        #region Public properties

        public virtual double ExtrusionDeltaPlastic => _extrusionDeltaPlastic;
        public virtual double ExtrusionDeltaFiber => _extrusionDeltaFiber;
        public virtual int Speed => _speed;

        #endregion

        #region ctor

        protected Extrude()
        {
        }

        public Extrude(int slotIndex, int speed, double extrusionDeltaPlastic, double extrusionDeltaFiber)
            : base(slotIndex)
        {
            _extrusionDeltaPlastic = extrusionDeltaPlastic;
            _extrusionDeltaFiber = extrusionDeltaFiber;
            _speed = speed;
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Both feeds are combined as a vector length divided by speed and rounded to three
        /// decimals: plastic 3 and fiber 4 give 5, which is 0.5 seconds at speed 10.
        /// </summary>
        public override double GetSeconds() => Math.Round(
            Math.Sqrt(Math.Pow(ExtrusionDeltaPlastic, 2) + Math.Pow(ExtrusionDeltaFiber, 2)) / Speed, 3);

        /// <summary>
        /// No axis moves, so the planner sees only the extrusion delta.
        /// </summary>
        public (double x, double y, double z) GetMoveDelta() => (0, 0, 0);

        public (double plastic, double fiber) GetExtrusionDelta() =>
            (ExtrusionDeltaPlastic, ExtrusionDeltaFiber);

        public double GetSpeed() => Speed;

        #endregion
    }
}
