/*
 * Subclasses the library's simple value so new instances start enabled.
 */
namespace SlicingEngine.Compat
{
    public class ValueSimple<T> : SettingsDB.ValueGeneric.ValueSimple<T>
    {
        public ValueSimple(T baseValue, object overrideValue) : base(baseValue, overrideValue)
        {
            IsEnabled = true;
        }
    }
}
