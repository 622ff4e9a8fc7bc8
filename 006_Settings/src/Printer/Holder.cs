/*
 * Holds the machine's current speed, position, active fan index, bed temperature, acceleration and
 * jerk. Each value changes only through its matching Update method.
 */
using System.Diagnostics.CodeAnalysis;
using MSClipperLib;

namespace Settings.Printer
{
    [ExcludeFromCodeCoverage]
    public sealed class Holder : IHolder
    {
        public int Speed { get; private set; }
        public IntPoint Position { get; private set; }
        public int? ActiveFanIndex { get; private set; }

        public int BedTemperature { get; private set; }
        public int Acceleration { get; private set; }
        public int Jerk { get; private set; }

        [ExcludeFromCodeCoverage]
        public void UpdateSpeed(int speed) => Speed = speed;
        public void UpdatePosition(IntPoint newPoint) => Position = newPoint;
        /// <summary>
        /// Accepts null and stores it as given; no check ties the index to any extruder's fan.
        /// </summary>
        public void UpdateFanIndex(int? fanIndex) => ActiveFanIndex = fanIndex;
        public void UpdateBedTemperature(int bedTemperature) => BedTemperature = bedTemperature;
        public void UpdateAcceleration(int acceleration) => Acceleration = acceleration;
        public void UpdateJerk(int jerk) => Jerk = jerk;
    }
}
