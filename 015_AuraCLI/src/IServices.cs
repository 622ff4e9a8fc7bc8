namespace Aura.CLI
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Builds the engine's parts from model files, an input data file or a project entity.
    /// </summary>
    public interface IPartHelper
    {
        SlicingEngine.Part CreatePart(SettingsDB.Settings.ProjectSettings.EntityWithLayupData entity);

        Task<List<SlicingEngine.Part>> LoadPartsAsync(List<string> modelPaths, bool center, double buildPlateXSize, double buildPlateYSize);

        Task<List<SlicingEngine.Part>> LoadPartsAsync(string inputFilePath);
    }

    /// <summary>
    /// File access.
    /// </summary>
    public interface IFileService
    {
        bool FileExists(string path);

        string ReadAllText(string path);
    }

    /// <summary>
    /// JSON reading.
    /// </summary>
    public interface IJsonService
    {
        T DeserializeObject<T>(string filepath);
    }
}
