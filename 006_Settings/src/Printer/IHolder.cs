/*
 * Machine state made of the head position as a Clipper IntPoint, speed, active fan, bed
 * temperature, acceleration and jerk. Every property is read-only, so each one changes only
 * through its matching Update method.
 */
using MSClipperLib;

namespace Settings.Printer
{
    public interface IHolder
    {
        IntPoint Position { get; }
        int Speed { get; }
        /// <summary>
        /// Nullable, and UpdateFanIndex also accepts null, so the state can record that no fan is
        /// active.
        /// </summary>
        int? ActiveFanIndex { get; }
        int BedTemperature { get; }
        int Acceleration { get; }
        int Jerk { get; }

        void UpdateSpeed(int speed);
        void UpdatePosition(IntPoint newPoint);
        void UpdateFanIndex(int? fanIndex);
        void UpdateBedTemperature(int bedTemperature);
        void UpdateAcceleration(int acceleration);
        void UpdateJerk(int jerk);
    }
}
