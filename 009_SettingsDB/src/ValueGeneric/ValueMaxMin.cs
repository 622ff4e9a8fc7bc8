/*
 * Wraps a value with minimum, maximum and default bounds. The constructor runs the base value and
 * any override through CheckValue with those bounds and the default. An override is kept only when
 * it differs from the checked base; otherwise it is stored as null. Clone rebuilds the value
 * through the same constructor, so the checks run again.
 */
using Newtonsoft.Json;
using SettingsDB.Helpers;
using System;

namespace SettingsDB.ValueGeneric
{
    [JsonConverter(typeof(ValueMaxMinJsonConverter<>))]
    public class ValueMaxMin<T> : Value<T>
    {
        [JsonIgnore]
        public T DefaultValue { get; protected set; }

        [JsonIgnore]
        public T MinValue { get; protected set; }

        [JsonIgnore]
        public T MaxValue { get; protected set; }


        public ValueMaxMin(T baseValue, object overrideValue, T maxValue, T minValue, T defaultValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            DefaultValue = defaultValue;


            baseValue = (T)PropertyParserHelper.CheckValue(baseValue, minValue, maxValue, defaultValue);
            BaseValue = baseValue;

            if (overrideValue != null)
            {
                overrideValue = (T)PropertyParserHelper.CheckValue(overrideValue, minValue, maxValue, defaultValue);
            }

            // For example, with base 5 and override 5 the override is stored as null, while
            // override 7 is kept.
            if (overrideValue != null && !baseValue.Equals(overrideValue))
            {
                OverrideValue = overrideValue;
            }
            else
            {
                OverrideValue = null;
            }
        }

        /// <summary>
        /// JSON creation sets only BaseValue and Total from one value, so the bounds and default
        /// stay default(T).
        /// </summary>
        [JsonConstructor]
        protected ValueMaxMin(T total)
        {
            BaseValue = total;
            Total = total;
        }

        public override object Clone()
        {
            return new ValueMaxMin<T>(BaseValue, OverrideValue, MaxValue, MinValue, DefaultValue);
        }
    }
}
