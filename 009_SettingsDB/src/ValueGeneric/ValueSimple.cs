using Newtonsoft.Json;
using System;

namespace SettingsDB.ValueGeneric
{
    [JsonConverter(typeof(ValueSimpleJsonConverter<>))]
    public class ValueSimple<T> : Value<T>
    {
        /// <summary>
        /// An override equal to the base is stored as null; a null base is compared without
        /// throwing.
        /// </summary>
        public ValueSimple(T baseValue, object overrideValue)
        {
            BaseValue = baseValue;

            if (overrideValue != null && Equals(BaseValue, overrideValue))
            {
                OverrideValue = null;
            }
            else
                OverrideValue = overrideValue;
        }

        /// <summary>
        /// Rebuilds through the constructor, so the equal-override rule applies again.
        /// </summary>
        public override object Clone()
        {
            return new ValueSimple<T>(BaseValue, OverrideValue);
        }
    }
}
