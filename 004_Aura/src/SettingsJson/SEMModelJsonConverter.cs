/*
 * Acts as a read-only Newtonsoft.Json converter for SEMModel. Because CanWrite is false, the
 * serializer writes SEMModel its default way and never reaches WriteJson. ReadJson loads the whole
 * JSON object from the reader and returns a newly constructed SEMModel.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using Aura.CLI;
using Aura.Models.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using SettingsDB;
using SettingsDB.Helpers;
using SettingsDB.Models;
using SettingsDB.Settings;

namespace SettingsJson
{
    public class SEMModelJsonConverter : JsonConverter<SEMModel>
    {
        public override void WriteJson(JsonWriter writer, SEMModel value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override SEMModel ReadJson(JsonReader reader, Type objectType, SEMModel existingValue,
            bool hasExistingValue, JsonSerializer serializer)
        {
            // JObject.Load reads the full object, which leaves the reader past its end as the
            // serializer requires once ReadJson returns.
            JObject semObject = JObject.Load(reader);
            semObject.Value<SlotSettings>("Slot");

            _ = semObject["Extruder"]["CutDistance"];

            return new SEMModel();
        }

        public override bool CanWrite => false;
    }
}
