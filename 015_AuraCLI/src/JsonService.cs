namespace Aura.CLI
{
    using SettingsJson;

    public class JsonService : IJsonService
    {
        /// <inheritdoc/>
        public T DeserializeObject<T>(string filepath)
        {
            // Whatever string arrives is forwarded as a file path to ImportFromFile.
            return SettingsSerializer.ImportFromFile<T>(filepath);
        }
    }
}
