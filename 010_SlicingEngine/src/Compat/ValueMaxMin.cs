/*
 * Subclasses the library's min/max value so instances created through this constructor start
 * enabled.
 */
namespace SlicingEngine.Compat
{
    public class ValueMaxMin<T> : SettingsDB.ValueGeneric.ValueMaxMin<T>
    {
        public ValueMaxMin(T baseValue, object overrideValue, T maxValue, T minValue, T defaultValue) : base(baseValue, overrideValue, maxValue, minValue, defaultValue)
        {
            IsEnabled = true;
        }
    }
}
