/*
 * Models a bed heat-up whose duration is estimated from the temperature rise and a heating rate.
 * The protected parameterless constructor leaves the fields at zero, but GetSeconds reads the
 * virtual properties, so a subclass can override them to supply its own values.
 */
using Aura.Engine.Util;

namespace Aura.Engine.PostProcessor.Blocks
{
    public class BedHeatupSlow : PPBlock
    {
        #region Private fields

        private readonly int _temperature;
        private readonly int _previousTemperature;
        private readonly double _bedHeatupSpeed;

        #endregion

        #region Public properties

        public virtual int Temperature => _temperature;
        public virtual int PreviousTemperature => _previousTemperature;
        public virtual double BedHeatupSpeed => _bedHeatupSpeed;

        #endregion

        #region ctor

        protected BedHeatupSlow()
        {
        }

        public BedHeatupSlow(int temperature, int previousTemperature, double bedHeatupSpeed)
        {
            _temperature = temperature;
            _previousTemperature = previousTemperature;
            _bedHeatupSpeed = bedHeatupSpeed;
        }

        #endregion

        #region Public functions

        public override double GetSeconds()
        {
            // The temperature rise is divided by the rate and clamped at zero when cooling or
            // unchanged: 60 to 100 at 2 degrees per second gives 20 seconds, and 100 to 60 gives
            // 0.
            var result = (Temperature - PreviousTemperature) / BedHeatupSpeed;
            return result > 0 ? result : 0;
        }

        #endregion
    }
}
