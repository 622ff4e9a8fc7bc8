/*
 * Serializes a ValueSimple as its Total alone; on reading, the single deserialized T fills both
 * constructor arguments.
 */
using Aura.Util.Extensions;
using Newtonsoft.Json;
using SettingsDB.Settings.PrintSettings;
using SettingsDB.ValueGeneric;
using System;

internal class ValueSimpleJsonConverter<T> : JsonConverter<ValueSimple<T>>
{
    public override void WriteJson(JsonWriter writer, ValueSimple<T> value, JsonSerializer serializer)
    {
        serializer.Serialize(writer, value.Total);
    }

    public override ValueSimple<T> ReadJson(JsonReader reader, Type objectType, ValueSimple<T> existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        T x = serializer.Deserialize<T>(reader);
        // Both arguments take the value read, so reading 5 gives new ValueSimple<T>(5, 5).
        return new ValueSimple<T>(x, x);
    }
}
