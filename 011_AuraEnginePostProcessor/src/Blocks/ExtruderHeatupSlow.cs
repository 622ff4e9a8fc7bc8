/*
 * Estimates heat-up time for the extruder in one slot from its previous and target temperatures
 * and a heating rate. The slot index goes to SlotIndexBlock, and the other values are read through
 * virtual properties, so a subclass may supply them.
 */
using Aura.Engine.Util;

namespace Aura.Engine.PostProcessor.Blocks
{
    public class ExtruderHeatupSlow : SlotIndexBlock
    {
        #region Private fields

        private readonly int _temperature;
        private readonly int _previousTemperature;
        private readonly double _heatupSpeed;

        #endregion

        #region Public properties

        public virtual int Temperature => _temperature;
        public virtual int PreviousTemperature => _previousTemperature;
        public virtual double HeatupSpeed => _heatupSpeed;

        #endregion

        #region ctor

        protected ExtruderHeatupSlow()
        {
        }

        public ExtruderHeatupSlow(int slotIndex, int temperature, int previousTemperature, double heatupSpeed) : base(slotIndex)
        {
            _temperature = temperature;
            _previousTemperature = previousTemperature;
            _heatupSpeed = heatupSpeed;
        }

        #endregion

        #region Public functions

        public override double GetSeconds()
        {
            // The integer difference is divided by the rate and floored at zero: 200 to 240 at 4
            // per second gives 10 seconds, and any drop gives 0.
            var result = (Temperature - PreviousTemperature) / HeatupSpeed;
            return result > 0 ? result : 0;
        }

        #endregion
    }
}
