using Aura.Util.Extensions;
using Newtonsoft.Json;
using SettingsDB.ValueGeneric;
using System;

/// <summary>
/// Writes only Total; on reading, all five constructor arguments take that one value.
/// </summary>
internal class ValueMaxMinJsonConverter<T> : JsonConverter<ValueMaxMin<T>>
{
    public override void WriteJson(JsonWriter writer, ValueMaxMin<T> value, JsonSerializer serializer)
    {
        serializer.Serialize(writer, value.Total);
    }

    public override ValueMaxMin<T> ReadJson(JsonReader reader, Type objectType, ValueMaxMin<T> existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        T x = serializer.Deserialize<T>(reader);
        // Any distinct max or min is lost on reading, since every argument becomes the single
        // stored value.
        return new ValueMaxMin<T>(x, x, x, x, x);
    }
}
