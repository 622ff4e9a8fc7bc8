/*
 * Estimates how long one indexed chamber takes to go from a previous temperature to a target at a
 * given heating rate. GetSeconds reads the temperatures and rate through virtual properties, so a
 * subclass built with the protected constructor can supply them; ChamberIndex is not virtual and
 * stays zero in that case.
 */
using Aura.Engine.Util;

namespace Aura.Engine.PostProcessor.Blocks
{
    public class ChamberHeatupSlow : PPBlock
    {
        #region Private fields

        private readonly int _temperature;
        private readonly int _chamberIndex;
        private readonly int _previousTemperature;
        private readonly double _chamberHeatupSpeed;

        #endregion

        #region Public properties

        public virtual int Temperature => _temperature;
        public int ChamberIndex => _chamberIndex;
        public virtual int PreviousTemperature => _previousTemperature;
        public virtual double ChamberHeatupSpeed => _chamberHeatupSpeed;

        #endregion

        #region ctor

        protected ChamberHeatupSlow()
        {
        }

        public ChamberHeatupSlow(int temperature, int index, int previousTemperature, double chamberHeatupSpeed)
        {
            _temperature = temperature;
            _previousTemperature = previousTemperature;
            _chamberHeatupSpeed = chamberHeatupSpeed;
            _chamberIndex = index;
        }

        #endregion

        #region Public functions

        public override double GetSeconds()
        {
            // Example: 40 to 70 at 0.5 per second gives 60 seconds, and a target below the
            // previous temperature gives a negative value that becomes 0.
            var result = (Temperature - PreviousTemperature) / ChamberHeatupSpeed;
            return result > 0 ? result : 0;
        }

        #endregion
    }
}
