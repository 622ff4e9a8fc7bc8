using System;

namespace Settings.Memento
{
    internal static class MementoValue
    {
        /// <summary>
        /// Null, or a value outside [min, max], gives the default; it is not clamped to the nearest
        /// limit.
        /// </summary>
        internal static T Valid<T>(T? value, T defaultValue, T min, T max) where T : struct, IComparable<T>
        {
            T v = value ?? defaultValue;
            return v.CompareTo(min) < 0 || v.CompareTo(max) > 0 ? defaultValue : v;
        }
    }
}
