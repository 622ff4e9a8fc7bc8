/*
 * Loads a project file stored as base64 text wrapping BSON, and returns the deserialized project
 * named after the file.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Settings.Memento;
using System;
using System.IO;
using static SettingsConverter.ImportMemento;

namespace SettingsConverter
{
    public static class AuraProjectFileHandler
    {
        /// <summary>
        /// Reads the aura project file
        /// </summary>
        public static AuraMainFile ReadFile(string path)
        {
            // The whole file is read as text and base64-decoded into memory before BSON parsing,
            // so text that is not valid base64 makes Convert.FromBase64String throw a
            // FormatException.
            using (StreamReader file = File.OpenText(path))
            using (BsonReader reader = new BsonReader(new MemoryStream(Convert.FromBase64String(file.ReadToEnd()))))
            {
                JsonSerializer serializer = new JsonSerializer();
                var res = serializer.Deserialize<AuraMainFile>(reader);
                // Any stored name is overwritten by the file name, so "dir/Part.aus" yields the
                // name "Part".
                res.ProjectName = Path.GetFileNameWithoutExtension(path);
                return res;
            }
        }
    }
}
