/*
 * Implements IJsonService by passing the file path to SettingsSerializer.ImportFromFile and
 * returning its result typed as T.
 */
namespace Aura.CLI
{
    using SettingsJson;

    public class JsonService : IJsonService
    {
        /// <inheritdoc/>
        public T DeserializeObject<T>(string filepath)
        {
            return SettingsSerializer.ImportFromFile<T>(filepath);
        }
    }
}
