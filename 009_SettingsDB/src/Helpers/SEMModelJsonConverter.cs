/*
 * Rebuilds an SEMModel from a JSON object that has SlotSettings, ExtruderCSettings and
 * CompositeSettings sections. It passes null as the model's first argument. Writing is refused:
 * CanWrite is false, and WriteJson throws if it is called directly.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SettingsDB.Models;
using SettingsDB.Settings;
using System;

namespace SettingsDB.Helpers
{
    public class SEMModelJsonConverter : JsonConverter<SEMModel>
    {
        public override void WriteJson(JsonWriter writer, SEMModel value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override SEMModel ReadJson(JsonReader reader, Type objectType, SEMModel existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            JObject jsonObject = JObject.Load(reader);
            // Read the same way in both branches; if a section key is absent, the indexer yields
            // null and CreateReader fails.
            SlotSettings slotSettings = serializer.Deserialize<SlotSettings>(jsonObject[nameof(SlotSettings)].CreateReader());
            // The presence of a NozzleCDiameter key (a composite extruder's, which a plastic one
            // lacks) in the ExtruderCSettings section chooses the composite branch; without it the
            // same section is read as plastic settings.
            bool hasCSettings = jsonObject[nameof(ExtruderCSettings)][nameof(ExtruderCSettings.NozzleCDiameter)] != null;
            if (hasCSettings)
            {
                ExtruderCSettings extruderCSettings = serializer.Deserialize<ExtruderCSettings>(jsonObject[nameof(ExtruderCSettings)].CreateReader());

                CompositeSettings extruderCompositeSettings = serializer.Deserialize<CompositeSettings>(jsonObject[nameof(CompositeSettings)].CreateReader());

                return new SEMModel(null, slotSettings, extruderCSettings, extruderCompositeSettings);
            }
            // Plastic data travels under the composite section names, so ExtruderPSettings and
            // PlasticSettings are read from the ExtruderCSettings and CompositeSettings keys.
            ExtruderPSettings extruderPSettings = serializer.Deserialize<ExtruderPSettings>(jsonObject[nameof(ExtruderCSettings)].CreateReader());
            PlasticSettings extruderPlasticSettings = serializer.Deserialize<PlasticSettings>(jsonObject[nameof(CompositeSettings)].CreateReader());

            return new SEMModel(null, slotSettings, extruderPSettings, extruderPlasticSettings);

        }

        /// <summary>
        /// Tells Newtonsoft to serialize SEMModel normally rather than calling WriteJson.
        /// </summary>
        public override bool CanWrite => false;
    }
}
