using System;

namespace Aura.Util.Extensions
{
    public static class NumberExtensions
    {
        /// <summary>
        /// The square of a value, e.g. a diameter in µm squared for a cross-section area.
        /// </summary>
        public static int Pow2(this int value)
        {
            return value * value;
        }

        /// <summary>
        /// Millimetres to whole micrometres, to the nearest one: 0.29 mm gives 290.
        /// </summary>
        public static int ToUM(this double mm)
        {
            return (int)Math.Round(mm * 1000);
        }
    }
}
