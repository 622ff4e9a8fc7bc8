using Aura.Util.Extensions;
using Newtonsoft.Json;
using SettingsDB.ValueGeneric;
using System;

/// <summary>
/// Writes only Total. On reading, the value gets the limits and default of the property it sits
/// in, which CustomContractResolver hands over from the property's attributes; without them all
/// five constructor arguments take the one value read.
/// </summary>
internal class ValueMaxMinJsonConverter<T> : JsonConverter<ValueMaxMin<T>>
{
    private readonly object _maxValue;
    private readonly object _minValue;
    private readonly object _defaultValue;

    public ValueMaxMinJsonConverter()
    {
    }

    public ValueMaxMinJsonConverter(object maxValue, object minValue, object defaultValue)
    {
        _maxValue = maxValue;
        _minValue = minValue;
        _defaultValue = defaultValue;
    }

    public override void WriteJson(JsonWriter writer, ValueMaxMin<T> value, JsonSerializer serializer)
    {
        serializer.Serialize(writer, value.Total);
    }

    public override ValueMaxMin<T> ReadJson(JsonReader reader, Type objectType, ValueMaxMin<T> existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        T x = serializer.Deserialize<T>(reader);
        if (_maxValue is T max && _minValue is T min && _defaultValue is T defaultValue)
            return new ValueMaxMin<T>(x, x, max, min, defaultValue);
        return new ValueMaxMin<T>(x, x, x, x, x);
    }
}
